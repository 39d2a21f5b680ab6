/*
 * Base for the wizard's page view models. Each page keeps none of the wizard data itself: the
 * deployment type, license file path, entitlement ID and product license list are read and written
 * through the owner passed to the constructor, so every page sees the same values. The owner calls
 * Initialize, Start, End and Interrupt as pages change. Pages move the wizard with SetNextContent
 * and SetPrevContent, and going back skips Initialize. IsWaiting is the only state held by each
 * page.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using NAZCA5.License.Models;

namespace LicenseManagerTool.ViewModels
{
    internal abstract class VmActivationContentPanel : ViewModel
    {
        #region Properties and member variables ////////////////////

        private readonly IActivationPanelOwner _owner;

        /// <summary>
        /// The owner combines this with its own transition flag to enable Cancel, so a page that
        /// returns false disables Cancel while it is shown.
        /// </summary>
        public virtual bool IsCancelEnabled => true;

        public virtual NextButtonTitle NextButtonTitle => NextButtonTitle.Next;

        public ActivationMode ActivationMode => _owner.ActivationMode;

        public DeploymentType DeploymentType
        {
            get => _owner.DeploymentType;
            set
            {
                if (_owner.DeploymentType == value) return;
                _owner.DeploymentType = value;
                // ActivationEID is derived from the deployment type, so it is announced in the
                // same call.
                RaisePropertyChanged(() => DeploymentType, () => ActivationEID);
            }
        }

        public string LicenseFilePath
        {
            get => _owner.LicenseFilePath;
            set
            {
                if (_owner.LicenseFilePath == value) return;
                _owner.LicenseFilePath = value;
                RaisePropertyChanged(() => LicenseFilePath);
            }
        }

        // ReSharper disable once InconsistentNaming
        public string EntitlementID
        {
            get => _owner.EntitlementID;
            set
            {
                if (_owner.EntitlementID == value) return;
                _owner.EntitlementID = value;
                // Under Cloud, ActivationEID is this value, so it is raised too.
                RaisePropertyChanged(() => EntitlementID, () => ActivationEID);
            }
        }

        // ReSharper disable once InconsistentNaming
        public string ActivationEID    // entitlement ID for registry
        {
            get
            {
                // Cloud returns the typed entitlement ID. OnPremise returns the first non-empty
                // entitlement ID of a non-trial license, searching products and their licenses in
                // list order. If there is none it falls back to "-", as does any other deployment
                // type. For example, a list holding only trial licenses gives "-".
                switch (DeploymentType)
                {
                    case DeploymentType.Cloud:
                        return _owner.EntitlementID;
                    case DeploymentType.OnPremise:
                        return ProductLicenseInfoList.SelectMany(p => p.LicenseStateInfoList).Where(l => !l.IsTrial).Select(p => p.EntitlementID).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? "-";
                    default:
                        return "-";
                }
            }
        }

        public ObservableCollection<ProductLicenseInfo> ProductLicenseInfoList
        {
            get => _owner.ProductLicenseInfoList;
            set
            {
                if (_owner.ProductLicenseInfoList == value) return;
                _owner.ProductLicenseInfoList = value;
                RaisePropertyChanged(() => ProductLicenseInfoList, () => ActivationEID);
            }
        }

        /// <summary>
        /// Kept per page rather than in the owner, so it is not shared between pages.
        /// </summary>
        private bool _isWaiting;
        public bool IsWaiting
        {
            get => _isWaiting;
            set
            {
                if (_isWaiting == value) return;
                _isWaiting = value;
                RaisePropertyChanged(() => IsWaiting);
            }
        }

        /// <summary>
        /// Each page supplies its own command; building it through Commands returns the same cached
        /// instance on every get.
        /// </summary>
        public abstract ICommand BackCommand { get; }

        public abstract ICommand NextCommand { get; }

        #endregion Properties and member variables

        public VmActivationContentPanel(IActivationPanelOwner owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Run by the owner before a page becomes current on a forward move; skipped when moving
        /// back.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Run after the page has become the owner's current content.
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// Run on the outgoing page before the owner switches to the next one.
        /// </summary>
        public virtual void End()
        {
        }

        /// <summary>
        /// Run instead of End when the dialog is closed by a confirmed cancel or ForceClose.
        /// </summary>
        public virtual void Interrupt()
        {
        }

        protected void SetNextContent(ActivationContentID id) => _owner.SetContent(id, TransitionDirection.ToLeft);

        /// <summary>
        /// Passing false skips Initialize, so the page being returned to keeps the state it had.
        /// </summary>
        protected void SetPrevContent(ActivationContentID id) => _owner.SetContent(id, TransitionDirection.ToRight, false);

        protected void Close() => _owner.Close();

        protected void ForceClose() => _owner.ForceClose();
    }
}
