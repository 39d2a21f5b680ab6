namespace LicenseToolPatch.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LicenseToolPatch.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての資格情報に対し、現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] LeaveLoginHistoryApp {
            get {
                return ((byte[])(ResourceManager.GetObject("LeaveLoginHistoryApp", resourceCulture)));
            }
        }

        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] Manager_V1_2_0_1 {
            get {
                return ((byte[])(ResourceManager.GetObject("Manager_V1_2_0_1", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] Manager_V1_6_0_1 {
            get {
                return ((byte[])(ResourceManager.GetObject("Manager_V1_6_0_1", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] Manager_V1_9_1_0 {
            get {
                return ((byte[])(ResourceManager.GetObject("Manager_V1_9_1_0", resourceCulture)));
            }
        }

        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] SentinelLicensing {
            get {
                return ((byte[])(ResourceManager.GetObject("SentinelLicensing", resourceCulture)));
            }
        }

        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] Setting_V1_10_1_0 {
            get {
                return ((byte[])(ResourceManager.GetObject("Setting_V1_10_1_0", resourceCulture)));
            }
        }

        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] Setting_V1_3_0_1 {
            get {
                return ((byte[])(ResourceManager.GetObject("Setting_V1_3_0_1", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] Setting_V1_7_0_1 {
            get {
                return ((byte[])(ResourceManager.GetObject("Setting_V1_7_0_1", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] v10_2_lsapiw32 {
            get {
                return ((byte[])(ResourceManager.GetObject("v10_2_lsapiw32", resourceCulture)));
            }
        }

        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] v9_7_lsapiw32 {
            get {
                return ((byte[])(ResourceManager.GetObject("v9_7_lsapiw32", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   byte[] に型指定されたローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] YPSAddressConvert {
            get {
                return ((byte[])(ResourceManager.GetObject("YPSAddressConvert", resourceCulture)));
            }
        }
    }
}
