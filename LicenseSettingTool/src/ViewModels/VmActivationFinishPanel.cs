/*
 * Shows the last page of the activation wizard and, for cloud deployments, runs activation as soon
 * as the page is initialized. Each product still marked not activated is checked by launching its
 * installed license checker on a background task with the product's feature IDs. The process exit
 * code becomes the product's activation result, which is copied to every entry of the same
 * product. A failure deletes the product's authentication and SCP files and, in update mode,
 * restores the backed-up activation files. In update mode a success removes the backup folder
 * instead. IsWaiting stays true for the whole run.
 */
using LicenseSettingTool.Models;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace LicenseSettingTool.ViewModels
{
    /// <summary>
    /// Cancel and Back are both disabled here, so once this page appears the dialog can only be
    /// left through Next, which closes it.
    /// </summary>
    internal class VmActivationFinishPanel : VmActivationContentPanel
    {
        /// <summary>
        /// キャンセルボタンが有効かどうかを示す値を取得します。 True（既定値）=キャンセル有効、False=キャンセル無効
        /// </summary>
        public override bool IsCancelEnabled => false;

        /// <summary>
        /// 「次へ」ボタンのタイトルを取得します。
        /// </summary>
        public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Close;

        public Visibility PurchaseformVisibility
        {
            get
            {
                // Visible only for cloud deployments; Hidden, unlike Collapsed, keeps the
                // element's layout space on other deployment types.
                if (DeploymentType == EDeploymentType.Cloud)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        #region コンストラクタ

        public VmActivationFinishPanel(IActivationPanelOwner owner) : base(owner)
        {
        }

        #endregion

        public override void Initialize()
        {
            // On-premise deployments do nothing here. ActivateCloud is async void, so Initialize
            // returns before activation finishes, and progress shows only through IsWaiting and
            // the products' results.
            if (DeploymentType == EDeploymentType.Cloud)
            {
                ActivateCloud();
            }
        }

        #region 認証処理

        /// <summary>
        /// Cloud認証
        /// </summary>
        private async void ActivateCloud()
        {
            IsWaiting = true;

            // The Where filter is evaluated lazily during the loop. An entry whose result was
            // already copied from an earlier entry of the same product no longer matches
            // NotActivated and is not checked again. For example, entries P/F1 and P/F2 lead to a
            // single checker run, unless that run itself reports NotActivated.
            foreach (var productLicenseInfo in ProductLicenseInfoList.Where(p => p.ActivationResult == EActivationResult.NotActivated))
            {
                // The checker process is started and awaited on a thread pool thread, so the
                // calling thread is not blocked while it runs.
                await Task.Run(() => CallCheckLicenseInActivationMode(productLicenseInfo));
                //同プロダクトの他のライセンス情報にも、eid認証の結果を反映する
                foreach (var target in ProductLicenseInfoList.Where(p => p.ProductID == productLicenseInfo.ProductID))
                {
                    target.ActivationResult = productLicenseInfo.ActivationResult;
                }
                if (productLicenseInfo.ActivationResult != EActivationResult.Success)
                {
                    //認証失敗したら認証ファイルを消しとく
                    string authFilePath = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation, AppSetting.AuthenticationConfigName);
                    // Deletion errors are ignored, so a missing or locked file does not stop the
                    // remaining products from being processed.
                    try
                    {
                        File.Delete(authFilePath);
                    }
                    catch { }
                    //SCPを削除する
                    string scpPath = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation, AppSetting.Instance.SCPFileName);
                    try
                    {
                        File.Delete(scpPath);
                    }
                    catch { }

                    //アップデート認証モードの認証失敗したら、認証ファイルをリストアしておく
                    if (ActivationMode == EActivationMode.Update)
                    {
                        // Moves backed-up files back into the install folder after the files of
                        // the failed attempt have been deleted.
                        RestoreActivationFile(productLicenseInfo);
                    }
                }
                else
                {
                    //アップデートの認証が成功したら、バックアップディレクトリを削除
                    if (ActivationMode == EActivationMode.Update)
                    {
                        DeleteBackupDirectory(productLicenseInfo);
                    }
                }
            }
            IsWaiting = false;
        }

        /// <summary>
        /// 認証処理を実行
        /// </summary>
        /// <param name="productLicenseInfo"></param>
        private void CallCheckLicenseInActivationMode(ProductLicenseInfo productLicenseInfo)
        {
            //指定フォルダ配下に認証ファイルが存在するかを確認
            string installFolder = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation);
            string authFilePath = Path.Combine(installFolder, AppSetting.CheckLicenseApplicationName);
            // A missing checker executable is reported as a fatal error without launching
            // anything.
            if (!File.Exists(authFilePath))
            {
                productLicenseInfo.ActivationResult = EActivationResult.InvalidByFatalError;
                return;
            }

            //coomand line arg
            var check = string.Concat("-a", string.Concat(productLicenseInfo.LicenseStateInfoList.Select(l => $" {l.FeatureID}")));
            // Arguments are "-a" followed by each feature ID with a leading space. Feature IDs F1
            // and F2 give "-a F1 F2", and an empty state list gives just "-a".
            try
            {
                var processStartInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = authFilePath,
                    Arguments = check,
                };
                var applicationOS = Environment.OSVersion;
                // On Windows NT 6.0 or later the checker runs through the shell with the RunAs
                // verb, which requests elevation, in a hidden window. Older systems start it
                // directly without a window, since CreateNoWindow only takes effect when
                // UseShellExecute is false.
                if (applicationOS.Platform == PlatformID.Win32NT && applicationOS.Version.Major >= 6)
                {
                    processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    processStartInfo.WorkingDirectory = installFolder;
                    processStartInfo.UseShellExecute = true;
                    processStartInfo.Verb = "RunAs";
                }
                else
                {
                    processStartInfo.WorkingDirectory = installFolder;
                    processStartInfo.CreateNoWindow = true;
                    processStartInfo.UseShellExecute = false;
                }
                using (var process = System.Diagnostics.Process.Start(processStartInfo))
                {
                    process.WaitForExit();
                    // The exit code is taken as an EActivationResult value as is; an exit code
                    // equal to Success maps to Success either way.
                    if (process.ExitCode == (int)EActivationResult.Success)
                    {
                        productLicenseInfo.ActivationResult = EActivationResult.Success;
                    }
                    else
                    {
                        productLicenseInfo.ActivationResult = (EActivationResult)process.ExitCode;
                    }
                }
            }
            catch
            {
                // Any failure to start or wait for the process, including a declined elevation
                // prompt, is reported as an unknown error.
                productLicenseInfo.ActivationResult = EActivationResult.InvalidByUnknownError;
            }
        }

        /// <summary>
        /// アップデート処理をキャンセルするときと、
        /// アップデート処理に失敗した時のリストア処理
        /// </summary>
        /// <param name="productLicenseInfo"></param>
        /// <returns></returns>
        private bool RestoreActivationFile(ProductLicenseInfo productLicenseInfo)
        {
            try
            {
                //バックアップフォルダが存在していることを確認
                string backupFolderPath = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation, AppSetting.BackupDirectoryName);
                string activationFolder = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation);
                foreach (var targetFile in Directory.EnumerateFiles(backupFolderPath))
                {
                    // Maps each backup file to the same name in the install folder by replacing
                    // the backup folder part of its path.
                    var restoreFilePath = targetFile.Replace(backupFolderPath, activationFolder);

                    //もしアクティベーションファイルが削除されていたら、そのアクティベーションファイルは戻さない            
                    //アップデート認証中に消えてしまったファイル＝ユーザが気づいて消したファイル
                    if (File.Exists(restoreFilePath))
                    {
                        // A file already present in the install folder is kept and its backup copy
                        // stays behind, which in turn keeps the backup folder from being deleted
                        // below.
                        continue;
                    }

                    File.Move(targetFile, restoreFilePath);
                }

                //バックアップフォルダが空なら削除
                if (Directory.GetFiles(backupFolderPath).Count() == 0)
                {
                    // Directory.Delete without recursion succeeds only on an empty folder, hence
                    // the file count check first.
                    Directory.Delete(backupFolderPath);
                }
            }
            catch
            {
                // Any IO error ends the restore at that file and yields false; files moved before
                // it stay moved.
                return false;
            }
            return true;
        }

        /// <summary>
        /// バックアップディレクトリを削除する
        /// </summary>
        /// <param name="productLicenseInfo"></param>
        /// <returns></returns>
        private bool DeleteBackupDirectory(ProductLicenseInfo productLicenseInfo)
        {
            try
            {
                //バックアップ用フォルダを削除
                string backupFolderPath = Path.Combine(productLicenseInfo.InstallDirectory, productLicenseInfo.InstallLocation, AppSetting.BackupDirectoryName);
                //dirごと消すと、組み込み版の非表示になったプロダクトを消そうとして死ぬので中身だけ消す。
                foreach (var targetFile in Directory.EnumerateFiles(backupFolderPath))
                {
                    // The folder is emptied file by file before Directory.Delete. If it still
                    // holds subfolders, the delete throws, the exception is swallowed, and the
                    // method still returns true.
                    File.Delete(targetFile);
                }
                Directory.Delete(backupFolderPath);
            }
            catch { }
            return true;
        }

        #endregion

        #region コマンド

        /// <summary>
        /// 「戻る」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand BackCommand => Commands.ByAction(Back, () => false);

        /// <summary>
        /// 戻る処理。
        /// </summary>
        private void Back()
        {
        }

        /// <summary>
        /// 「次へ」ボタンコマンドを取得します。
        /// </summary>
        public override ICommand NextCommand => Commands.ByAction(Next);

        /// <summary>
        /// 「次へ」処理。
        /// </summary>
        private void Next()
        {
            Close();
        }


        /// <summary>
        /// 詳細表示ボタンコマンドを取得します。
        /// </summary>
        public ICommand ShowDetailsCommand => Commands.ByAction<object>(ShowDetails);

        /// <summary>
        /// 詳細表示
        /// </summary>
        /// <param name="param"></param>
        private void ShowDetails(object param)
        {
            // The command parameter is taken as a ProductLicenseInfo, and its error message is
            // shown in an information dialog with the Hand icon.
            string errorMessage = (param as ProductLicenseInfo).GetErrorMessage();

            //認証結果を表示するMessageBox
            string title = Properties.Resources.ActivationDialogTitle;
            ShowInformationDialog(errorMessage, title, MessageBoxImage.Hand);
        }
        #endregion
    }
}
