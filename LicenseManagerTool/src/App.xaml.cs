/*
 * Startup checks: hands Livet the UI dispatcher, initializes the settings, and shuts down with a
 * separate exit code if that fails or the license manager service is reported missing.
 */
using System.Windows;
using Livet;
using LicenseManagerTool.Models;
using LicenseManagerTool.Models.Enums;

namespace LicenseManagerTool
{
	public partial class App : Application
	{
		/// <summary>
		/// アプリケーション開始時の追加処理
		/// </summary>
		void Application_Startup(object sender, StartupEventArgs e)
		{
			// UI スレッドへのディスパッチを行うディスパチャを取得
			DispatcherHelper.UIDispatcher = Dispatcher;

			// アプリケーション設定を初期化
			if( !AppSetting.Instance.Initialize() ) {
				MessageBox.Show(LicenseManagerTool.Properties.Resources.InitializationFailed, LicenseManagerTool.Properties.Resources.MainWindowTitle, MessageBoxButton.OK, MessageBoxImage.Error );
				// Exit code 1; returning skips the service check, which would otherwise read
				// settings that failed to initialize.
				Shutdown(1);
				return;
			}

            if ( AppSetting.Instance.LicenseManagerStatus == ServiceStatus.NotFound) {
                MessageBox.Show(LicenseManagerTool.Properties.Resources.LicenseManagerNotFound, LicenseManagerTool.Properties.Resources.MainWindowTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                // Exit code 2 separates a missing license manager service from a settings failure.
                Shutdown(2);
                return;
            }
        }
	}
}
