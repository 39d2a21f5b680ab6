/*
 * Builds the request for one entitlement and hands it to RestApiBase.GetAsync, returning the raw
 * response text.
 */
using System.Threading.Tasks;
using NAZCA5.License.Models;

namespace fenrotia.ems
{
    /// <summary>
    /// fenrotia.ems.Entitlements
    /// </summary>
    public class Entitlements : RestApiBase
    {
        /// <summary>
        /// Protected constructor; callers use the static method and need no instance.
        /// </summary>
        protected Entitlements() { }

        /// <summary>
        /// 权益 https://ems3.gemalto.com/ems/api/v5/entitlements/eId=eidnumber-1234-1234-1234
        /// </summary>
        /// <param name="serverAddress"></param> 
        /// <param name="entitlementID"></param>
        /// <param name="proxySetting"></param>
        /// <returns></returns>
        public static async Task<string> GetEntitlementAsync(string serverAddress, string entitlementID, ProxySetting proxySetting)
        {
            var path = string.Format("/ems/api/v5/entitlements/eId={0}", entitlementID);

            var uri = $"https://{serverAddress}{path}";
            // The Basic credentials use the literal account name eId, with the entitlement ID as
            // the password.
            var account = "eId";
            var pwd = string.Format("{0}", entitlementID);

            return await GetAsync(uri, account, pwd, proxySetting);
        }
    }
}
