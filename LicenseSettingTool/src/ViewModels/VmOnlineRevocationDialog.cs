/*
 * Runs the online revocation wizard with three reusable panels (confirm, finish and failed),
 * starting on the confirm panel and switching between them through SetContent. Each switch ends
 * the outgoing panel, optionally initializes the incoming one, starts it and recomputes CanClose.
 * Panels report errors by writing ErrorCode and Description here through their base class, so
 * values recorded by the confirm panel remain after the switch to the failed panel. Closing is
 * either confirmed first, through CloseCanceledCallback, or immediate, through ForceClose.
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
    internal class VmOnlineRevocationDialog : ViewModel, IRevocationPanelOwner
    {
        /// <summary>
        /// No request panel is registered here, so SetContent with that id throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ERevocationContentID, VmRevocationContentPanel> _contents = new Dictionary<ERevocationContentID, VmRevocationContentPanel>();

        #region CanClose変更通知プロパティ
        /// <summary>
        /// Starts false and turns true only through SetContent to the finish or failed panel, or
        /// through the two close paths that interrupt the current panel.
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
                if (_errorCode == value)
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
                if (_description == value)
                    return;
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        #endregion

        public VmOnlineRevocationDialog()
        {
            _contents.Add(ERevocationContentID.RevocationConfirmPanel, new VmRevocationConfirmPanel(this));
            _contents.Add(ERevocationContentID.RevocationFinishPanel, new VmRevocationFinishPanel(this));
            _contents.Add(ERevocationContentID.RevocationFailedPanel, new VmRevocationFailedPanel(this));
            // The confirm panel is shown without Initialize or Start being called on it.
            Content = _contents[ERevocationContentID.RevocationConfirmPanel];
        }

        public void CloseCanceledCallback()
        {
            // A no or null answer from the confirmation dialog returns at once and leaves the
            // wizard as it was.
            if (!ConfirmationClose())
                return;
            Content.Interrupt();
            CanClose = true;
            // Posting Close to the UI dispatcher defers the close message until after this method
            // has returned.
            DispatcherHelper.UIDispatcher.BeginInvoke(new Action(Close));
        }

        private bool ConfirmationClose()
        {
            bool? result = ShowConfirmationDialog(Resources.RevocationCancelConfirmationMessage, Resources.RevocationDialogTitle, MessageBoxImage.Question);
            return (result.HasValue && result.Value);
        }
        public void SetContent(ERevocationContentID id, ETransitionDirection direction = ETransitionDirection.ToLeft, bool doInitialize = true)
        {
            // End runs on the outgoing panel before anything else changes; direction is set before
            // Content so the new direction is in place when the Content change is raised.
            Content.End();
            TransitionDirection = direction;
            var nextContent = _contents[id];
            // SetNextContent passes true and SetPrevContent passes false, so only forward moves
            // reset the incoming panel.
            if (doInitialize)
                nextContent.Initialize();
            Content = nextContent;
            Content.Start();
            // For example, a failed lease cancel moves to the failed panel and gives true; the
            // confirm id gives false.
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
            // Unlike CloseCanceledCallback, the close message here is raised synchronously, not
            // queued.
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
        /// Leaves CanClose unchanged, so on the confirm panel the close message is sent while
        /// CanClose is false.
        /// </summary>
        private void Cancel()
        {
            // 確認ダイアログを挟む
            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }

        #endregion
    }
}
