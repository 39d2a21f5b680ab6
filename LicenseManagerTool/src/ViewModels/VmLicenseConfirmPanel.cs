/*
 * Checks the licenses the user chose before they are activated, then runs the setup for the chosen
 * deployment type. Initialize branches on DeploymentType: OnPremise parses the license file on a
 * worker thread and flags each license state, and Cloud queries EMS for the entitlement and
 * filters its products. Both paths fill ProductLicenseInfoList and update LicenseConfirmMessage,
 * which drives the panel text. Next rejects an empty list and may first open the activation
 * settings dialog. It then marks on-premise rows as started, or writes the SCP config file and
 * runs the SCP service module, before moving to the finish panel. Load and query failures show a
 * dialog and call Back, which closes the wizard in Update mode.
 */
using gs.util;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;
using LicenseManagerTool.Models.SentinelEMS;
using LicenseManagerTool.Properties;
using Livet.Messaging;
using NAZCA5.License.Models;
using NAZCA5.License.Models.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace LicenseManagerTool.ViewModels
{
    /// <summary>
    /// ライセンス審査パネルのビューモデルクラス
    /// </summary>
    internal class VmLicenseConfirmPanel : VmActivationContentPanel
    {
        /// <summary>
        /// LicenseConfirmMessage値
        /// 入力条件：LicenseStateInfoListプロパティ値が確定された時
        /// 説明：ライセンス審査パネルが表示する文言を指定する
        /// </summary>
        private LicenseConfirmMessage _licenseConfirmMessage;

        /// <summary>
        /// Nextボタン表示欄を取得する
        /// </summary>
        public override NextButtonTitle NextButtonTitle
        {
            // The Next button on this panel is always labeled Activate.
            get { return NextButtonTitle.Activate; }
        }

        /// <summary>
        /// LicenseConfirmMessageプロパティ値を取得設定する
        /// 説明：ライセンス審査パネルが表示する文言を指定する
        /// </summary>
        public LicenseConfirmMessage LicenseConfirmMessage
        {
            get { return _licenseConfirmMessage; }
            set
            {
                // Returning early on an equal value avoids raising PropertyChanged when nothing
                // changed.
                if (_licenseConfirmMessage == value) return;
                _licenseConfirmMessage = value;
                RaisePropertyChanged(() => LicenseConfirmMessage);
            }
        }

        /// <summary>
        /// 購入フォーム選択form指定可否を取得する
        /// </summary>
        public Visibility PurchaseformVisibility
        {
            // AppSettingで、Deploy formがCloud指定
            get { return (DeploymentType == DeploymentType.Cloud) ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// Entitlement ID校正時のSentinel Cloud Prep Guiサービス起動のWait状態を取得する
        /// 
        /// SCPサービス起動時は、ユーザの誤混入操作等対策のためGui操作を不可とする
        /// </summary>
        private bool _isSCPServiceWaiting = false;
        /// <summary>
        /// SetupCloudAsync sets this to true for the Activation branch and clears it on each return
        /// from that branch, including after an exception.
        /// </summary>
        public bool IsSCPServiceWaiting
        {
            get { return _isSCPServiceWaiting; }
            set
            {
                if (_isSCPServiceWaiting == value) return;
                _isSCPServiceWaiting = value;
                RaisePropertyChanged(() => IsSCPServiceWaiting);
            }
        }

        /// <summary>
        /// VmLicenseConfirmPanelクラスの新しいインスタンスを初期化する
        /// </summary>
        /// <param name="owner">オーナーとなるActivationPanelOwnerオブジェクト</param>
        public VmLicenseConfirmPanel(IActivationPanelOwner owner)
        : base(owner)
        {
        }

        /// <summary>
        /// パネルの初期化時に、SL-Keyファイルを読み込んで内容を審査する
        /// </summary>
        public override void Initialize()
        {
            // Only OnPremise and Cloud are handled; for any other type nothing is loaded and the
            // message stays unset.
            switch (DeploymentType)
            {
                case DeploymentType.OnPremise: LoadLicenseFile(); break;
                case DeploymentType.Cloud: InquireEntitlement(); break;
            }
        }

        /// <summary>
        /// SL-Keyファイルの内容を解釈して内容を審査する
        /// </summary>
        private async void LoadLicenseFile()
        {
            // This is async void, so callers do not await it; the panel shows the loading message
            // until the parse finishes.
            LicenseConfirmMessage = LicenseConfirmMessage.LoadingLicenseFile;
            var licenseStateInfoList = default(List<LicenseStateInfo>);
            try
            {
                // ToList forces the whole parse inside Task.Run, so parse errors come out of the
                // await and reach the catch below.
                licenseStateInfoList = await Task.Run(() =>
                {
                    return SentinelLicgenParserUtil.EnumerateLicenseStateInfoFromFile(LicenseFilePath).ToList();
                });
            }
            catch (Exception exception)
            {
                // The exception is typed as Exception here, so the general dialog overload is
                // used; Back then returns to file selection, or closes the wizard in Update mode.
                ShowErrorDialog(exception);
                Back();
                return;
            }
            // Flags must be set before building the list, because CreateProductLicenseInfoList
            // keeps only entries whose flag is None.
            AssignActivationFlag(licenseStateInfoList);
            ProductLicenseInfoList = CreateProductLicenseInfoList(licenseStateInfoList);
            LicenseConfirmMessage = LicenseConfirmMessage.ShowLicenseFileContents;
        }

        /// <summary>
        /// SL-Keyファイルから得られたライセンス状態を、審査する
        /// </summary>
        private void AssignActivationFlag(List<LicenseStateInfo> licenseStateInfoList)
        {
            // The manager's lock code is computed once and compared with every non-trial license
            // in the loop.
            var currentLockCode = SentinelLicenseUtil.GetLockCode(AppSetting.Instance.ManagerAddress);
            foreach (var licenseState in licenseStateInfoList)
            {
                // Trialライセンスの時はTrial-付きのFeatureIDとなっているので、Trial-を除いてProduct情報から製品情報を探す
                var featureID = licenseState.FeatureID.Replace("Trial-", "");
                // Replace removes every "Trial-" in the ID; for example "Trial-ABC" becomes "ABC".
                // If several products list the same feature ID, the first one wins.
                var feature = AppSetting.Instance.ProductInfoList
                    .SelectMany(p => p.Features)
                    .FirstOrDefault(f => f.FeatureID == featureID);
                // Product情報にライセンスステートのFeatureIDが見つからなかった場合
                if (feature == null)
                {
                    // このライセンスは対象外
                    licenseState.ActivationFlag = EActivationFlag.ProductNotFound;
                }
                else
                {
                    // ライセンスステートのFeatureIDをProduct情報のFeatureIDで修正
                    licenseState.FeatureID = feature.FeatureID;
                    // 他の情報も修正
                    licenseState.FeatureName = feature.FeatureName;
                    // The entry is changed in place. Flags are checked in this order: feature not
                    // found, not floating, lock code mismatch (trial licenses are exempt),
                    // otherwise None.
                    licenseState.LicensePattern = feature.LicensePattern;
                    // フローティングライセンスではない場合
                    if (licenseState.IsFloating == false)
                    {
                        // フローティングライセンスではない旨のメッセージ付きにして、このライセンスは対象外
                        licenseState.ActivationFlag = EActivationFlag.NotFloatingLicense;
                    }
                    // トライアルライセンスでなく、マネージャーのLockCodeと違う場合
                    else if (licenseState.IsTrial == false && licenseState.LockCode != currentLockCode)
                    {
                        // Lockcodeが異なるメッセージ付きにして、このライセンスは対象外
                        licenseState.ActivationFlag = EActivationFlag.LockCodeDoesNotMatch;
                    }
                    else
                    {
                        // 全てOKの場合、対象のライセンスとなる
                        licenseState.ActivationFlag = EActivationFlag.None;
                    }
                }
            }
        }

        /// <summary>
        /// 画面の表示用のリストを生成する
        /// </summary>
        private ObservableCollection<ProductLicenseInfo> CreateProductLicenseInfoList
        (List<LicenseStateInfo> licenseStateInfoList)
        {
            // Builds one row per eligible license, so a product with two valid licenses gives two
            // rows, each with a one-element list. Products keep their ProductInfoList order, and
            // rows within a product are sorted by FeatureVersion.
            var list = new ObservableCollection<ProductLicenseInfo>();
            foreach (var productInfo in AppSetting.Instance.ProductInfoList)
            {
                // "Trial-" is stripped again for matching. Entries whose feature was not found are
                // flagged ProductNotFound and are removed by the flag filter anyway.
                var licenseStateInfos = licenseStateInfoList
                    .Where(l => productInfo.Features.Any(f => f.FeatureID == l.FeatureID.Replace("Trial-", "")))
                    .Where(l => l.ActivationFlag == EActivationFlag.None)
                    .OrderBy(l => l.FeatureVersion)
                    .ToList();
                // A product with no eligible license adds no row, so the list can end up empty;
                // Next rejects that case.
                if (licenseStateInfos.Any())
                {
                    foreach (var licenseStateInfo in licenseStateInfos)
                    {
                        var rowLicenseStateInfoList = new List<LicenseStateInfo>();
                        rowLicenseStateInfoList.Add(licenseStateInfo);

                        list.Add(new ProductLicenseInfo(productInfo)
                        {
                            LicenseStateInfoList = rowLicenseStateInfoList,
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// ライセンスファイルの処理モードのセットアップを行う
        /// </summary>
        private void SetupOnPremise()
        {
            // On-premise setup only marks every row with ActivationResult Start; no file or
            // service work happens here.
            foreach (var productLicenseInfo in ProductLicenseInfoList)
            {
                productLicenseInfo.ActivationResult = EActivationResult.Start;
            }
        }

        /// <summary>
        /// Entitlement ID処理モードのActivation Entitlement処理を行う
        /// </summary>
        private async void InquireEntitlement()
        {
            // IsWaiting is set for the duration of the EMS request.
            IsWaiting = true;
            LicenseConfirmMessage = LicenseConfirmMessage.InquiringEntitlement;

            // EMS RESTにより、該当 Entitlement 情報照会
            telsalia.ems.data.Entitlement entitlement;
            try
            {
                // Sends the configured EMS address, the inherited EntitlementID and the proxy
                // setting to the EMS client call.
                entitlement = await telsalia.ems.Entitlements.GetEntitlementAsync(AppSetting.Instance.EMSAddress, EntitlementID, AppSetting.Instance.ProxySetting);
            }
            catch (telsalia.ems.SentinelEmsException exception)
            {
                // The EMS-specific exception picks the overload that shows the status code. It
                // must be caught before the general Exception catch.
                ShowErrorDialog(exception);
                Back();
                return;
            }
            catch (Exception exception)
            {
                ShowErrorDialog(exception);
                Back();
                return;
            }
            // The wrapper selects the EntitlementWrapper overload of CreateProductLicenseInfoList,
            // not the file-based one.
            var wrapper = new EntitlementWrapper(entitlement);
            ProductLicenseInfoList = CreateProductLicenseInfoList(wrapper);
            LicenseConfirmMessage = LicenseConfirmMessage.ShowEntitlementContents;
            IsWaiting = false;
        }

        /// <summary>
        /// EMS照会エラーの時と規定のメッセージボックスを表示する
        /// </summary>
        private void ShowErrorDialog(telsalia.ems.SentinelEmsException exception)
        {
            // The body shows the integer status code and the message. ErrorCode is shown only for
            // EmsRestApiClientError; every other status shows "-" in its place.
            var sbuilder = new StringBuilder(Resources.LicenseConfirmPanel_ErrorMsg1);
            sbuilder.Append("\n\n");
            if (exception.StatusCode != telsalia.ems.EmsStatusCode.EmsRestApiClientError)
            {
                sbuilder.AppendFormat("StatusCode : {0}\nErrorCode  : {1}\n{2}",
                (int)exception.StatusCode,
                    "-", // exception.ErrorCodeを表示しない
                    exception.Message);
            }
            else
            {
                sbuilder.AppendFormat("StatusCode : {0}\nErrorCode  : {1}\n{2}",
                (int)exception.StatusCode,
                    exception.ErrorCode,
                    exception.Message);    // メッセージはSCPと同じにしたいが、対象が絞り込めないので、そのまま表示する
            }
            var message = sbuilder.ToString();
            var title = Resources.ActivationDialogTitle;
            ShowInformationDialog(message, title, MessageBoxImage.Hand);
        }

        /// <summary>
        /// 予期せぬエラー発生時と規定のメッセージボックスを表示する
        /// </summary>
        private void ShowErrorDialog(Exception exception)
        {
            // Append(object) writes the exception's ToString text, which includes its type and
            // message and, when present, the stack trace.
            var sbuilder = new StringBuilder(Resources.LicenseConfirmPanel_ErrorMsg2);
            sbuilder.Append("\n\n").Append(exception);
            var message = sbuilder.ToString();
            var title = Resources.ActivationDialogTitle;
            ShowInformationDialog(message, title, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Entitlementから本パネルの表示対象となるコレクションを生成します
        /// </summary>
        /// <param name="entitlement">EntitlementのWapperオブジェクト</param>
        /// <returns>画面の表示用のリスト</returns>
        private ObservableCollection<ProductLicenseInfo> CreateProductLicenseInfoList(EntitlementWrapper entitlement)
        {
            // Copying into the collection runs the lazy iterator once, so later reads do not
            // filter the entitlement again.
            return new ObservableCollection<ProductLicenseInfo>(
              EnumerateProductLicenseInfoList(entitlement)
            );
        }

        /// <summary>
        /// 本パネルで表示すべき製品をApp.configファイルから絞り込んで挙げます。
        /// </summary>
        /// <param name="entitlement">EntitlemeentのWrapperオブジェクト</param>
        /// <returns>列挙子</returns>
        private IEnumerable<ProductLicenseInfo> EnumerateProductLicenseInfoList(EntitlementWrapper entitlement)
        {
            // Only enabled products are used. A feature is kept only if it is Cloud, Perpetual and
            // Included, has a positive quantity, and the current time is strictly between its
            // birth and expiry times.
            foreach (var product in entitlement.Products.Where(p => p.State == EProductState.Enable))
            {
                var features = product.Features
                    .Where(f => f.DeploymentType == DeploymentType.Cloud)
                    .Where(f => f.LicenseType == ELicenseType.Perpetual)
                    .Where(f => f.Quantity > 0)
                    .Where(f => f.BirthTime < DateTime.Now)
                    .Where(f => f.ExpiryTime > DateTime.Now)
                    .Where(f => f.FeatureState == EFeatureState.Included)
                    .ToList();
                if (features.Any())
                {
                    // The configured product is found from the first kept feature's FeatureName,
                    // compared with configured FeatureIDs. If it has no match, the whole product
                    // is skipped, even when later features would match.
                    var firstFeature = features.First();
                    var productInfo = AppSetting.Instance.ProductInfoList.FirstOrDefault
                        (p => p.Features.Any(f => f.FeatureID == firstFeature.FeatureName));
                    if (productInfo != null)
                    {
                        var productLicenseInfo = new ProductLicenseInfo(productInfo)
                        {
                            CustomerID = entitlement.CustomerID,
                            PackageID = product.PackageID,
                        };
                        // Each feature is looked up only in this product's configured features;
                        // those without a match are dropped one by one.
                        foreach (var feature in features)
                        {
                            var featureInfo = productInfo.Features.FirstOrDefault
                                (f => f.FeatureID == feature.FeatureName);
                            if (featureInfo != null)
                            {
                                var licenseInfo = new LicenseStateInfo(featureInfo)
                                {
                                    FeatureVersion = feature.FeatureVersion,
                                    Quantity = feature.Quantity,
                                    BirthTime = feature.BirthTime,
                                    ExpiryTime = feature.ExpiryTime,
                                    IsTrial = feature.IsTrial,
                                    TrialDays = feature.TrialDays,
                                    EntitlementID = entitlement.EID,
                                    LicenseID = feature.LicenseID,
                                    MaintenanceTerm = feature.MaintenanceTerm,
                                    Purchaseform = product.OfferType,
                                    // 本ツールでは、LicenseStateを無視してLicenseTypeでフィルターする
                                };
                                productLicenseInfo.LicenseStateInfoList.Add(licenseInfo);
                            }
                        }
                        // The first feature already matched this product, so each yielded row
                        // holds at least one license state.
                        yield return productLicenseInfo;
                    }
                }
            }
        }

        /// <summary>
        /// クラウド処理モードのセットアップを行う
        /// </summary>
        private async Task<bool> SetupCloudAsync()
        {
            // 初回起動SCPサービスで使用するconfigファイルの作成と書き込み
            var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppSetting.Instance.SCPFileName);

            // SCPコンフィグファイル作成（スキーマ対応）
            var customer = new Customer()
            {
                ID = ProductLicenseInfoList
               .Select(p => p.CustomerID)
               .FirstOrDefault(id => !string.IsNullOrEmpty(id)),
            };
            // One product key is added for each row, using that row's PackageID.
            customer.ProductKeys.AddRange(ProductLicenseInfoList.Select(p => new ProductKey() { PKID = p.PackageID }));

            var scpConfig = new SCPConfiguration()
            {
                YPSaddress = (XmlString)("https://" + AppSetting.Instance.YPSAddress + "/YPServer/"),
                FingerprintFriendlyName = AppSetting.Instance.ActivationSetting.FingerprintFriendlyNameXml,
                ProxySettings = AppSetting.Instance.ProxySetting,
                LoggingSettings = AppSetting.Instance.ActivationSetting.LoggingSetting,
            };
            scpConfig.CustomerList.Add(customer);

            try
            {
                // A save failure shows the exception message and returns false, and Next then
                // clears IsWaiting.
                scpConfig.Save(configPath);
            }
            catch (Exception exception)
            {
                // スキーママッチしなかった場合のエラー停止
                ShowInformationDialog(exception.Message, Resources.ActivationDialogTitle, MessageBoxImage.Hand);
                return false;
            }

            // Install処理に分岐
            if (ActivationMode == ActivationMode.Activation)
            {
                // Install Sentinel Cloud Prep Guiサービス起動
                IsSCPServiceWaiting = true;
                try
                {
                    var result = await Task.Run(() =>
                    {
                        // The install runs on a worker thread. A non-zero result deletes the
                        // config file, removes the service, shows the code and fails.
                        return AppSetting.Instance.RunSCPServiceModule("-installstart", null);
                    });
                    if (result != 0)
                    {
                        // configファイル作成機能 Install失敗時はconfigファイルを削除
                        File.Delete(configPath);
                        AppSetting.Instance.RunSCPServiceModule("-remove", null);
                        IsSCPServiceWaiting = false;
                        var message = string.Format(Resources.RunSCPServiceModuleResultError_Installstart, result);
                        ShowInformationDialog(message, Resources.ActivationDialogTitle, MessageBoxImage.Hand);
                        return false;
                    }
                    // Waits 2.5 seconds after the install before the first key request.
                    await Task.Delay(2500); // プロセス立ち上げからタイミングをずらす

                    // Cloud Prepにソフトウェアキー書込みを依頼
                    // 200018 の時のみリトライする
                    const int NumberOfRetry = 3;
                    // At most three -fr calls are made, each followed by 500 ms. A retry happens
                    // only on 200018, and a non-zero final result fails the setup like -installstart.
                    for (var count = 0; count < NumberOfRetry; count++)
                    {
                        // Unlike the install step, these calls are not wrapped in Task.Run, so
                        // each one runs on the calling thread. Example: results 200018, 200018 and
                        // 0 succeed on the third call; three 200018 results fail with code 200018.
                        result = AppSetting.Instance.RunSCPServiceModule("-fr", null);
                        await Task.Delay(500);
                        if (result != 200018)
                        {
                            break;
                        }
                    }
                    // A failed key request gets the same cleanup as a failed install: the config
                    // file is deleted and the service removed.
                    if (result != 0)
                    {
                        File.Delete(configPath);
                        AppSetting.Instance.RunSCPServiceModule("-remove", null);
                        IsSCPServiceWaiting = false;
                        var message = string.Format(Resources.RunSCPServiceModuleResultError_fr, result);
                        ShowInformationDialog(message, Resources.ActivationDialogTitle, MessageBoxImage.Hand);
                        return false;
                    }

                    IsSCPServiceWaiting = false;
                }
                catch (Exception exception)
                {
                    // Any exception in the install or key steps clears the wait flag, shows the
                    // message and fails the setup.
                    IsSCPServiceWaiting = false;
                    ShowInformationDialog(exception.Message, Resources.ActivationDialogTitle, MessageBoxImage.Hand);
                    return false;
                }
            }
            else
            if (ActivationMode == ActivationMode.Update)
            {
                // Cloud Prepでのソフトウェアキー書込み要求
                int result;
                try
                {
                    // Update makes a single key request on a worker thread, with no retry. On
                    // failure it does not delete the config file or remove the service.
                    result = await Task.Run(() =>
                    {
                        return AppSetting.Instance.RunSCPServiceModule("-fr", null);
                    });
                }
                catch (Exception exception)
                {
                    ShowInformationDialog(exception.Message, Resources.ActivationDialogTitle, MessageBoxImage.Hand);
                    return false;
                }
                if (result != 0)
                {
                    var message = string.Format(Resources.RunSCPServiceModuleResultError_fr, result);
                    ShowInformationDialog(message, Resources.ActivationDialogTitle, MessageBoxImage.Hand);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 戻るボタンのコマンドを取得する
        /// </summary>
        public override ICommand BackCommand
        {
            // Back is disabled in Update mode. The Back method is still reached from the load and
            // query error paths, and there it closes the wizard.
            get { return Commands.ByAction(Back, () => ActivationMode != ActivationMode.Update); }
        }

        /// <summary>
        /// 戻るボタンが押された時の挙動を定義する
        /// </summary>
        private void Back()
        {
            // Update処理は終了させる。それ以外は戻る
            if (ActivationMode == ActivationMode.Update)
            {
                ForceClose();
            }
            else
            {
                // Goes back to the panel that supplied the data: the license file selection or the
                // entitlement ID input.
                switch (DeploymentType)
                {
                    case DeploymentType.OnPremise: SetPrevContent(ActivationContentID.LicenseFileSelectPanel); break;
                    case DeploymentType.Cloud: SetPrevContent(ActivationContentID.EntitlementIDInputPanel); break;
                }
            }
        }

        /// <summary>
        /// 次へボタンのコマンドを取得する
        /// </summary>
        public override ICommand NextCommand
        {
            // No can-execute predicate is given; Next checks its own preconditions.
            get { return Commands.ByAction(Next); }
        }

        /// <summary>
        /// 次へボタンが押された時の挙動を定義する
        /// </summary>
        private async void Next()
        {
            // ライセンスがない場合
            if (ProductLicenseInfoList.Count == 0)
            {
                // An empty list means no license passed the checks, so activation is refused.
                var message = Resources.LicenseConfirmPanel_ErrorMsg3;
                var title = Resources.ActivationDialogTitle;
                ShowInformationDialog(message, title, MessageBoxImage.Hand);
                return;
            }

            // ProductLicenseInfoListプロパティ値が空でなく(上記処理で確認済−処理念のため)、
            // ActivationSettingのエラー確認でエラーがある時、ActivationSetting編集dialogを表示する
            if (DeploymentType == DeploymentType.Cloud &&
                AppSetting.Instance.ActivationSetting.ErrorCheckFingerprintFriendlyName() > 0)
            {
                // The settings dialog is opened through the Livet messenger under the
                // "ActivationSetting" key. Only a DialogResult of false stops here; any other
                // result continues.
                VmActivationSettingDialog vm = new VmActivationSettingDialog();
                Messenger.Raise(new TransitionMessage(vm, "ActivationSetting"));
                if (vm.DialogResult == false) { return; }
            }

            // IsWaiting covers the setup and is cleared on both the failure and success paths.
            IsWaiting = true;

            // 処理モードごとのセットアップ
            switch (DeploymentType)
            {
                case DeploymentType.OnPremise:
                    SetupOnPremise();
                    break;

                case DeploymentType.Cloud:
                    var result = await SetupCloudAsync();
                    if (!result)
                    {
                        IsWaiting = false;
                        return;
                    }
                    // The entitlement ID is saved only after cloud setup succeeds.
                    AppSetting.Instance.SaveEntitlementID(EntitlementID);
                    break;
            }

            IsWaiting = false;
            // Both deployment types reach the finish panel only after their setup returns without
            // failure.
            SetNextContent(ActivationContentID.ActivationFinishPanel);
        }
    }
}
