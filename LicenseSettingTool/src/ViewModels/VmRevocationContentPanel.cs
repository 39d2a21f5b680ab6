/*
 * Base for every revocation wizard panel. It holds the owning dialog and forwards ErrorCode and
 * Description to it, so all panels of one dialog share a single pair. Initialize, Start, End and
 * Interrupt are no-op hooks that the owner calls around panel switches. Subclasses move the wizard
 * with SetNextContent or SetPrevContent and leave it with Close or ForceClose.
 */
using LicenseSettingTool.Models;

namespace LicenseSettingTool.ViewModels
{
    internal abstract class VmRevocationContentPanel : ViewModel
    {
        private readonly IRevocationPanelOwner _owner;
        public abstract System.Windows.Input.ICommand BackCommand { get; }
        public abstract System.Windows.Input.ICommand NextCommand { get; }
        /// <summary>
        /// Defaults to true; the finish and failed panels return false.
        /// </summary>
        public virtual bool IsCancelEnabled => true;

        #region IsWaiting変更通知プロパティ
        private bool _isWaiting;

        public bool IsWaiting
        {
            get
            {
                return _isWaiting;
            }
            set
            {
                if (_isWaiting == value)
                    return;
                _isWaiting = value;
                RaisePropertyChanged(() => IsWaiting);
            }
        }
        #endregion

        public virtual ENextButtonTitle NextButtonTitle
        {
            get
            {
                return ENextButtonTitle.Next;
            }
        }

        public int ErrorCode
        {
            get
            {
                return _owner.ErrorCode;
            }
            set
            {
                // Compares with the owner's value, so a value another panel already set raises no
                // notification here; the owner's own setter raises its change as well.
                if (_owner.ErrorCode == value)
                    return;
                _owner.ErrorCode = value;
                RaisePropertyChanged(() => ErrorCode);
            }
        }

        public string Description
        {
            get
            {
                return _owner.Description;
            }
            set
            {
                if (_owner.Description == value)
                    return;
                _owner.Description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Exposes the concrete runtime type, for example VmRevocationFailedPanel, as a bindable
        /// property.
        /// </summary>
        public System.Type Type
        {
            get
            {
                return GetType();
            }
        }

        public VmRevocationContentPanel(IRevocationPanelOwner owner)
        {
            _owner = owner;
        }

        public virtual void Initialize()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void End()
        {
        }
        public virtual void Interrupt()
        {
        }

        protected void SetNextContent(ERevocationContentID id)
        {
            // Forward moves use ToLeft and re-initialize the target; back moves use ToRight and
            // keep the target's previous state.
            _owner.SetContent(id, ETransitionDirection.ToLeft, true);
        }
        protected void SetPrevContent(ERevocationContentID id)
        {
            _owner.SetContent(id, ETransitionDirection.ToRight, false);
        }

        protected void Close()
        {
            _owner.Close();
        }
        protected void ForceClose()
        {
            _owner.ForceClose();
        }
    }
}
