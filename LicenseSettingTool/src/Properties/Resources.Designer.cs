namespace LicenseSettingTool.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LicenseSettingTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Activating {
            get {
                return ResourceManager.GetString("Activating", resourceCulture);
            }
        }
        
        public static string Activation {
            get {
                return ResourceManager.GetString("Activation", resourceCulture);
            }
        }
        
        public static string ActivationCancelConfirmationMessage {
            get {
                return ResourceManager.GetString("ActivationCancelConfirmationMessage", resourceCulture);
            }
        }
        
        public static string ActivationDialogTitle {
            get {
                return ResourceManager.GetString("ActivationDialogTitle", resourceCulture);
            }
        }
        
        public static string ActivationResult_CheckLicenseAppNotFoundException {
            get {
                return ResourceManager.GetString("ActivationResult_CheckLicenseAppNotFoundException", resourceCulture);
            }
        }
        
        public static string ActivationResult_IOException {
            get {
                return ResourceManager.GetString("ActivationResult_IOException", resourceCulture);
            }
        }
        
        public static string ActivationResult_NotSet {
            get {
                return ResourceManager.GetString("ActivationResult_NotSet", resourceCulture);
            }
        }
        
        public static string ActivationResult_SecurityException {
            get {
                return ResourceManager.GetString("ActivationResult_SecurityException", resourceCulture);
            }
        }
        
        public static string ActivationResult_Succeed {
            get {
                return ResourceManager.GetString("ActivationResult_Succeed", resourceCulture);
            }
        }
        
        public static string ActivationResult_UnauthorizedAccessException {
            get {
                return ResourceManager.GetString("ActivationResult_UnauthorizedAccessException", resourceCulture);
            }
        }
        
        public static string ActivationResult_UnknownError {
            get {
                return ResourceManager.GetString("ActivationResult_UnknownError", resourceCulture);
            }
        }
        
        public static string ActivationSetting {
            get {
                return ResourceManager.GetString("ActivationSetting", resourceCulture);
            }
        }
        
        public static string ActivationSettingDialog_FPFN {
            get {
                return ResourceManager.GetString("ActivationSettingDialog_FPFN", resourceCulture);
            }
        }
        
        public static string ActivationSettingDialog_FPFN_Error1 {
            get {
                return ResourceManager.GetString("ActivationSettingDialog_FPFN_Error1", resourceCulture);
            }
        }
        
        public static string ActivationSettingDialog_FPFN_Error2 {
            get {
                return ResourceManager.GetString("ActivationSettingDialog_FPFN_Error2", resourceCulture);
            }
        }
        
        public static string ActivationSettingDialog_FPFN_Error3 {
            get {
                return ResourceManager.GetString("ActivationSettingDialog_FPFN_Error3", resourceCulture);
            }
        }
        
        public static string AvailableVersion {
            get {
                return ResourceManager.GetString("AvailableVersion", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CommunicationTestFailed {
            get {
                return ResourceManager.GetString("CommunicationTestFailed", resourceCulture);
            }
        }
        
        public static string CommunicationTestSucceed {
            get {
                return ResourceManager.GetString("CommunicationTestSucceed", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string DeploymentType {
            get {
                return ResourceManager.GetString("DeploymentType", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string EntitlementID {
            get {
                return ResourceManager.GetString("EntitlementID", resourceCulture);
            }
        }
        
        public static string EntitlementID_CopyFailed_Msg {
            get {
                return ResourceManager.GetString("EntitlementID_CopyFailed_Msg", resourceCulture);
            }
        }
        
        public static string EntitlementID_CopySucceeded_Msg {
            get {
                return ResourceManager.GetString("EntitlementID_CopySucceeded_Msg", resourceCulture);
            }
        }
        
        public static string ErrorMsg_OpenMailFormatFailed {
            get {
                return ResourceManager.GetString("ErrorMsg_OpenMailFormatFailed", resourceCulture);
            }
        }
        
        public static string ErrorMsg_SaveMailFormatFailed {
            get {
                return ResourceManager.GetString("ErrorMsg_SaveMailFormatFailed", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string FeatureName {
            get {
                return ResourceManager.GetString("FeatureName", resourceCulture);
            }
        }
        
        public static string HostName_Limit {
            get {
                return ResourceManager.GetString("HostName_Limit", resourceCulture);
            }
        }
        
        public static string InitializationFailed {
            get {
                return ResourceManager.GetString("InitializationFailed", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_ErrorMsg1 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_ErrorMsg1", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_ErrorMsg2 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_ErrorMsg2", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_ErrorMsg3 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_ErrorMsg3", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_ErrorMsg4 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_ErrorMsg4", resourceCulture);
            }
        }
        
        public static string LicenseErrorMsg_100026_100031 {
            get {
                return ResourceManager.GetString("LicenseErrorMsg_100026_100031", resourceCulture);
            }
        }
        
        public static string LicenseErrorMsg_1038 {
            get {
                return ResourceManager.GetString("LicenseErrorMsg_1038", resourceCulture);
            }
        }
        
        public static string LicenseErrorMsg_1060 {
            get {
                return ResourceManager.GetString("LicenseErrorMsg_1060", resourceCulture);
            }
        }
        
        public static string LicenseErrorMsg_210003 {
            get {
                return ResourceManager.GetString("LicenseErrorMsg_210003", resourceCulture);
            }
        }
        
        public static string LicenseErrorMsg_210005 {
            get {
                return ResourceManager.GetString("LicenseErrorMsg_210005", resourceCulture);
            }
        }
        
        public static string LicenseErrorMsg_214104 {
            get {
                return ResourceManager.GetString("LicenseErrorMsg_214104", resourceCulture);
            }
        }
        
        public static string LicenseManagerState {
            get {
                return ResourceManager.GetString("LicenseManagerState", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListConverter_NotSet {
            get {
                return ResourceManager.GetString("LicenseStateInfoListConverter_NotSet", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToExpiryTimeConverter_Exhausted {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToExpiryTimeConverter_Exhausted", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToExpiryTimeConverter_Indefinite {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToExpiryTimeConverter_Indefinite", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToExpiryTimeConverter_NotYetBegun {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToExpiryTimeConverter_NotYetBegun", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToExpiryTimeConverter_StillLeft {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToExpiryTimeConverter_StillLeft", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToFeatureVersionConverter_Limited {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToFeatureVersionConverter_Limited", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToFeatureVersionConverter_NoLimit {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToFeatureVersionConverter_NoLimit", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToLicenseManagerStateConverter_Authenticable {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToLicenseManagerStateConverter_Authenticable", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToLicenseManagerStateConverter_CommunicationError {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToLicenseManagerStateConverter_CommunicationError", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToLicenseManagerStateConverter_NotSet {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToLicenseManagerStateConverter_NotSet", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToLicenseManagerStateConverter_Unauthenticateable {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToLicenseManagerStateConverter_Unauthenticateable", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToLicenseManagerStateConverter_UnknownError {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToLicenseManagerStateConverter_UnknownError", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToMaintenanceConverter_No {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToMaintenanceConverter_No", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToMaintenanceConverter_With {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToMaintenanceConverter_With", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToPurchaseformConverter_PKG {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToPurchaseformConverter_PKG", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToPurchaseformConverter_SS {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToPurchaseformConverter_SS", resourceCulture);
            }
        }
        
        public static string LicenseStateInfoListToPurchaseformConverter_TR {
            get {
                return ResourceManager.GetString("LicenseStateInfoListToPurchaseformConverter_TR", resourceCulture);
            }
        }
        
        public static string LicenseTypeSelectPanel_Msg4_Cloud {
            get {
                return ResourceManager.GetString("LicenseTypeSelectPanel_Msg4_Cloud", resourceCulture);
            }
        }
        
        public static string LicenseTypeSelectPanel_Msg4_NoSet {
            get {
                return ResourceManager.GetString("LicenseTypeSelectPanel_Msg4_NoSet", resourceCulture);
            }
        }
        
        public static string LicenseTypeSelectPanel_Msg4_OnPremise {
            get {
                return ResourceManager.GetString("LicenseTypeSelectPanel_Msg4_OnPremise", resourceCulture);
            }
        }
        
        public static string Maintenance {
            get {
                return ResourceManager.GetString("Maintenance", resourceCulture);
            }
        }
        
        public static string MainWindowTitle {
            get {
                return ResourceManager.GetString("MainWindowTitle", resourceCulture);
            }
        }
        
        public static string ManagedApplicationNotFound {
            get {
                return ResourceManager.GetString("ManagedApplicationNotFound", resourceCulture);
            }
        }
        
        public static string OutputLockCodeMessage {
            get {
                return ResourceManager.GetString("OutputLockCodeMessage", resourceCulture);
            }
        }
        
        public static string PermissionTicketFilter {
            get {
                return ResourceManager.GetString("PermissionTicketFilter", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Addres {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Addres", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Auto {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Auto", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Disable {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Disable", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Manual {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Manual", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_MsgAdd {
            get {
                return ResourceManager.GetString("ProxyModeDialog_MsgAdd", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_MsgPort {
            get {
                return ResourceManager.GetString("ProxyModeDialog_MsgPort", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Pass {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Pass", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Port {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Port", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_Script {
            get {
                return ResourceManager.GetString("ProxyModeDialog_Script", resourceCulture);
            }
        }
        
        public static string ProxyModeDialog_User {
            get {
                return ResourceManager.GetString("ProxyModeDialog_User", resourceCulture);
            }
        }
        
        public static string ProxySetting {
            get {
                return ResourceManager.GetString("ProxySetting", resourceCulture);
            }
        }
        
        public static string Purchaseform {
            get {
                return ResourceManager.GetString("Purchaseform", resourceCulture);
            }
        }
        
        public static string Quantity {
            get {
                return ResourceManager.GetString("Quantity", resourceCulture);
            }
        }
        
        public static string Revocation {
            get {
                return ResourceManager.GetString("Revocation", resourceCulture);
            }
        }
        
        public static string RevocationCancelConfirmationMessage {
            get {
                return ResourceManager.GetString("RevocationCancelConfirmationMessage", resourceCulture);
            }
        }
        
        public static string RevocationConfirmPanel_Msg2 {
            get {
                return ResourceManager.GetString("RevocationConfirmPanel_Msg2", resourceCulture);
            }
        }
        
        public static string RevocationDialogTitle {
            get {
                return ResourceManager.GetString("RevocationDialogTitle", resourceCulture);
            }
        }
        
        public static string RevocationFileSendMessage {
            get {
                return ResourceManager.GetString("RevocationFileSendMessage", resourceCulture);
            }
        }
        
        public static string RevocationLicense_LicenseExpiredMsg {
            get {
                return ResourceManager.GetString("RevocationLicense_LicenseExpiredMsg", resourceCulture);
            }
        }
        
        public static string RevocationRequestMessage {
            get {
                return ResourceManager.GetString("RevocationRequestMessage", resourceCulture);
            }
        }
        
        public static string RunningApplicationErrorMsg {
            get {
                return ResourceManager.GetString("RunningApplicationErrorMsg", resourceCulture);
            }
        }
        
        public static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        
        public static string SyncCloud {
            get {
                return ResourceManager.GetString("SyncCloud", resourceCulture);
            }
        }
        
        public static string SyncFailed {
            get {
                return ResourceManager.GetString("SyncFailed", resourceCulture);
            }
        }
        
        public static string SyncSucceed {
            get {
                return ResourceManager.GetString("SyncSucceed", resourceCulture);
            }
        }
        
        public static string TextFileFilter {
            get {
                return ResourceManager.GetString("TextFileFilter", resourceCulture);
            }
        }
        
        public static string Trial {
            get {
                return ResourceManager.GetString("Trial", resourceCulture);
            }
        }
        
        public static string TrialActivation {
            get {
                return ResourceManager.GetString("TrialActivation", resourceCulture);
            }
        }
        
        public static string UpdateLicense {
            get {
                return ResourceManager.GetString("UpdateLicense", resourceCulture);
            }
        }
        
        public static string UpdateLicense_ErrorMsg {
            get {
                return ResourceManager.GetString("UpdateLicense_ErrorMsg", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }
        
        public static string ActivationFinishPanel_Msg1 {
            get {
                return ResourceManager.GetString("ActivationFinishPanel_Msg1", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string Break {
            get {
                return ResourceManager.GetString("Break", resourceCulture);
            }
        }
        
        public static string BrowseRevocationTicket {
            get {
                return ResourceManager.GetString("BrowseRevocationTicket", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CommunicationTest {
            get {
                return ResourceManager.GetString("CommunicationTest", resourceCulture);
            }
        }
        
        public static string DeploymentTypeSelectPanel_Msg1 {
            get {
                return ResourceManager.GetString("DeploymentTypeSelectPanel_Msg1", resourceCulture);
            }
        }
        
        public static string DeploymentTypeSelectPanel_Msg2 {
            get {
                return ResourceManager.GetString("DeploymentTypeSelectPanel_Msg2", resourceCulture);
            }
        }
        
        public static string DeploymentTypeSelectPanel_Msg3 {
            get {
                return ResourceManager.GetString("DeploymentTypeSelectPanel_Msg3", resourceCulture);
            }
        }
        
        public static string EntitlementIDInputPanel_Msg1 {
            get {
                return ResourceManager.GetString("EntitlementIDInputPanel_Msg1", resourceCulture);
            }
        }
        
        public static string EntitlementIDInputPanel_Msg2 {
            get {
                return ResourceManager.GetString("EntitlementIDInputPanel_Msg2", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string Floating {
            get {
                return ResourceManager.GetString("Floating", resourceCulture);
            }
        }
        
        public static string FloatingServerFinishPanel_Msg1 {
            get {
                return ResourceManager.GetString("FloatingServerFinishPanel_Msg1", resourceCulture);
            }
        }
        
        public static string HostName {
            get {
                return ResourceManager.GetString("HostName", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_Msg1 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_Msg1", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_Msg2 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_Msg2", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_Msg3 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_Msg3", resourceCulture);
            }
        }
        
        public static string LicenseConfirmPanel_Msg4 {
            get {
                return ResourceManager.GetString("LicenseConfirmPanel_Msg4", resourceCulture);
            }
        }
        
        public static string LicenseFileSelectPanel_Msg1 {
            get {
                return ResourceManager.GetString("LicenseFileSelectPanel_Msg1", resourceCulture);
            }
        }
        
        public static string LicenseServerSetting {
            get {
                return ResourceManager.GetString("LicenseServerSetting", resourceCulture);
            }
        }
        
        public static string LicenseType {
            get {
                return ResourceManager.GetString("LicenseType", resourceCulture);
            }
        }
        
        public static string LockCodeOutput {
            get {
                return ResourceManager.GetString("LockCodeOutput", resourceCulture);
            }
        }
        
        public static string LockCodeOutputPanel_Msg1 {
            get {
                return ResourceManager.GetString("LockCodeOutputPanel_Msg1", resourceCulture);
            }
        }
        
        public static string LockCodeOutputPanel_Msg2 {
            get {
                return ResourceManager.GetString("LockCodeOutputPanel_Msg2", resourceCulture);
            }
        }
        
        public static string LockCodeOutputPanel_Msg3 {
            get {
                return ResourceManager.GetString("LockCodeOutputPanel_Msg3", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string OfflineAuthentication {
            get {
                return ResourceManager.GetString("OfflineAuthentication", resourceCulture);
            }
        }
        
        public static string OnlineAuthentication {
            get {
                return ResourceManager.GetString("OnlineAuthentication", resourceCulture);
            }
        }
        
        public static string OutputMailFormat {
            get {
                return ResourceManager.GetString("OutputMailFormat", resourceCulture);
            }
        }
        
        public static string PermissionTicketSelectPanel_Msg1 {
            get {
                return ResourceManager.GetString("PermissionTicketSelectPanel_Msg1", resourceCulture);
            }
        }
        
        public static string Perpetual {
            get {
                return ResourceManager.GetString("Perpetual", resourceCulture);
            }
        }
        
        public static string Product {
            get {
                return ResourceManager.GetString("Product", resourceCulture);
            }
        }
        
        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
        
        public static string RevocationConfirmPanel_Msg1 {
            get {
                return ResourceManager.GetString("RevocationConfirmPanel_Msg1", resourceCulture);
            }
        }
        
        public static string RevocationFailedPanel_Msg1 {
            get {
                return ResourceManager.GetString("RevocationFailedPanel_Msg1", resourceCulture);
            }
        }
        
        public static string RevocationFailedPanel_Msg2 {
            get {
                return ResourceManager.GetString("RevocationFailedPanel_Msg2", resourceCulture);
            }
        }
        
        public static string RevocationFinishPanel_Msg1 {
            get {
                return ResourceManager.GetString("RevocationFinishPanel_Msg1", resourceCulture);
            }
        }
        
        public static string RevocationFinishPanel_Msg2 {
            get {
                return ResourceManager.GetString("RevocationFinishPanel_Msg2", resourceCulture);
            }
        }
        
        public static string RevocationRequest {
            get {
                return ResourceManager.GetString("RevocationRequest", resourceCulture);
            }
        }
        
        public static string RevocationRequestPanel_Msg1 {
            get {
                return ResourceManager.GetString("RevocationRequestPanel_Msg1", resourceCulture);
            }
        }
        
        public static string RevocationRequestPanel_Msg2 {
            get {
                return ResourceManager.GetString("RevocationRequestPanel_Msg2", resourceCulture);
            }
        }
        
        public static string RevocationRequestPanel_Msg3 {
            get {
                return ResourceManager.GetString("RevocationRequestPanel_Msg3", resourceCulture);
            }
        }
        
        public static string RevocationTicketOutputPanel_Msg1 {
            get {
                return ResourceManager.GetString("RevocationTicketOutputPanel_Msg1", resourceCulture);
            }
        }
        
        public static string RevocationTicketOutputPanel_Msg2 {
            get {
                return ResourceManager.GetString("RevocationTicketOutputPanel_Msg2", resourceCulture);
            }
        }
        
        public static string Revoke {
            get {
                return ResourceManager.GetString("Revoke", resourceCulture);
            }
        }
        
        public static string SelectLicense {
            get {
                return ResourceManager.GetString("SelectLicense", resourceCulture);
            }
        }
        
        public static string SelectPermissionTicket {
            get {
                return ResourceManager.GetString("SelectPermissionTicket", resourceCulture);
            }
        }
        
        public static string Subscription {
            get {
                return ResourceManager.GetString("Subscription", resourceCulture);
            }
        }
        
        public static string Succeed {
            get {
                return ResourceManager.GetString("Succeed", resourceCulture);
            }
        }
        
        public static string UpdateActivationDialogTitle {
            get {
                return ResourceManager.GetString("UpdateActivationDialogTitle", resourceCulture);
            }
        }
        
        public static string Unavailable_Hostnames {
            get {
                return ResourceManager.GetString("Unavailable_Hostnames", resourceCulture);
            }
        }
    }
}
