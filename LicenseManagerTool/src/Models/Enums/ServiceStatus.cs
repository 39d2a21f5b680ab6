using System;

namespace LicenseManagerTool.Models.Enums
{
    /// <summary>
    /// サービスの状態。
    /// </summary>
    [Flags]
    public enum ServiceStatus
    {
        /// <summary>
        /// サービスなし。
        /// </summary>
        NotFound = 0,

        /// <summary>
        /// 停止中。
        /// </summary>
        Stopped = 1,

        /// <summary>
        /// ライセンス管理サービス起動中。
        /// </summary>
        LicenseManagerRunning = 2,

        /// <summary>
        /// Sentinel Control License Manager アドオン起動中。
        /// </summary>
        SCLAddOnRunning = 4,

        /// <summary>
        /// サービス実行中。
        /// </summary>
        Running = LicenseManagerRunning | SCLAddOnRunning,

        /// <summary>
        /// 一時停止中。
        /// </summary>
        Paused = 8,
    }
}
