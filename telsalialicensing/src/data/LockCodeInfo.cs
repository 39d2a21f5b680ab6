/*
 * Models the lock code element of a reply: the selector as an int, exposed to XML as hex text,
 * plus the code value. GetLockCodeInfoResult pairs it with an optional status element, which
 * GetLockCodeInfo checks before returning LockCodeInfo.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace telsalia.licensing.data
{
    [XmlRoot("lockCode")]
    public class LockCodeInfo
    {
        [XmlIgnore]
        public int Selector { get; set; }

        /// <summary>
        /// Written as 0x plus lowercase hex, and read by removing 0x and parsing hex. For example,
        /// 0x1f gives 31, and ffffffff gives -1, which writes back as 0xffffffff. An uppercase 0X
        /// is not removed, so that text fails with FormatException.
        /// </summary>
        [XmlElement("selector")]
        public string HexSelector
        {
            get { return "0x" + Selector.ToString("x"); }
            set { Selector = int.Parse(value.Replace("0x", ""), NumberStyles.HexNumber); }
        }

        [XmlElement("value")]
        public string Value { get; set; } = string.Empty;
    }

    [XmlRoot("sentinelInfo")]
    public class GetLockCodeInfoResult
    {
        public static GetLockCodeInfoResult Parse(string xml)
        {
            var serializer = new XmlSerializer(typeof(GetLockCodeInfoResult));
            var settings = new XmlReaderSettings { CheckCharacters = false };

            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            using (var sr = new StreamReader(ms))
            using (var reader = XmlReader.Create(sr, settings))
            {
                return (serializer.Deserialize(reader)) as GetLockCodeInfoResult;
            }
        }

        [XmlElement("lockCode")]
        public LockCodeInfo LockCodeInfo { get; set; }

        [XmlElement("status")]
        public StatusInfo StatusInfo { get; set; }
    }
}
