/*
 * Runs the license confirmation step of the activation wizard. Initialize either parses the chosen
 * license file (on-premise) or fetches an entitlement from the EMS service (cloud). Either path
 * fills ProductLicenseInfoList with the products from AppSetting's product list that have usable
 * features. Next then writes files into each product's install location: an authentication config
 * plus a license file for on-premise, or a config plus an SCP file for cloud. Each product's
 * outcome goes into its ActivationResult instead of stopping the loop. Cloud update mode first
 * backs up and deletes the existing activation files, and Back returns to the previous panel or
 * closes the wizard in update mode.
 */
namespace LicenseSettingTool.ViewModels {
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.IO;
  using System.Linq;
  using System.Security;
  using System.Text;
  using System.Threading.Tasks;
  using System.Windows;
  using System.Windows.Input;

  using NAZCA5.License.Models;
  using NAZCA5.License.Models.Enums;

  using LicenseSettingTool.Models;
  using LicenseSettingTool.Models.SentinelEMS;
  using LicenseSettingTool.Properties;

  using sem = telsalia.ems;
  using telsalia.ems;

  /// <summary>
  /// ライセンス確認パネルの ViewModel。
  /// </summary>
  internal class VmLicenseConfirmPanel : VmActivationContentPanel {

    /// <summary>
    /// Backing field for LicenseConfirmMessage, which selects the status text the panel shows while
    /// loading and after loading.
    /// </summary>
    private ELicenseConfirmMessage _licenseConfirmMessage;

    /// <summary>
    /// 次へボタンに表示するタイトルを取得します。
    /// </summary>
    public override ENextButtonTitle NextButtonTitle => ENextButtonTitle.Activate;

    /// <summary>
    /// ライセンス確認メッセージを取得します。
    /// </summary>
    public ELicenseConfirmMessage LicenseConfirmMessage {
      get { return this._licenseConfirmMessage; }
      set {
        // Returning on an equal value keeps the view from being notified when the state has not
        // changed.
        if (this._licenseConfirmMessage == value) return;
        this._licenseConfirmMessage = value;
        this.RaisePropertyChanged(() => this.LicenseConfirmMessage);
      }
    }
    /// <summary>
    /// 購入形態の表示状態を取得します。
    /// </summary>
    public Visibility PurchaseformVisibility => EDeploymentType.Cloud== this.DeploymentType ? Visibility.Visible : Visibility.Hidden;

    /// <summary>
    /// VmLicenseConfirmPanel クラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="owner">アクティベーションパネルのオーナー</param>
    public VmLicenseConfirmPanel(IActivationPanelOwner owner) : base(owner) { }

    /// <summary>
    /// ViewModel を初期化します。
    /// </summary>
    public override void Initialize() {
      // Only the two known deployment types start a load. Any other value leaves the list and the
      // message untouched.
      switch (this.DeploymentType) {
      case EDeploymentType.OnPremise:
        this.LoadLicenseFile();
        break;
      case EDeploymentType.Cloud:
        this.InquireEntitlement();
        break;
      }
    }

    /// <summary>
    /// ライセンスファイルの内容を読み込みます。
    /// </summary>
    private async void LoadLicenseFile() {
      // The message is set before the await, so the loading text shows while the parse runs on a
      // worker thread.
      this.LicenseConfirmMessage = ELicenseConfirmMessage.LoadingLicenseFile;
      List<LicenseStateInfo> licenseStateInfoList;
      try {
        // ToList runs inside Task.Run, so the whole file is parsed off the UI thread instead of
        // being enumerated lazily later on the UI thread.
        licenseStateInfoList = await Task<List<LicenseStateInfo>>.Run(
          () => SentinelLicgenParserUtil.EnumerateLicenseStateInfoFromFile(this.LicenseFilePath).ToList()
          );
      } catch (Exception ex) {
        this.ShowErrorDialog(ex);
        this.Back();
        return;
      }
      // Flags must be assigned before the list is built, because CreateProductLicenseInfoList
      // keeps only entries flagged Active.
      this.AssignActivationFlag(licenseStateInfoList);
      this.ProductLicenseInfoList = this.CreateProductLicenseInfoList(licenseStateInfoList);
      this.LicenseConfirmMessage = ELicenseConfirmMessage.ShowLicenseFileContents;
    }

    /// <summary>
    /// Gives each parsed entry an EActivationFlag by matching its feature ID, with any "Trial-"
    /// prefix removed, against every feature of every configured product. On a match it also
    /// overwrites the entry's ID, name and license pattern with the configured values.
    /// </summary>
    private void AssignActivationFlag(List<LicenseStateInfo> licenseStateInfoList) {
      // The machine's lock code is read once and compared against every non-trial entry.
      var currentLockCode = SentinelLicenseUtil.GetLockCode();
      foreach (var licenseStateInfo in licenseStateInfoList) {
        // Example: a parsed ID "Trial-F1" is looked up as "F1". If "F1" is found, the entry's
        // FeatureID becomes "F1" at the assignment below.
        var featureID = licenseStateInfo.FeatureID.Replace("Trial-", "");
        var feature = AppSetting.Instance.ProductInfoList.SelectMany(p => p.Features).FirstOrDefault(f => f.FeatureID == featureID);
        if (feature == null) {
          licenseStateInfo.ActivationFlag = EActivationFlag.NotExist;
        } else {
          licenseStateInfo.FeatureID = feature.FeatureID;
          licenseStateInfo.FeatureName = feature.FeatureName;
          licenseStateInfo.LicensePattern = feature.LicensePattern;
          // Checks run in a fixed order: a trial/non-trial mismatch wins over floating, and
          // floating wins over a lock-code mismatch. A trial entry in a trial activation is never
          // lock-code checked. So a non-floating trial entry is Active on any machine.
          if (licenseStateInfo.IsTrial != this.IsTrialActivation) {
            licenseStateInfo.ActivationFlag = EActivationFlag.TypeMismatch;
          } else if (licenseStateInfo.IsFloating) {
            licenseStateInfo.ActivationFlag = EActivationFlag.FloatingLicense;
          } else if (!this.IsTrialActivation && licenseStateInfo.LockCode != currentLockCode) {
            licenseStateInfo.ActivationFlag = EActivationFlag.LockCodeMismatch;
          } else {
            licenseStateInfo.ActivationFlag = EActivationFlag.Active;
          }
        }
      }
    }

    /// <summary>
    /// Groups the Active entries by configured product, in the order of AppSetting's product list.
    /// A product with no Active entry is left out, so the result can be empty, and Next rejects an
    /// empty list.
    /// </summary>
    private ObservableCollection<ProductLicenseInfo> CreateProductLicenseInfoList(List<LicenseStateInfo> licenseStateInfoList) {
      var productLicenseInfoList = new ObservableCollection<ProductLicenseInfo>();
      foreach (var productInfo in AppSetting.Instance.ProductInfoList) {
        // The Replace here is only a guard, since AssignActivationFlag has already stripped the
        // prefix from matched entries. An entry whose feature belongs to two products is added
        // under both.
        var licenseStateInfoSubList = licenseStateInfoList
                                     .Where(l => productInfo.Features.Any(f => f.FeatureID == l.FeatureID.Replace("Trial-", "")))
                                     .Where(l => l.ActivationFlag == EActivationFlag.Active)
                                     .ToList();
        if (licenseStateInfoSubList.Any()) {
          productLicenseInfoList.Add(new ProductLicenseInfo(productInfo) { LicenseStateInfoList = licenseStateInfoSubList });
        }
      }
      return productLicenseInfoList;
    }

    /// <summary>
    /// オンプレミスライセンスのセットアップを実行します。
    /// </summary>
    private void SetupOnPremise() {
      // Works product by product, so a failure for one product does not stop the others from being
      // set up.
      foreach (var productInfo in AppSetting.Instance.ProductInfoList) {
        // This is a lazy query. Each Any, ElementAt and foreach below evaluates it again over
        // ProductLicenseInfoList.
        var productLicenseInfoList = this.ProductLicenseInfoList.Where(productLicenseInfo => (productLicenseInfo.ProductID == productInfo.ProductID));
        if (!productLicenseInfoList.Any()) continue;

        // The && chain runs the steps in order and stops at the first failure. The failing step
        // has already set ActivationResult, and Succeeded is set only when all three steps pass.
        if (this.SaveAuthenticationConfig(productLicenseInfoList) &&
            this.DeleteSCPFile(productLicenseInfoList) &&
            this.SaveLicenseFile(productLicenseInfoList)) {
          foreach (var productLicenseInfo in productLicenseInfoList) {
            productLicenseInfo.ActivationResult = EActivationResult.Succeeded;
          }
        }
      }
    }

    /// <summary>
    /// Removes the product's SCP file before the on-premise license is written. The target
    /// directory is taken from the first entry of the group. A trial activation skips the deletion
    /// and reports success.
    /// </summary>
    private bool DeleteSCPFile(IEnumerable<ProductLicenseInfo> productLicenseInfoList) {
      if (this.IsTrialActivation) {
        return true;
      }
      var scpFilePath = Path.Combine(productLicenseInfoList.ElementAt(0).InstallDirectory, productLicenseInfoList.ElementAt(0).InstallLocation, AppSetting.Instance.SCPFileName);
      try {
        if (File.Exists(scpFilePath)) {
          File.Delete(scpFilePath);
        }
        return true;

      } catch (SecurityException) {
        // Every catch block marks the whole product group with one error kind and falls through to
        // return false.
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.SecurityError; }
      } catch (IOException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.IOError; }
      } catch (UnauthorizedAccessException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnauthorizedAccessError; }
      } catch (Exception) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnknownError; }
      }
      return false;
    }

    private bool SaveLicenseFile(IEnumerable<ProductLicenseInfo> productLicenseInfoList) {
      // Path.GetFullPath normalises the combined path before it is opened. A failure there is also
      // caught below only if thrown inside the try, which this line is not.
      var licenseFilePath = Path.GetFullPath(Path.Combine(productLicenseInfoList.ElementAt(0).InstallDirectory, productLicenseInfoList.ElementAt(0).InstallLocation, AppSetting.LicenseFileName));
      try {
        // The second StreamWriter argument is append. A trial activation appends to any existing
        // license file, while a regular one overwrites it. Each license string of every entry in
        // the group is written on its own line.
        using (var writer = new StreamWriter(licenseFilePath, this.IsTrialActivation)) {
          foreach (var productInfo in productLicenseInfoList) {
            foreach (var licenseStateInfo in productInfo.LicenseStateInfoList) {
              writer.WriteLine(licenseStateInfo.LicenseString);
            }
          }
        }
        return true;

      } catch (SecurityException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.SecurityError; }
      } catch (IOException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.IOError; }
      } catch (UnauthorizedAccessException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnauthorizedAccessError; }
      } catch (Exception) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnknownError; }
      }
      return false;
    }

    /// <summary>
    /// クラウド製品ライセンスファイルの内容を取得します。
    /// </summary>
    private async void InquireEntitlement() {
      // IsWaiting is set before the network call, so the view shows a busy state while the
      // entitlement is fetched.
      this.IsWaiting = true;
      this.LicenseConfirmMessage = ELicenseConfirmMessage.InquiringEntitlement;
      sem.data.Entitlement entitlement;
      try {
        // The address, entitlement ID and proxy come from settings and earlier wizard input.
        entitlement = await Entitlements.GetEntitlementAsync(
          AppSetting.Instance.EMSAddress,
          this.EntitlementID,
          AppSetting.Instance.ProxySetting
          );
      } catch (SentinelEmsException ex) {
        this.ShowErrorDialog(ex);
        this.Back();
        return;
      } catch (Exception ex) {
        this.ShowErrorDialog(ex);
        this.Back();
        return;
      }

      // The raw entitlement is wrapped so that the enumeration below can filter on typed product
      // and feature state.
      var entitlementWrapper = new EntitlementWrapper(entitlement);
      this.ProductLicenseInfoList = this.CreateProductLicenseInfoList(entitlementWrapper);
      this.LicenseConfirmMessage = ELicenseConfirmMessage.ShowEntitlementContents;
      this.IsWaiting = false;
    }

    /// <summary>
    /// エラーダイアログを表示します。
    /// </summary>
    /// <param name="exception">EMS API の例外オブジェクト</param>
    private void ShowErrorDialog(sem.SentinelEmsException exception) {
      // The layout is fixed: the resource text, a blank line, then status, error code and message
      // lines. When the status code is nonzero the error code column shows "-". When the status
      // code is 0 it shows exception.ErrorCode.
      var message = new StringBuilder(Resources.LicenseConfirmPanel_ErrorMsg1);
      message.Append("\n\n");
      if(0 != (int)exception.StatusCode) {
        message.AppendFormat("StatusCode : {0}\nErrorCode  : {1}\n{2}",
          (int)exception.StatusCode,
          "-",
          exception.Message);
      }
      else {
        message.AppendFormat("StatusCode : {0}\nErrorCode  : {1}\n{2}",
          (int)exception.StatusCode,
          exception.ErrorCode,
          exception.Message);
      }
      var stringMessage = message.ToString();
      var caption = Resources.ActivationDialogTitle;
      this.ShowInformationDialog(stringMessage, caption, MessageBoxImage.Error);
    }

    /// <summary>
    /// エラーダイアログを表示します。
    /// </summary>
    /// <param name="exception">例外オブジェクト</param>
    private void ShowErrorDialog(Exception exception) {
      var message = new StringBuilder(Resources.LicenseConfirmPanel_ErrorMsg2);
      // Appending the exception object inserts its ToString(), so the dialog shows the type,
      // message and stack trace.
      message.Append("\n\n").Append(exception);
      var stringMessage = message.ToString();
      var caption = Resources.ActivationDialogTitle;
      this.ShowInformationDialog(stringMessage, caption, MessageBoxImage.Error);
    }

    /// <summary>
    /// 指定エンタイトルメントから ProductLicenseInfo のリストを作成します。
    /// </summary>
    /// <param name="entitlement">対象エンタイトルメント</param>
    /// <returns>ProductLicenseInfoオブジェクトのリスト</returns>
    private ObservableCollection<ProductLicenseInfo> CreateProductLicenseInfoList(EntitlementWrapper entitlement) {
      // The ObservableCollection constructor enumerates the iterator to the end, so all filtering
      // runs here, once, on the UI thread.
      return new ObservableCollection<ProductLicenseInfo>(this.EnumerateProductLicenseInfoList(entitlement));
    }

    /// <summary>
    /// 指定エンタイトルメントから ProductLicenseInfo のシーケンスを列挙します。
    /// </summary>
    /// <param name="entitlement">対象エンタイトルメント</param>
    /// <returns>ProductLicenseInfoオブジェクトのシーケンス</returns>
    private IEnumerable<ProductLicenseInfo> EnumerateProductLicenseInfoList(EntitlementWrapper entitlement) {
      // Only enabled products are used. Each product that passes yields at most one
      // ProductLicenseInfo.
      foreach (var product in entitlement.Products.Where((p) => (p.State == EProductState.Enable))) {
        // A feature is kept only if it is cloud, server-based, has quantity above 0, is currently
        // between BirthTime and ExpiryTime, matches the trial mode, and is Included. DateTime.Now
        // is read again for each feature.
        var features = product.Features
                        .Where((f) => f.DeploymentType == EDeploymentType.Cloud)
                        .Where((f) => (f.LicenseType == ELicenseType.ServerBased))
                        .Where((f) => (f.Quantity > 0))
                        .Where((f) => (f.BirthTime < DateTime.Now))
                        .Where((f) => (f.ExpiryTime > DateTime.Now))
                        .Where((f) => (f.IsTrial == this.IsTrialActivation))
                        .Where((f) => (f.FeatureState == EFeatureState.Included))
                        .ToList();
        if (features.Any()) {
          var feature1st = features.First();
          // The configured product is picked by the first remaining feature only. Its FeatureName
          // is compared with the configured FeatureID. If no product matches, the whole
          // entitlement product is dropped.
          var productInfo = AppSetting.Instance.ProductInfoList.FirstOrDefault((p) => {
            return p.Features.Any((f) => f.FeatureID == feature1st.FeatureName);
          });

          if (productInfo != null) {
            var productLicenseInfo = new ProductLicenseInfo(productInfo) {
              CustomerID = entitlement.CustomerID,
              PackageID = product.PackageID,
            };
            foreach (var feature in features) {
              // Features not defined under the chosen product are skipped. If all are skipped, the
              // product is still yielded, but with an empty LicenseStateInfoList.
              var featureInfo = productInfo.Features.FirstOrDefault((f) => f.FeatureID == feature.FeatureName);
              if (featureInfo != null) {
                var licenseStateInfo = new LicenseStateInfo(featureInfo) {
                  FeatureVersion = feature.FeatureVersion,
                  Quantity       = feature.Quantity,
                  BirthTime      = feature.BirthTime,
                  ExpiryTime     = feature.ExpiryTime,
                  IsTrial        = feature.IsTrial,
                  TrialDays      = feature.TrialDays,
                  EntitlementID  = entitlement.EID,
                  LicenseID      = feature.LicenseID,
                  MaintenanceTerm= feature.MaintenanceTerm,
                  Purchaseform   = product.OfferType
                };
                productLicenseInfo.LicenseStateInfoList.Add(licenseStateInfo);
              }
            }
            yield return productLicenseInfo;
          }
        }
      }
    }

    /// <summary>
    /// クラウド製品ライセンスのセットアップを実行します。
    /// </summary>
    private void SetupCloud() {
      // Mirrors SetupOnPremise, but writes an SCP file and removes any license file. On success
      // the state is IsPending rather than Succeeded.
      foreach (var productInfo in AppSetting.Instance.ProductInfoList) {
        var productLicenseInfoList = this.ProductLicenseInfoList.Where(productLicenseInfo => (productLicenseInfo.ProductID == productInfo.ProductID));
        if (!productLicenseInfoList.Any()) continue;

        if (this.SaveAuthenticationConfig(productLicenseInfoList) &&
            this.SaveSCPFile(productLicenseInfoList) &&
            this.DeleteLicenseFile(productLicenseInfoList)) {
          foreach (var productLicenseInfo in productLicenseInfoList) {
            productLicenseInfo.ActivationResult = EActivationResult.IsPending;
          }
        }
      }
    }

    private bool SaveSCPFile(IEnumerable<ProductLicenseInfo> productLicenseInfoList) {
      var scpFilePath = Path.Combine(productLicenseInfoList.ElementAt(0).InstallDirectory, productLicenseInfoList.ElementAt(0).InstallLocation, AppSetting.Instance.SCPFileName);
      try {
        // The SCP file carries the configured address, proxy and activation settings plus the
        // group's license entries. Any exception from the call is mapped to an ActivationResult
        // below.
        LicenseSettingUtil.SaveSCPFile(scpFilePath,AppSetting.Instance.YPSAddress,AppSetting.Instance.ProxySetting,AppSetting.Instance.ActivationSetting,productLicenseInfoList);
        return true;

      } catch (SecurityException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.SecurityError; }
      } catch (IOException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.IOError; }
      } catch (UnauthorizedAccessException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnauthorizedAccessError; }
      } catch (Exception) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnknownError; }
      }
      return false;
    }

    private bool DeleteLicenseFile(IEnumerable<ProductLicenseInfo> productLicenseInfoList) {
      // Removes the on-premise license file so it does not stay beside the newly written cloud SCP
      // file.
      var licenseFilePath = Path.GetFullPath(Path.Combine(productLicenseInfoList.ElementAt(0).InstallDirectory, productLicenseInfoList.ElementAt(0).InstallLocation, AppSetting.LicenseFileName));
      try {
        if (File.Exists(licenseFilePath)) {
          File.Delete(licenseFilePath);
        }
        return true;

      } catch (SecurityException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.SecurityError; }
      } catch (IOException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.IOError; }
      } catch (UnauthorizedAccessException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnauthorizedAccessError; }
      } catch (Exception) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnknownError; }
      }
      return false;
    }

    /// <summary>
    /// アクティベーション情報をバックアップします。
    /// </summary>
    /// <returns>処理が成功した場合は true、それ以外の場合は false</returns>
    private bool BackupActivationFiles() {
      // Backs up the config, SCP and license files of each listed product that has a config file.
      // The first exception returns false, so products handled earlier keep their copies while
      // later ones get none.
      foreach (var productInfo in AppSetting.Instance.ProductInfoList) {
        try {
          var configPath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.AuthenticationConfigName);
          if (!File.Exists(configPath)) continue;  // 設定ファイルがなければ無視
          if (!this.ProductLicenseInfoList.Any((productLicenseInfo) => (productLicenseInfo.ProductID == productInfo.ProductID))) continue;  // 対象リストになければ無視

          // 設定ファイルを退避
          var backupDirectory = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.BackupDirectoryName);
          if (!Directory.Exists(backupDirectory)) {
            Directory.CreateDirectory(backupDirectory);
          }
          var backupPath = Path.Combine(backupDirectory, AppSetting.AuthenticationConfigName);
          // File.Copy is called without overwrite, so an existing backup file of the same name
          // throws. That sends the method to return false.
          File.Copy(configPath, backupPath);

          // SCPファイルを退避
          var scpFilePath = Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.Instance.SCPFileName);
          if (File.Exists(scpFilePath)) {
            backupPath = Path.Combine(backupDirectory, AppSetting.Instance.SCPFileName);
            File.Copy(scpFilePath, backupPath);
          }

          // ライセンスファイルを退避
          var licenseFilePath = Path.GetFullPath(Path.Combine(productInfo.InstallDirectory, productInfo.InstallLocation, AppSetting.LicenseFileName));
          if (File.Exists(licenseFilePath)) {
            backupPath = Path.Combine(backupDirectory, AppSetting.LicenseFileName);
            File.Copy(licenseFilePath, backupPath);
          }

        } catch (Exception) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// アクティベーション情報ファイルを削除します。
    /// </summary>
    /// <returns>処理が成功した場合は true、それ以外の場合は false</returns>
    private bool DeleteActivationFiles() {
      // Walks the saved authentication entries rather than the product list, so it can also clear
      // products that are not in the current entitlement.
      foreach (var authenticationInfo in AppSetting.Instance.AuthenticationInfoList) {
        try {
          if (!File.Exists(authenticationInfo.ConfigPath)) continue;  // 設定ファイルがなければ無視
          // A product not in the current list is skipped only if its saved license type is
          // Loggable. Its other types are deleted as well.
          if (!this.ProductLicenseInfoList.Any((productLicenseInfo) => (productLicenseInfo.ProductID == authenticationInfo.ProductID))) {
            if (authenticationInfo.AuthenticationConfig.LicenseType == ELicenseType.Loggable) continue;
          }

          if (File.Exists(authenticationInfo.ConfigPath)) {
            File.Delete(authenticationInfo.ConfigPath);
          }
          // The SCP and license files are looked for in the same directory as the config file.
          var productDirectory = Path.GetDirectoryName(authenticationInfo.ConfigPath);
          var scpFilePath = Path.Combine(productDirectory, AppSetting.Instance.SCPFileName);
          if (File.Exists(scpFilePath)) {
            File.Delete(scpFilePath);
          }
          var licenseFilePath = Path.GetFullPath(Path.Combine(productDirectory, AppSetting.LicenseFileName));
          if (File.Exists(licenseFilePath)) {
            File.Delete(licenseFilePath);
          }
        } catch (Exception) {
          // The first failure stops the loop. Next calls this without checking the result and goes
          // on to SetupCloud.
          return false;
        }
      }
      return true;
    }

    private bool SaveAuthenticationConfig(IEnumerable<ProductLicenseInfo> productLicenseInfoList) {
      // Both setup paths use this fixed manager address. On-premise (also trial) writes the
      // standalone type that offline revocation collects; cloud writes server-based.
      var authenticationConfig = new AuthenticationConfig() {
        LicenseType    = (EDeploymentType.Cloud == this.DeploymentType) ? ELicenseType.ServerBased : ELicenseType.Standalone,
        ManagerAddress = "no-net"
      };
      // The config goes into the first group entry's install location, named by
      // AppSetting.AuthenticationConfigName. Save errors become per-product ActivationResult
      // values.
      var authenticationConfigPath = Path.Combine(productLicenseInfoList.ElementAt(0).InstallDirectory, productLicenseInfoList.ElementAt(0).InstallLocation, AppSetting.AuthenticationConfigName);
      try {
        authenticationConfig.Save(authenticationConfigPath);
        return true;

      } catch (SecurityException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.SecurityError; }
      } catch (IOException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.IOError; }
      } catch (UnauthorizedAccessException) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnauthorizedAccessError; }
      } catch (Exception) {
        foreach (var productInfo in productLicenseInfoList) { productInfo.ActivationResult = EActivationResult.UnknownError; }
      }
      return false;
    }

    /// <summary>
    /// 戻るボタンコマンドを取得します。
    /// </summary>
    public override ICommand BackCommand => Commands.ByAction(this.Back, () => (this.ActivationMode != EActivationMode.Update));

    /// <summary>
    /// 戻るボタンが押された時の処理を行います。
    /// </summary>
    private void Back() {
      // Update mode has no earlier panel, so going back, including from load errors, closes the
      // wizard instead.
      if (this.ActivationMode == EActivationMode.Update) {
        this.ForceClose();
        return;
      }

      switch (this.DeploymentType) {
      case EDeploymentType.OnPremise: this.SetPrevContent(EActivationContentID.LicenseFileSelectPanel); break;
      case EDeploymentType.Cloud    : this.SetPrevContent(EActivationContentID.EntitlementIDInputPanel); break;
      }
    }

    /// <summary>
    /// 次へボタンコマンドを取得します。
    /// </summary>
    public override ICommand NextCommand => Commands.ByAction(this.Next);

    /// <summary>
    /// 次へボタンが押された時の処理を行います。
    /// </summary>
    private void Next() {
      // An empty list means no feature passed the filters. An error dialog is shown and the panel
      // stays, so nothing is written.
      if (this.ProductLicenseInfoList.Count == 0) {
        var stringMessage = Resources.LicenseConfirmPanel_ErrorMsg3;
        var caption = Resources.ActivationDialogTitle;
        this.ShowInformationDialog(stringMessage, caption, MessageBoxImage.Error);
        return;
      }

      if(EDeploymentType.Cloud == DeploymentType) {
        // 登録内容が不正ならエラーダイアログを表示
        if(0 < AppSetting.Instance.ActivationSetting.ErrorCheckFingerprintFriendlyName()) {
          VmActivationSettingDialog vm = new VmActivationSettingDialog();
          this.Messenger.Raise(new Livet.Messaging.TransitionMessage(vm, "ActivationSetting"));
          if(!vm.DialogResult) { 
            return;
          }
        }
      }

      // Setup runs synchronously on the UI thread. IsWaiting brackets it, and the error path below
      // clears it before returning.
      this.IsWaiting = true;
      switch (this.DeploymentType) {
      case EDeploymentType.OnPremise: 
        this.SetupOnPremise();
        break;
      case EDeploymentType.Cloud    :
        if (this.ActivationMode == EActivationMode.Update) {
          // A failed backup stops the update before anything is deleted or rewritten, so the
          // existing activation stays on disk.
          if (!this.BackupActivationFiles()) {
            var stringMessage = Resources.LicenseConfirmPanel_ErrorMsg4;
            var caption = Resources.ActivationDialogTitle;
            this.ShowInformationDialog(stringMessage, caption, MessageBoxImage.Error);
            this.IsWaiting = false;
            return;
          }
          this.DeleteActivationFiles();
        }
        this.SetupCloud();
        break;
      }
      this.IsWaiting = false;

      // The wizard always moves to the finish panel once setup has run. Per-product failures are
      // carried in each ActivationResult, not in this flow.
      this.SetNextContent(EActivationContentID.ActivationFinishPanel);
    }
  }
}
