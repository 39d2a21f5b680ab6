/*
 * Backs a dialog that shows one LicenseStateInfo: its product name, whether its offline expiry is
 * still ahead, its used and total quantity, and an error text chosen from the lease kind, expiry
 * times and license state. Every property reads the LicenseStateInfo passed to the constructor, so
 * that object must be non-null. The Close command closes the window, and ShowErrorMessage shows
 * ErrorMessage in a message box.
 */
using LicenseManagerTool.Models;
using LicenseManagerTool.Properties;
using Livet.Commands;
using Livet.Messaging.Windows;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// LicenseStateInfo ダイアログ ViewModel
    /// </summary>
    class VmLicenseStateInfoDialog : ViewModel
    {
        #region Property

        /// <summary>
        /// ライセンス状態情報
        /// </summary>
        public LicenseStateInfo LicenseStateInfo { get; private set; }

        /// <summary>
        /// 製品名
        /// </summary>
        public string ProductName
        {
            get
            {
                // Finds the first product whose feature list contains the license's FeatureID;
                // yields null when no product matches.
                return AppSetting.Instance.ProductInfoList.Where(p => p.Features.Any(f => f.FeatureID == LicenseStateInfo.FeatureID)).Select(p => p.ProductName).FirstOrDefault();
            }
        }

        /// <summary>
        /// ライセンスが有効かどうか
        /// </summary>
        public bool IsLicenseValid
        {
            get
            {
                // Compares against local time; an expiry exactly equal to now still counts as
                // valid.
                if(LicenseStateInfo.OfflineExpiryTime < System.DateTime.Now)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 更新エラーメジャー
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // ライセンス期限切れメッセージ                
                if (LicenseStateInfo.IsCloudLease)
                {
                    // For cloud leases ExpiryTime is checked before OfflineExpiryTime, so a lease
                    // past both gets the first message. A cloud lease past neither falls through
                    // to the state checks below. Example: ExpiryTime tomorrow and
                    // OfflineExpiryTime yesterday gives OnlineExpiredError2.
                    if (LicenseStateInfo.ExpiryTime < System.DateTime.Now)
                    {
                        return Resources.LicenseStateInfoDialog_OnlineExpiredError1;
                    }
                    else if (LicenseStateInfo.OfflineExpiryTime < System.DateTime.Now)
                    {
                        return Resources.LicenseStateInfoDialog_OnlineExpiredError2;
                    }
                }
                else if (LicenseStateInfo.LicenseState == ELicenseState.Expired)
                {
                    return Resources.LicenseStateInfoDialog_OfflineExpiredError;
                }


                if (LicenseStateInfo.LicenseState == ELicenseState.Invalid)
                {
                    return "Error：License State Invalid";
                }
                else if (LicenseStateInfo.LicenseState == ELicenseState.Before)
                {
                    return "Error：License State Before";
                }

                // Empty when no rule matched; ShowErrorMessage still opens a box in that case.
                return string.Empty;
            }
        }

        /// <summary>
        /// 使用状態
        /// </summary>
        public string UsageString
        {
            get
            {
                // The resource format receives UsedQuantity as argument 0 and Quantity as argument
                // 1.
                return string.Format(Resources.UsedQuantity_TotalQuantity_Format, this.LicenseStateInfo.UsedQuantity, this.LicenseStateInfo.Quantity);
            }
        }

        #endregion

        //コンストラクタ
        public VmLicenseStateInfoDialog(LicenseStateInfo licenseStateInfo)
        {
            this.LicenseStateInfo = licenseStateInfo;
            
        }

        #region [了解]コマンド

        public ICommand CloseCommand
        {
            get
            {
                return Commands.ByAction(Close);
            }
        }

        /// <summary>
        /// [了解]コマンドイベント処理です。                 
        /// </summary>
        private void Close()
        {
            // The "WindowAction" key must match a window-close action bound in the dialog's view.
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowAction"));
        }
        #endregion

        #region [エラーコード表示]コマンド

        public ICommand ShowErrorMessageCommand
        {
            get
            {
                return Commands.ByAction(ShowErrorMessage);
            }
        }

        /// <summary>
        /// [エラーコード表示]コマンドイベント処理です。                 
        /// </summary>
        private void ShowErrorMessage()
        {
            string caption = Resources.MainWindowTitle;
            ShowInformationDialog(ErrorMessage, caption, MessageBoxImage.Error);
        }
        #endregion
    }
}
