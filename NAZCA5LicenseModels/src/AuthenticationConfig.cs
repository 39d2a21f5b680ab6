/*
 * Holds the license type and the license manager address, and reads and writes them as a UTF-8 XML
 * document with root element AuthenticationConfig. Load and Save each build an XmlSerializer for
 * the same type, so a file written by Save can be read back by Load.
 */
using NAZCA5.License.Models.Enums;

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


namespace NAZCA5.License.Models
{
    [XmlRoot("AuthenticationConfig")]
    public class AuthenticationConfig
    {
        /// <summary>
        /// License Type
        /// </summary>
        [XmlElement("LicenseType")]
        public ELicenseType LicenseType { get; set; } = ELicenseType.NotSet;

        /// <summary>
        /// LicenseManager Server Address
        /// </summary>
        [XmlElement("ManagerAddress")]
        public string? ManagerAddress { get; set; } = string.Empty;

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static AuthenticationConfig Load(string path)
        {
            XmlSerializer xs = new(typeof(AuthenticationConfig));
            // Turning off character checking makes the reader accept characters outside the XML
            // character range instead of throwing.
            XmlReaderSettings xrs = new() { CheckCharacters = false };
            using (StreamReader sr = new(path, Encoding.UTF8))
            {
                using (XmlReader xr = XmlReader.Create(sr, xrs))
                {
                    // The as cast yields null rather than throwing if the deserialized object is
                    // not an AuthenticationConfig.
                    return xs.Deserialize(xr) as AuthenticationConfig;
                }
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="path"></param>
        public void Save(string path)
        {
            XmlSerializer xs = new(typeof(AuthenticationConfig));
            // The false argument overwrites any existing file rather than appending to it.
            using (StreamWriter sw = new(path, false, Encoding.UTF8))
            {
                xs.Serialize(sw, this);
                sw.Flush();
            }
        }
    }
}
