using System.Xml.Serialization;

namespace gs.util
{
    /// <summary>
    /// A string written as the text of its XML element.
    /// </summary>
    public class XmlString
    {
        /// <summary>
        /// Value
        /// </summary>
        [XmlText]
        public string Value { get; set; } = string.Empty;

        public static explicit operator XmlString(string value) => new XmlString { Value = value };

        public static explicit operator string(XmlString value) => value.Value;
    }
}
