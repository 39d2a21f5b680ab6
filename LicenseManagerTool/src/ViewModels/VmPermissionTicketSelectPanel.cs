/*
 * Lets the user pick permission ticket files and revoke them, then moves the revocation flow to a
 * finish or failure panel. SelectPermissionTicket fills the path list from a multi-select file
 * dialog, and NextCommand is enabled only while that list has at least one path. Next shows the
 * waiting state and runs Revoke, which first ensures a Revocation folder exists and then revokes
 * the tickets one by one into it. The first failure stops the loop and leaves ErrorCode and
 * Description describing it. On success, Description holds the output folder instead.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Properties;
using Livet.Messaging.IO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// 失効対象のパーミッションチケットを選択する画面のコンテキストを保持するViewModelです。
    /// </summary>
    internal class VmPermissionTicketSelectPanel : VmRevocationContentPanel
    {
        /// <summary>
        /// 操作パネルの「次へ」ボタンのタイトルを取得します。
        /// </summary>
        public override NextButtonTitle NextButtonTitle => NextButtonTitle.Revoke;

        /// <summary>
        /// パーミッションチケットのパスの一覧を取得または設定します。
        /// </summary>
        public ObservableCollection<string> PermissionTicketPathList
        {
            get => _permissionTicketPathList;
            set
            {
                // The setter copies the items into the existing collection instead of replacing
                // it, so bindings and NextCommand's Any() keep watching the same instance.
                _permissionTicketPathList.Clear();
                foreach (var file in value)
                {
                    _permissionTicketPathList.Add(file);
                }
            }
        }

        /// <summary>
        /// Readonly so the instance bound by the view never changes; only its contents do.
        /// </summary>
        private readonly ObservableCollection<string> _permissionTicketPathList = new ObservableCollection<string>();

        public VmPermissionTicketSelectPanel(IRevocationPanelOwner owner) : base(owner)
        { }

        /// <summary>
        /// Returns true only when every ticket was revoked; tickets handled before a failing one
        /// are not undone.
        /// </summary>
        private async Task<bool> Revoke()
        {
            var revocationTicketDirectory = GetRevocationTicketDirectory();
            if (revocationTicketDirectory == null)
            {
                // The folder could not be created; its cause is already the description.
                ErrorCode = -1;
                return false;
            }
            // Set before the loop so it survives as the result on success; any catch below
            // overwrites it with the error message.
            Description = revocationTicketDirectory;
            // Case-insensitive, so "A\T.lic" and "B\t.lic" give Revoke_T and then Revoke_t, which
            // collides and becomes Revoke_t_2.
            var fileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var inputTicket in PermissionTicketPathList)
            {
                // Each revocation file is named after its input ticket; a name already taken in
                // this batch (same base name in another folder) gets a number, so none is overwritten.
                var fileName = $"Revoke_{Path.GetFileNameWithoutExtension(inputTicket)}";
                // Suffixes start at 2 and rise until the set accepts the name, so a third
                // same-named ticket gets _3.
                for (var number = 2; !fileNames.Add(fileName); number++)
                {
                    fileName = $"Revoke_{Path.GetFileNameWithoutExtension(inputTicket)}_{number}";
                }
                try
                {
                    var revocationTicketPath = Path.Combine(revocationTicketDirectory, fileName);
                    await SentinelLicenseUtil.RevokeAsync(inputTicket, revocationTicketPath, AppSetting.Instance.ManagerAddress);
                }
                catch (telsalia.licensing.LicensingException licensingException)
                {
                    // A licensing failure keeps its own status code, while any other exception is
                    // reported as -1.
                    ErrorCode = licensingException.Status;
                    Description = licensingException.Message;
                    return false;
                }
                catch (Exception exception)
                {
                    ErrorCode = -1;
                    Description = exception.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the folder path, creating it only if it is missing, or null after putting the
        /// failure message in Description.
        /// </summary>
        private string GetRevocationTicketDirectory()
        {
            // The folder sits under the application's base directory, so all revocation files of
            // every run end up in one place.
            var revocationTicketDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Revocation");
            if (!Directory.Exists(revocationTicketDirectory))
            {
                try
                {
                    Directory.CreateDirectory(revocationTicketDirectory);
                }
                catch (System.Security.SecurityException ex)
                {
                    // Any failure to create the folder yields null instead of throwing, and its
                    // message becomes the description.
                    Description = ex.Message;
                    return null;
                }
                catch (IOException ex)
                {
                    Description = ex.Message;
                    return null;
                }
                catch (UnauthorizedAccessException ex)
                {
                    Description = ex.Message;
                    return null;
                }
                catch (Exception ex)
                {
                    Description = ex.Message;
                    return null;
                }
            }
            return revocationTicketDirectory;
        }

        #region Button Commands

        /// <summary>
        /// 前の画面に戻る操作のコマンドを取得します。
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(() => Back());
        private void Back()
        {
            SetPrevContent(RevocationContentID.RevocationRequestPanel);
        }

        /// <summary>
        /// 次の画面に進む操作のコマンドを取得します。
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(() => Next(), () => PermissionTicketPathList.Any());
        private async void Next()
        {
            // Kept true for the whole await; Revoke catches failures inside its loop, so it is
            // normally reset before the panel changes.
            IsWaiting = true;
            var result = await Revoke();
            IsWaiting = false;
            // The outcome alone picks the next panel; ErrorCode and Description carry the details.
            if (result)
            {
                SetNextContent(RevocationContentID.RevocationFinishPanel);
            }
            else
            {
                SetNextContent(RevocationContentID.RevocationFailedPanel);
            }
        }

        #endregion

        #region OpenFile Commands

        /// <summary>
        /// パーミッションチケットを選択する操作のコマンドを取得します。
        /// </summary>
        public ICommand SelectPermissionTicketCommand => Commands.ByAction(() => SelectPermissionTicket());
        private void SelectPermissionTicket()
        {
            var filter = Resources.PermissionTicketFilter;
            // The dialog opens in the user's documents folder.
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var message = new OpeningFileSelectionMessage("OpenFile")
            {
                Filter = filter,
                InitialDirectory = initialDirectory,
                MultiSelect = true
            };

            var response = Messenger.GetResponse(message);
            // A cancelled dialog returns null or nothing, which leaves the current list as it was;
            // a real selection replaces the list rather than adding to it.
            if (response.Response != null && response.Response.Count() > 0)
            {
                PermissionTicketPathList.Clear();
                foreach (var file in response.Response)
                {
                    PermissionTicketPathList.Add(file);
                }
            }
        }

        #endregion
    }
}
