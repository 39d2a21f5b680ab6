/*
 * Hosts the activation wizard. It builds one page view model per ActivationContentID in the
 * constructor and holds the wizard data that the pages read and write through
 * IActivationPanelOwner. The constructor picks the first page from the activation mode and the
 * stored setting. SetContent then ends the current page, initializes and starts the next one, and
 * clears IsPlaybackComp so Cancel stays disabled until it is set back to true. CanClose is true
 * only on the finish page, or after a confirmed cancel or ForceClose.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using NAZCA5.License.Models;

namespace LicenseManagerTool.ViewModels
{
    internal class VmActivationDialog : ViewModel, IActivationPanelOwner
    {
        #region Properties and member variables ////////////////////////

        /// <summary>
        /// Each page is created once and reused on every visit, so revisiting a page returns the
        /// same instance. An ID that was never added makes the indexer in SetContent throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ActivationContentID, VmActivationContentPanel> _contents =
            new Dictionary<ActivationContentID, VmActivationContentPanel>();


        /// <summary>
        /// SetContent recomputes this on every move, so leaving the finish page makes it false
        /// again.
        /// </summary>
        private bool _canClose = false;
        public bool CanClose
        {
            get => _canClose;
            private set
            {
                if (_canClose != value)
                {
                    _canClose = value;
                    RaisePropertyChanged(() => CanClose);
                }
            }
        }

        /// <summary>
        /// ToLeft for forward moves and ToRight for back moves, as passed by the pages. SetContent
        /// sets it before Content so it is already current when the new page is announced.
        /// </summary>
        private TransitionDirection _transitionDirection = TransitionDirection.ToLeft;
        public TransitionDirection TransitionDirection
        {
            get => _transitionDirection;
            set
            {
                if (_transitionDirection == value) return;
                _transitionDirection = value;
                RaisePropertyChanged(() => TransitionDirection);
            }
        }

        private VmActivationContentPanel _content;

        public VmActivationContentPanel Content
        {
            get => _content;
            set
            {
                if (_content == value) return;
                _content = value;
                // IsCancelEnabled reads the current page, so it is announced along with it.
                RaisePropertyChanged(() => Content, () => IsCancelEnabled);
            }
        }

        /// <summary>
        /// Cleared by SetContent at every page change and set true in the constructor; while it is
        /// false Cancel is disabled whatever the page says.
        /// </summary>
        private bool _isPlaybackComp;
        public bool IsPlaybackComp
        {
            get => _isPlaybackComp;
            set
            {
                if (_isPlaybackComp == value) return;
                _isPlaybackComp = value;
                RaisePropertyChanged(() => IsPlaybackComp, () => IsCancelEnabled);
            }
        }

        /// <summary>
        /// Cancel is enabled only when no transition is pending and the current page allows it.
        /// </summary>
        public bool IsCancelEnabled => IsPlaybackComp && Content.IsCancelEnabled;

        private ActivationMode _activationMode;

        public ActivationMode ActivationMode
        {
            get => _activationMode;
            set
            {
                if (_activationMode == value) return;
                _activationMode = value;
                RaisePropertyChanged(() => ActivationMode);
            }
        }

        private DeploymentType _deploymentType = DeploymentType.Cloud;
        public DeploymentType DeploymentType
        {
            get => _deploymentType;
            set
            {
                if (_deploymentType == value) return;
                _deploymentType = value;
                RaisePropertyChanged(() => DeploymentType);
            }
        }

        private string _licenseFilePath = string.Empty;
        public string LicenseFilePath
        {
            get => _licenseFilePath;
            set
            {
                if (_licenseFilePath == value) return;
                _licenseFilePath = value;
                RaisePropertyChanged(() => LicenseFilePath);
            }
        }
        
        // ReSharper disable once InconsistentNaming
        private string _entitlementID = string.Empty;
        // ReSharper disable once InconsistentNaming
        public string EntitlementID
        {
            get => _entitlementID;
            set
            {
                if (_entitlementID == value) return;
                _entitlementID = value;
                RaisePropertyChanged(() => EntitlementID);
            }
        }

        /// <summary>
        /// The collection instance never changes: the setter copies the items into it and always
        /// raises the notification, because it has no equality check.
        /// </summary>
        private readonly ObservableCollection<ProductLicenseInfo> _productLicenseInfoList = new ObservableCollection<ProductLicenseInfo>();
        public ObservableCollection<ProductLicenseInfo> ProductLicenseInfoList
        {
            get => _productLicenseInfoList;
            set
            {
                _productLicenseInfoList.Clear();
                foreach (var p in value) _productLicenseInfoList.Add(p);
                RaisePropertyChanged(() => ProductLicenseInfoList);
            }
        }

        #endregion Properties and member variables

        /// <summary>
        /// With no argument the wizard starts in Activation mode.
        /// </summary>
        public VmActivationDialog()
            : this(ActivationMode.Activation)
        {
        }

        public VmActivationDialog(ActivationMode activationMode)
        {
            // Each page receives this dialog as its owner, so its shared properties read and write
            // the fields below.
            _contents.Add(ActivationContentID.DeploymentTypeSelectPanel, new VmDeploymentTypeSelectPanel(this));
            _contents.Add(ActivationContentID.LockCodeOutputPanel, new VmLockCodeOutputPanel(this));
            _contents.Add(ActivationContentID.LicenseFileSelectPanel, new VmLicenseFileSelectPanel(this));
            _contents.Add(ActivationContentID.EntitlementIDInputPanel, new VmEntitlementIDInputPanel(this));
            _contents.Add(ActivationContentID.LicenseConfirmPanel, new VmLicenseConfirmPanel(this));
            _contents.Add(ActivationContentID.ActivationFinishPanel, new VmActivationFinishPanel(this));

            // ActivationMode is set before a page is chosen, so the pages read the requested mode.
            ActivationMode = activationMode;
            IsPlaybackComp = true;

            // Update mode goes straight to the confirm page with the stored entitlement ID under
            // Cloud. It calls Initialize itself because no SetContent runs here.
            if (activationMode == ActivationMode.Update)
            {
                DeploymentType = DeploymentType.Cloud;
                EntitlementID = AppSetting.Instance.EntitlementID;
                Content = _contents[ActivationContentID.LicenseConfirmPanel];
                Content.Initialize();
            }
            else if (AppSetting.Instance.IsSuspended)
            {
                // When the stored setting is marked suspended, the flag is cleared so it takes
                // effect once, and the wizard resumes as on-premise at the lock code page.
                AppSetting.Instance.ClearSuspendedFlag();
                DeploymentType = DeploymentType.OnPremise;
                Content = _contents[ActivationContentID.LockCodeOutputPanel];
            }
            else
            {
                Content = _contents[ActivationContentID.DeploymentTypeSelectPanel];
            }
        }

        /// <summary>
        /// Asks for confirmation. On Yes the current page is interrupted and CanClose is set. Close
        /// is then queued on the UI dispatcher instead of being called directly, so it runs after
        /// the current call returns.
        /// </summary>
        public void CloseCanceledCallback()
        {
            if (!ConfirmationClose()) return;
            Content.Interrupt();
            CanClose = true;
            DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(Close));
        }

        private bool ConfirmationClose()
        {
            var result = ShowConfirmationDialog(Resources.ActivationCancelConfirmationMessage, Resources.ActivationDialogTitle, MessageBoxImage.Question);
            // Only an explicit Yes counts; No or a null response keeps the dialog open.
            return result != null && result.Value;
        }

        /// <summary>
        /// The order matters. The old page ends first, IsPlaybackComp and the direction are set
        /// before Content changes, and the new page starts only once it is Content. For example,
        /// SetPrevContent calls this with ToRight and false, so the target page is shown without
        /// Initialize.
        /// </summary>
        public void SetContent(ActivationContentID id, TransitionDirection direction = TransitionDirection.ToLeft, bool doInitialize = true)
        {
            Content.End();
            IsPlaybackComp = false;
            TransitionDirection = direction;
            var content = _contents[id];
            if (doInitialize) content.Initialize();
            Content = content;
            Content.Start();

            // CanClose becomes true only when the finish page is reached.
            CanClose = id == ActivationContentID.ActivationFinishPanel;
        }

        public void Close()
        {
            // Does not change CanClose; ForceClose and CloseCanceledCallback set it before
            // closing.
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        public void ForceClose()
        {
            Content.Interrupt();
            CanClose = true;
            Close();
        }

        /// <summary>
        /// Cancel raises the same close message as Close without setting CanClose or asking for
        /// confirmation.
        /// </summary>
        public ICommand CancelCommand => Commands.ByAction(Cancel);
        private void Cancel()
        {
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }
    }
}
