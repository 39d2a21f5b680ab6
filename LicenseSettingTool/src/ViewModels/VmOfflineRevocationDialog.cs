/*
 * Runs the offline revocation wizard: four panels are built once, keyed by ERevocationContentID,
 * and shown one at a time through Content, starting with the request panel. Panels move the wizard
 * by calling SetContent, which ends the current panel, prepares and starts the next, and
 * recomputes CanClose. ErrorCode and Description are held here and written by whichever panel
 * runs, so a failure recorded earlier is still there when the failed panel shows.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;

namespace LicenseSettingTool.ViewModels
{
    internal class VmOfflineRevocationDialog : ViewModel, IRevocationPanelOwner
    {
        /// <summary>
        /// Panels are reused, so each keeps its state between visits unless SetContent initializes
        /// it again; an id not added here makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ERevocationContentID, VmRevocationContentPanel> _contents = new Dictionary<ERevocationContentID, VmRevocationContentPanel>();

        #region CanClose変更通知プロパティ
        /// <summary>
        /// False at start; set true on reaching the finish or failed panel, or when
        /// CloseCanceledCallback or ForceClose interrupts the current panel.
        /// </summary>
        private bool _canClose;

        public bool CanClose
        {
            get
            {
                return _canClose;
            }
            private set
            {
                if (_canClose != value)
                {
                    _canClose = value;
                    RaisePropertyChanged(() => CanClose);
                }
            }
        }
        #endregion

        #region TransitionDirection変更通知プロパティ
        private ETransitionDirection _transitionDirection = ETransitionDirection.ToLeft;

        public ETransitionDirection TransitionDirection
        {
            get
            {
                return _transitionDirection;
            }
            set
            {
                if (_transitionDirection == value)
                    return;
                _transitionDirection = value;
                RaisePropertyChanged(() => TransitionDirection);
            }
        }
        #endregion

        #region Content変更通知プロパティ
        private VmRevocationContentPanel _content;

        public VmRevocationContentPanel Content
        {
            get
            {
                return _content;
            }
            set
            {
                if (_content == value)
                    return;
                _content = value;
                RaisePropertyChanged(() => Content);
            }
        }
        #endregion

        #region ErrorCode変更通知プロパティ
        private int _errorCode;

        public int ErrorCode
        {
            get
            {
                return _errorCode;
            }
            set
            {
                if(_errorCode == value)
                    return;
                _errorCode = value;
                RaisePropertyChanged(() => ErrorCode);
            }
        }
        #endregion

        #region Description変更通知プロパティ
        private string _description = string.Empty;

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if(_description == value)
                    return;
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }
        #endregion

        public VmOfflineRevocationDialog()
        {
            _contents.Add(ERevocationContentID.RevocationRequestPanel, new VmRevocationRequestPanel(this));
            // The confirm id maps to ticket selection, so the request panel's Next, which asks for
            // that id, lands there.
            _contents.Add(ERevocationContentID.RevocationConfirmPanel, new VmPermissionTicketSelectPanel(this));
            _contents.Add(ERevocationContentID.RevocationFinishPanel, new VmRevocationTicketOutputPanel(this));
            _contents.Add(ERevocationContentID.RevocationFailedPanel, new VmRevocationFailedPanel(this));
            // Assigned directly, so neither Initialize nor Start runs for the first panel.
            Content = _contents[ERevocationContentID.RevocationRequestPanel];
        }

        public void CloseCanceledCallback()
        {
            // Unless the user answers yes, nothing changes and the window stays open; a null
            // answer counts as no.
            if (!ConfirmationClose())
                return;
            Content.Interrupt();
            CanClose = true;
            // Queued on the UI dispatcher rather than run inline, so the close message goes out
            // after this call returns, with CanClose already true.
            DispatcherHelper.UIDispatcher.BeginInvoke(new Action(Close));
        }

        private bool ConfirmationClose()
        {
            bool? result = ShowConfirmationDialog(Resources.RevocationCancelConfirmationMessage, Resources.RevocationDialogTitle, MessageBoxImage.Question);
            return (result.HasValue && result.Value);
        }
        public void SetContent(ERevocationContentID id, ETransitionDirection direction = ETransitionDirection.ToLeft, bool doInitialize = true)
        {
            // The old panel ends first, and TransitionDirection is set before Content so the
            // direction is current when the Content change is raised.
            Content.End();
            TransitionDirection = direction;
            var nextContent = _contents[id];
            // Forward moves pass true and back moves pass false, so going back shows the panel as
            // it was left.
            if (doInitialize)
                nextContent.Initialize();
            Content = nextContent;
            Content.Start();
            // For example, moving to the finish panel gives true; moving back to the request panel
            // gives false.
            CanClose = (id == ERevocationContentID.RevocationFinishPanel) || (id == ERevocationContentID.RevocationFailedPanel);
        }

        public void Close()
        {
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        /// <summary>
        /// 確認ダイアログによる確認を行わずに閉じます。
        /// </summary>
        public void ForceClose()
        {
            Content.Interrupt();
            CanClose = true;
            Close();
        }
        #region CancelCommand
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return Commands.ByAction(Cancel);
            }
        }

        /// <summary>
        /// Unlike ForceClose, this leaves CanClose as it is, so on earlier panels the close message
        /// goes out while CanClose is false.
        /// </summary>
        private void Cancel()
        {
            // 確認ダイアログを挟む
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }
        #endregion
    }
}
