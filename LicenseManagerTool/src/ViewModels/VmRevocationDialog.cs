/*
 * Base view model for the license return dialog: derived classes fill the page dictionary once,
 * and SetContent switches between pages. The dialog holds the error code and description that all
 * pages share, tracks the transition direction, and decides whether closing needs confirmation.
 * Cancel is allowed only when no page transition is playing and the current page permits it. A
 * close the view intercepts while CanClose is false comes back through CloseCanceledCallback.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using Livet;
using Livet.Messaging.Windows;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// ライセンス返却ダイアログの基底ビューモデル。各ページは派生クラスが一度だけ作成し、SetContent で切り替えます。
    /// </summary>
    internal abstract class VmRevocationDialog : ViewModel, IRevocationPanelOwner
    {
        #region Properties and member variables ////////////////////////

        /// <summary>
        /// Keyed by page ID. An ID that was never added makes SetContent throw.
        /// </summary>
        protected readonly Dictionary<RevocationContentID, VmRevocationContentPanel> _contents =
            new Dictionary<RevocationContentID, VmRevocationContentPanel>();

        /// <summary>
        /// True only on the finish and failed pages, or just before an approved or forced close.
        /// </summary>
        private bool _canClose;
        public bool CanClose
        {
            get => _canClose;
            private set
            {
                if (_canClose == value) return;
                _canClose = value;
                RaisePropertyChanged(() => CanClose);
            }
        }

        /// <summary>
        /// Left for forward moves and right for backward moves.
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

        private VmRevocationContentPanel _content;
        public VmRevocationContentPanel Content
        {
            get => _content;
            set
            {
                if (_content == value) return;
                _content = value;
                // IsCancelEnabled depends on Content, so both are announced.
                RaisePropertyChanged(() => Content, () => IsCancelEnabled);
            }
        }

        /// <summary>
        /// Starts true so the first page can be cancelled before any transition happens.
        /// </summary>
        private bool _isPlaybackComp = true;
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
        /// ページの遷移中と、取り消しを止めるページでは取り消しできません。
        /// </summary>
        public bool IsCancelEnabled => IsPlaybackComp && Content.IsCancelEnabled;

        /// <summary>
        /// Set by pages through VmRevocationContentPanel.ErrorCode.
        /// </summary>
        private int _errorCode;
        public int ErrorCode
        {
            get => _errorCode;
            set
            {
                if (_errorCode == value) return;
                _errorCode = value;
                RaisePropertyChanged(() => ErrorCode);
            }
        }

        /// <summary>
        /// Starts empty and holds the text shown on the pages.
        /// </summary>
        private string _description = string.Empty;
        public string Description
        {
            get => _description;
            set
            {
                if (_description == value) return;
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        #endregion Properties and member variables

        public void CloseCanceledCallback()
        {
            // Only an explicit yes goes on; no or a dismissed dialog keeps the dialog open.
            var result = ShowConfirmationDialog(Resources.RevocationCancelConfirmationMessage, Resources.RevocationDialogTitle, MessageBoxImage.Question);
            if (result != true) return;
            // Set before closing so that this close is not intercepted again.
            CanClose = true;
            // Closes after the current callback has returned, instead of inside it.
            DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(Close));
        }

        public void SetContent(RevocationContentID id, TransitionDirection direction = TransitionDirection.ToLeft, bool doInitialize = true)
        {
            // 遷移が終わるまで IsPlaybackComp は false(ビューが true に戻す)
            IsPlaybackComp = false;
            // Set before Content so the view knows which way to animate the new page.
            TransitionDirection = direction;
            // Reuses the page created earlier, so any state it held is kept.
            Content = _contents[id];

            // 完了ページと失敗ページだけは確認なしで閉じられます。
            CanClose = id == RevocationContentID.RevocationFinishPanel || id == RevocationContentID.RevocationFailedPanel;
        }

        public void Close()
        {
            // The view listens for the message key "WindowAction".
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        public void ForceClose()
        {
            // Allows the close first, so no confirmation is asked.
            CanClose = true;
            Close();
        }

        /// <summary>
        /// CanClose が false の間は、ビューが閉じる操作を CloseCanceledCallback の確認に回します。
        /// </summary>
        public ICommand CancelCommand => Commands.ByAction(Close);
    }
}
