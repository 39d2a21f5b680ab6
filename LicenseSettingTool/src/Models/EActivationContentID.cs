namespace LicenseSettingTool.Models
{
    /// <summary>
    /// 有効化パネル表示コンテンツの識別子
    /// </summary>
    public enum EActivationContentID
    {
        /// <summary> ライセンス種別選択画面 </summary>
        LicenseTypeSelectPanel,
        /// <summary> ディプロイメント種別選択画面 </summary>
        DeploymentTypeSelectPanel,
        /// <summary> ロックコード出力 </summary>
        LockCodeOutputPanel,
        /// <summary> ライセンスファイル選択 </summary>
        LicenseFileSelectPanel,
        /// <summary> エンタイトルメントＩＤ入力 </summary>
        EntitlementIDInputPanel,
        /// <summary> ライセンス確認画面 </summary>
        LicenseConfirmPanel,
        /// <summary> ライセンス有効化完了 </summary>
        ActivationFinishPanel,
        /// <summary> フローティングサーバー接続情報設定画面 </summary>
        FloatingServerSettingPanel,
        /// <summary> フローティングサーバー登録完了画面 </summary>
        FloatingServerFinishPanel,
    }
}
