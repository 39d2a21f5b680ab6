using System;

namespace NAZCA5.License.Models
{
    public class ClientInfo
    {
        /// <summary>
        /// StartTime
        /// </summary>
        public DateTime StartTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// ClientName
        /// </summary>
        public string ClientName { get; set; } = string.Empty;

        /// <summary>
        /// ClientInfo
        /// </summary>
        public ClientInfo()
        {
        }

        /// <summary>
        /// ClientInfo
        /// </summary>
        /// <param name="clientInfo"></param>
        public ClientInfo(telsalia.licensing.data.ClientInfo clientInfo)
        {
            StartTime = clientInfo.StartTime;
            // The licensing library's host name becomes ClientName.
            ClientName = clientInfo.HostName;
        }

        /// <summary>
        /// ClientInfo
        /// </summary>
        /// <param name="src"></param>
        public ClientInfo(ClientInfo src)
        {
            // A DateTime value and an immutable string are copied, so the copy shares nothing
            // changeable with src.
            StartTime = src.StartTime;
            ClientName = src.ClientName;
        }
    }
}
