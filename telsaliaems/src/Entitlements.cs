/*
 * Fetches one entitlement by its eId and turns the raw reply into a typed Entitlement.
 * fenrotia.ems.Entitlements makes the HTTP call and returns the body as a string. That string is
 * deserialized with System.Text.Json into the GetEntitlementResult envelope, and the envelope
 * decides the outcome: return the entitlement, throw a SentinelEmsException for an error body, or
 * reject anything else.
 */
using telsalia.ems.data;
using NAZCA5.License.Models;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;

namespace telsalia.ems
{
    /// <summary>
    /// Entitlements.
    /// </summary>
    public static class Entitlements
    {
        /// <summary>
        /// 权益 https://ems3.gemalto.com/ems/api/v5/entitlements/eId={eid}
        /// </summary>
        /// <param name="serverAddress"></param>
        /// <param name="entitlementID"></param>
        /// <param name="proxySetting"></param>
        /// <returns></returns> 
        public static async Task<Entitlement> GetEntitlementAsync(string serverAddress, string entitlementID, ProxySetting proxySetting)
        {
            string json;
            try
            {
                json = await fenrotia.ems.Entitlements.GetEntitlementAsync(serverAddress, entitlementID, proxySetting);
            }
            catch (WebException ex)
            {
                // Only WebException is wrapped here, and its Status is kept. Any other exception
                // from the request passes to the caller unchanged.
                throw new SentinelEmsException(ex);
            }

            GetEntitlementResult result;
            try
            {
                result = JsonSerializer.Deserialize<GetEntitlementResult>(json);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Entitlement is checked first, so a body that carries both an entitlement and an
            // error still returns the entitlement.
            if (result.Entitlement != null)
            {
                return result.Entitlement;
            }
            else if (result.ErrorResponse != null)
            {
                throw new SentinelEmsException(result.ErrorResponse);
            }
            else
            {
                throw new NotSupportedException();
            }
        }
    }
}
