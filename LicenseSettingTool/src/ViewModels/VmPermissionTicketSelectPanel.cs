/*
 * Lets the user pick permission ticket files and revokes them offline. Next collects the
 * standalone license and ensures a Revocation folder exists beside the executable. It then revokes
 * each ticket, in list order, into a uniquely named output file, and always redeploys the
 * standalone license before moving to the finish or failed panel. Errors go into the owner's
 * shared ErrorCode and Description, and the first failing ticket stops the batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;

namespace LicenseSettingTool.ViewModels
{
    internal class VmPermissionTicketSelectPanel : VmRevocationContentPanel
    {
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Revoke;

        #region PermissionTicketPathList変更通知プロパティ

        /// <summary>
        /// One collection instance for the panel's lifetime; the setter refills it instead of
        /// replacing it, so the reference the getter hands out never changes and the property
        /// itself needs no change notification.
        /// </summary>
        private readonly ObservableCollection<string> _permissionTicketPathList = new ObservableCollection<string>();

        public ObservableCollection<string> PermissionTicketPathList
        {
            get
            {
                return _permissionTicketPathList;
            }
            set
            {
                // Replaces rather than appends; a null value throws in the foreach after the list
                // has already been cleared.
                _permissionTicketPathList.Clear();
                foreach (var item in value)
                {
                    _permissionTicketPathList.Add(item);
                }
            }
        }
        #endregion

        public VmPermissionTicketSelectPanel(IRevocationPanelOwner owner) : base(owner)
        {
        }

        private async Task<bool> Revoke()
        {
            bool result = false;
            // If collecting fails, no ticket is revoked and the result stays false. ErrorCode and
            // Description are left as they were, since the collect step swallows its exception.
            if (await CollectStandaloneLicense())
            {
                result = true;
                // This is null if the directory could not be created; its cause is then already
                // the description, and no ticket is revoked.
                string ticketDirectory = GetRevocationTicketDirectory();
                // On success the description becomes the output directory path.
                Description = ticketDirectory ?? Description;
                // Case-insensitive, so "pt01.xml" and "PT01.dat" collide and the second becomes
                // "Revoke_PT01_2". Names are checked only within this batch, not against files
                // already in the folder.
                var outputFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var ticket in PermissionTicketPathList)
                {
                    if (ticketDirectory == null)
                    {
                        ErrorCode = -1;
                        result = false;
                        break;
                    }
                    // For example, ticket "C:\a\pt01.xml" gives "Revoke_pt01" with no extension,
                    // inside the Revocation directory; a name already taken in this batch gets a
                    // number ("Revoke_pt01_2"), so no ticket overwrites another.
                    string outputFileName = string.Format("Revoke_{0}", Path.GetFileNameWithoutExtension(ticket));
                    // Numbering starts at 2 and rises until Add succeeds, so a third "pt01" gives
                    // "Revoke_pt01_3".
                    for (var number = 2; !outputFileNames.Add(outputFileName); number++)
                    {
                        outputFileName = string.Format("Revoke_{0}_{1}", Path.GetFileNameWithoutExtension(ticket), number);
                    }
                    string ticketPath = Path.Combine(ticketDirectory, outputFileName);
                    try
                    {
                        await SentinelLicenseUtil.RevokeAsync(ticket, ticketPath);
                    }
                    catch (telsalia.licensing.LicensingException ex)
                    {
                        // The first failure stops the loop: tickets before it stay revoked and
                        // those after it are not attempted. A licensing error keeps its status
                        // code; any other exception records -1.
                        ErrorCode = ex.Status;
                        Description = ex.Message;
                        result = false;
                        break;
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = -1;
                        Description = ex.Message;
                        result = false;
                        break;
                    }
                }
            }

            // Runs whatever the outcome, including when collecting failed, and cannot change the
            // result because it swallows its own errors.
            await DeployStandaloneLicense();
            return result;
        }

        private async Task<bool> CollectStandaloneLicense()
        {
            try
            {
                // The license file path is the static AppSetting.LicenseFileName under the
                // application base directory, the same path DeployStandaloneLicense uses.
                var licenseFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.LicenseFileName);
                await LicenseSettingUtil.CollectStandaloneLicenseAsync(licenseFilePath, AppSetting.Instance.ProductInfoList, AppSetting.Instance.SCPFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the Revocation folder next to the executable. Returns null if it cannot be
        /// created, with the cause as the description.
        /// </summary>
        private string GetRevocationTicketDirectory()
        {
            var ticketDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Revocation");
            // An existing folder is returned as is; only a missing one is created.
            if (!Directory.Exists(ticketDirectory))
            {
                try
                {
                    Directory.CreateDirectory(ticketDirectory);
                }
                catch (Exception ex)
                {
                    Description = ex.Message;
                    return null;
                }
            }
            return ticketDirectory;
        }


        private async Task DeployStandaloneLicense()
        {
            try
            {
                var licenseFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.LicenseFileName);
                await LicenseSettingUtil.DeployStandaloneLicense(licenseFilePath, AppSetting.Instance.ProductInfoList);
            }
            catch
            {
                // ignored
            }
        }

        #region BackCommand
        public override System.Windows.Input.ICommand BackCommand
        {
            get
            {
                return Commands.ByAction(Back);
            }
        }

        private void Back()
        {
            // Returns to the request panel with the ToRight direction and without re-initializing
            // it.
            SetPrevContent(ERevocationContentID.RevocationRequestPanel);
        }

        #endregion

        #region NextCommand
        public override System.Windows.Input.ICommand NextCommand
        {
            get
            {
                // Next is tied to the condition that at least one ticket path is selected.
                return Commands.ByAction(Next, () => PermissionTicketPathList.Any());
            }
        }

        private async void Next()
        {
            // IsWaiting stays true for the whole revoke, including the redeploy.
            IsWaiting = true;
            var result = await Revoke();
            IsWaiting = false;
            // The boolean from Revoke alone picks finish or failed; any error details have already
            // been written to ErrorCode and Description.
            if (result)
                SetNextContent(ERevocationContentID.RevocationFinishPanel);
            else
                SetNextContent(ERevocationContentID.RevocationFailedPanel);
        }
        #endregion

        #region SelectPermissionTicketCommand

        public System.Windows.Input.ICommand SelectPermissionTicketCommand
        {
            get
            {
                return Commands.ByAction(SelectPermissionTicket);
            }
        }

        private void SelectPermissionTicket()
        {
            var filter = Resources.PermissionTicketFilter;
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var response = Messenger.GetResponse(new Livet.Messaging.IO.OpeningFileSelectionMessage("OpenFile")
            {
                Filter = filter,
                InitialDirectory = initialDirectory, 
                MultiSelect = true
            });
            // A canceled or empty selection leaves the current list untouched.
            if (response.Response == null || response.Response.Count() <= 0)
                return;

            // A new selection replaces the old one rather than adding to it.
            PermissionTicketPathList.Clear();
            foreach (var path in response.Response)
            {
                PermissionTicketPathList.Add(path);
            }
        }

        #endregion
    }
}
