/*
 * Turns one product feature from the license data model into a flat record of typed license terms.
 * The constructor copies the feature's name and version, maps its state string, then walks the
 * license-model attributes and parses each known attribute name into one property. Unknown names
 * are ignored, and values that fail to parse leave the property at its initial value. START_DATE
 * and END_DATE are clamped through LimitRange. The copy constructor duplicates every property, so
 * the copy can be changed on its own.
 */
using telsalia.ems.data;
using LicenseSettingTool.Models;
using NAZCA5.License.Models.Enums;
using System;

namespace LicenseSettingTool.Models.SentinelEMS
{
    /// <summary>
    /// フィーチャー情報クラス
    /// </summary>
    internal class FeatureWrapper
    {
        #region プロパティ
        /// <summary> フィーチャー名称 </summary>
        public string FeatureName { get; private set; } = string.Empty;

        /// <summary> フィーチャー名称のバージョン番号 </summary>
        public string FeatureVersion { get; private set; } = string.Empty;

        /// <summary> ライセンス情報の有効/無効状態 </summary>
        public EFeatureState FeatureState { get; private set; }

        /// <summary> インストール形態 </summary>
        public EDeploymentType DeploymentType { get; private set; }

        /// <summary> ライセンス種別 </summary>
        public ELicenseType LicenseType { get; private set; } = ELicenseType.Original;

        /// <summary> ライセンスの最大利用可能数 </summary>
        public int Quantity { get; private set; }

        /// <summary> ライセンスの開始日 </summary>
        public DateTime BirthTime { get; private set; } = DateTime.Now;

        /// <summary> ライセンスの終了日 </summary>
        public DateTime ExpiryTime { get; private set; } = DateTime.Now;

        /// <summary> 体験版の有効/無効状態 </summary>
        public bool IsTrial { get; set; }

        /// <summary> 体験版日数 </summary>
        public long TrialDays { get; set; }

        /// <summary> ライセンスＩＤ </summary>
        public string LicenseID { get; private set; } = string.Empty;

        /// <summary> メンテナンス期限日 </summary>
        public DateTime MaintenanceTerm { get; private set; } = DateTime.MinValue;
        #endregion

        #region public メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="feature"></param>
        public FeatureWrapper(ItemProductFeature feature)
        {
            // The Feature.NameVersion chain is dereferenced without checks, so it must be
            // non-null.
            this.FeatureName = feature.Feature.NameVersion.Name;
            this.FeatureVersion = feature.Feature.NameVersion.Version;
            // Any state string other than "EXCLUDED" or "INCLUDED" becomes NotSet.
            this.FeatureState = this.GetFeatureState(feature.ItemFeatureState);
            // Attributes are applied in order, so a repeated name that parses again overwrites the
            // earlier value.
            foreach (var att in feature.ItemFeatureLicenseModel.Attributes.Attribute)
            {
                switch (att.Name)
                {
                    case "START_DATE":
                        // Parsing uses the current culture; if it fails, BirthTime keeps the
                        // construction time set by its initializer.
                        if (DateTime.TryParse(att.Value, out var sdt))
                            this.BirthTime = this.LimitRange(sdt);
                        break;
                    case "END_DATE":
                        if (DateTime.TryParse(att.Value, out var edt))
                            this.ExpiryTime = this.LimitRange(edt);
                        break;
                    // The value is parsed as int even though TrialDays is long, so values beyond
                    // the int range fail and leave 0.
                    case "TRIAL_DURATION_DAYS":
                        if(int.TryParse(att.Value, out var d))
                            this.TrialDays = d;
                        break;
                    case "IS_TRIAL":
                        // The comparison ignores case, so "true" and "True" both set true; "1" or
                        // any other text sets false.
                        this.IsTrial = att.Value.ToUpper() == "TRUE";
                        break;
                    case "FLOATING_USER_LIMIT":
                        if (int.TryParse(att.Value, out var q))
                            this.Quantity = q;
                        break;
                    case "LICENSE_TYPE":
                        // The cast is not range-checked, so a number with no matching member is
                        // stored as it is.
                        if (int.TryParse(att.Value, out var v))
                            this.LicenseType = (ELicenseType)v;
                        break;
                    case "VENDOR_PUBLIC_INFO":
                        // Stored as given, with no parsing.
                        this.LicenseID = att.Value;
                        break;
                    case "VENDOR_PRIVATE_INFO":
                        // This date is not passed through LimitRange; if parsing fails, MinValue
                        // remains.
                        if (DateTime.TryParse(att.Value, out var mt))
                            this.MaintenanceTerm = mt;
                        break;
                    case "DEPLOYMENT_TYPE":
                        if(int.TryParse(att.Value, out var at))
                            this.DeploymentType = (EDeploymentType)at;
                        break;
                }
            }
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="src"></param>
        public FeatureWrapper(FeatureWrapper src)
        {
            // Every property is a string, enum, number or DateTime, so no mutable object is shared
            // with src.
            this.FeatureName = src.FeatureName;
            this.FeatureVersion = src.FeatureVersion;
            this.FeatureState = src.FeatureState;
            this.DeploymentType = src.DeploymentType;
            this.LicenseType = src.LicenseType;
            this.Quantity = src.Quantity;
            this.BirthTime = src.BirthTime;
            this.ExpiryTime = src.ExpiryTime;
            this.IsTrial = src.IsTrial;
            this.TrialDays = src.TrialDays;
            this.LicenseID = src.LicenseID;
            this.MaintenanceTerm = src.MaintenanceTerm;
        }
        #endregion

        #region private メソッド
        /// <summary>
        /// 取得範囲が対応しきれない場合にはMinValue,Maxvalueを返す
        /// </summary>
        /// <param name="dateTime">目標Time</param>
        /// <returns>取得できなかった場合はMinValue,Maxvalue</returns>
        private DateTime LimitRange(DateTime dateTime)
        {
            // The bounds are parsed again on every call, using the current culture.
            var min = DateTime.Parse("1960-01-01 00:00");
            var max = DateTime.Parse("2500-12-31 00:00");

            // Both checks include the bound itself, so a value exactly at the lower bound returns
            // MinValue and one at or past the upper bound returns MaxValue.
            if (dateTime <= min)
                return DateTime.MinValue;
            if (dateTime >= max)
                return DateTime.MaxValue;

            return dateTime;
        }

        /// <summary>
        /// 文字列からフィーチャーステータスを作成
        /// </summary>
        /// <param name="stateString"></param>
        /// <returns></returns>
        private EFeatureState GetFeatureState(string stateString)
        {
            EFeatureState ret;

            // The comparison is case-sensitive, so "included" or null falls through to NotSet.
            if (stateString == "EXCLUDED")
                ret = EFeatureState.Excluded;
            else if (stateString == "INCLUDED")
                ret = EFeatureState.Included;
            else
                ret = EFeatureState.NotSet;
            
            return ret;
        }
        #endregion
    }
}
