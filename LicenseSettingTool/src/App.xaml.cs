/*
 * Keeps the tool to one running instance with a named mutex, then checks settings at startup: it
 * shuts down with code 1 if initialization fails, 2 if no product entries exist, and 3 if the
 * settings report a running application. Each failure shows a message box first.
 */
using System.Linq;
using LicenseSettingTool.Models;
using LicenseSettingTool.Properties;
using System.Threading;
using System.Windows;

namespace LicenseSettingTool
{
    public partial class App : Application
    {
        private static readonly string MutexName = "LicenseSettingTool";
        /// <summary>
        /// Created without ownership, so ownership is only taken by the WaitOne call in OnStartup.
        /// </summary>
        private readonly Mutex _mutex = new Mutex(false, MutexName);
        private bool _hasHandle = false;

        protected override void OnStartup(StartupEventArgs e)
        {
            // A zero timeout tests the mutex without waiting; it returns false when another
            // instance holds it.
            _hasHandle = _mutex.WaitOne(0, false);
            if (_hasHandle == false)
            {
                // Returning before base.OnStartup means the Startup event is not raised for this
                // second instance.
                Shutdown();
                return;
            }

            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            // Only the owning thread may call ReleaseMutex, so a non-owner skips it.
            if (_hasHandle)
            {
                _mutex.ReleaseMutex();
            }

            _mutex.Close();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Livet.DispatcherHelper.UIDispatcher = Dispatcher;

            if (AppSetting.Instance.Initialize() == false)
            {
                MessageBox.Show(LicenseSettingTool.Properties.Resources.InitializationFailed, LicenseSettingTool.Properties.Resources.MainWindowTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(1);
                return;
            }

            if (AppSetting.Instance.ProductInfoList.Any() == false)
            {
                MessageBox.Show(LicenseSettingTool.Properties.Resources.ManagedApplicationNotFound, LicenseSettingTool.Properties.Resources.MainWindowTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(2);
                return;
            }

            var errorMessage = AppSetting.Instance.GetRunningApplicationErrorMessage();

            // An empty string means no conflict was found.
            if (errorMessage != string.Empty)
            {
                MessageBox.Show(
                    errorMessage,
                    LicenseSettingTool.Properties.Resources.MainWindowTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                Shutdown(3);
                return;
            }
        }
    }
}
