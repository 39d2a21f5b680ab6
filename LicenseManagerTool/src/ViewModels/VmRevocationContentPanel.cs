/*
 * Base for each page of the return dialog. Every page keeps its owner dialog, and its ErrorCode
 * and Description read and write the owner's values, so a value set on one page appears on
 * another. Its helpers write a mail text file and open it, and they move, close or force-close the
 * dialog through the owner.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using NAZCA5.License.Models.Enums;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// ライセンス返却ダイアログの1ページ分の基底ビューモデル。
    /// エラーコードと説明はオーナーが保持し、全ページで共有します。
    /// </summary>
    internal abstract class VmRevocationContentPanel : ViewModel
    {
        #region Properties and member variables ////////////////////

        private readonly IRevocationPanelOwner _owner;

        /// <summary>
        /// Pages that must not be cancelled override this to false.
        /// </summary>
        public virtual bool IsCancelEnabled => true;

        public virtual NextButtonTitle NextButtonTitle => NextButtonTitle.Next;

        private bool _isWaiting;
        public bool IsWaiting
        {
            get => _isWaiting;
            set
            {
                // Repeated values raise no notification.
                if (_isWaiting == value) return;
                _isWaiting = value;
                RaisePropertyChanged(() => IsWaiting);
            }
        }

        /// <summary>
        /// Stored on the owner. The change is raised here for this page; the owner raises its own
        /// notification too.
        /// </summary>
        public int ErrorCode
        {
            get => _owner.ErrorCode;
            set
            {
                if (_owner.ErrorCode == value) return;
                _owner.ErrorCode = value;
                RaisePropertyChanged(() => ErrorCode);
            }
        }

        public string Description
        {
            get => _owner.Description;
            set
            {
                if (_owner.Description == value) return;
                _owner.Description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public abstract ICommand BackCommand { get; }

        public abstract ICommand NextCommand { get; }

        #endregion Properties and member variables

        public VmRevocationContentPanel(IRevocationPanelOwner owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// 有効なライセンスのエンタイトルメントID（重複なし、", " 区切り）を書式に当てはめた文面を
        /// UTF-16 でファイルに書き出し、既定のアプリで開きます。
        /// </summary>
        /// <param name="path">出力先パス。</param>
        /// <param name="format">文面の書式（{0} がエンタイトルメントID）。</param>
        protected void OutputMailText(string path, string format)
        {
            // Unlike the confirm page, this keeps only Activated, non-trial licenses. For example,
            // IDs A, B and A give "A, B", and no match gives an empty string.
            var entitlementIDs = string.Join(", ", AppSetting.Instance.ProductLicenseInfoList
                .SelectMany(p => p.LicenseStateInfoList)
                .Where(l => l.LicenseState == ELicenseState.Activated && !l.IsTrial)
                .Select(l => l.EntitlementID)
                .Distinct());
            try
            {
                // Overwrites any existing file, written as UTF-16.
                using (var writer = new StreamWriter(path, false, Encoding.Unicode))
                {
                    writer.Write(string.Format(format, entitlementIDs));
                }
            }
            catch
            {
                // Returns early so that a file which could not be written is not opened.
                ShowInformationDialog(Resources.ErrorMsg_SaveMailFormatFailed, Resources.RevocationDialogTitle, MessageBoxImage.Error);
                return;
            }

            try
            {
                // Opens the file with the app associated with its type.
                Process.Start(path);
            }
            catch
            {
                ShowInformationDialog(Resources.ErrorMsg_OpenMailFormatFailed, Resources.RevocationDialogTitle, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves forward to the page for this ID, which the owner initializes.
        /// </summary>
        protected void SetNextContent(RevocationContentID id) => _owner.SetContent(id, TransitionDirection.ToLeft);

        /// <summary>
        /// 戻る時は初期化せず、前のページの状態を残します。
        /// </summary>
        protected void SetPrevContent(RevocationContentID id) => _owner.SetContent(id, TransitionDirection.ToRight, false);

        /// <summary>
        /// Closes through the owner, which may still ask for confirmation.
        /// </summary>
        protected void Close() => _owner.Close();

        /// <summary>
        /// Closes without confirmation.
        /// </summary>
        protected void ForceClose() => _owner.ForceClose();
    }
}
