/*
 * Models a product key record and its fingerprint list for both XML and JSON serialization, using
 * the same element and property names in each format. ProductKeys wraps many keys, and
 * ProductKeyFingerprints wraps many fingerprints. Nested objects such as Expiry or Item have no
 * initializer, so they stay null unless their element is present.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.Json.Serialization;

namespace telsalia.ems.data
{
  [XmlRoot("productKey")]
  public class ProductKey
  {
    [XmlElement("expiry")]
    [JsonPropertyName("expiry")]
    public Expiry Expiry { get; set; }

    [XmlElement("enforcement")]
    [JsonPropertyName("enforcement")]
    public Enforcement Enforcement { get; set; }

    /// <summary>
    /// Quantities default to zero, so a missing element cannot be told apart from an explicit 0.
    /// </summary>
    [XmlElement("totalQuantity")]
    [JsonPropertyName("totalQuantity")]
    public int TotalQuantity { get; set; }

    [XmlElement("availableQuantity")]
    [JsonPropertyName("availableQuantity")]
    public int AvailableQuantity { get; set; }

    [XmlElement("splittedQuantity")]
    [JsonPropertyName("splittedQuantity")]
    public int SplittedQuantity { get; set; }

    [XmlElement("fixedQuantity")]
    [JsonPropertyName("fixedQuantity")]
    public int FixedQuantity { get; set; }

    [XmlElement("productKeyFingerprints")]
    [JsonPropertyName("productKeyFingerprints")]
    public ProductKeyFingerprints ProductKeyFingerprints { get; set; }

    [XmlElement("item")]
    [JsonPropertyName("item")]
    public Item Item { get; set; }

    [XmlElement("commonLicenseAttributes")]
    [JsonPropertyName("commonLicenseAttributes")]
    public CommonLicenseAttributes CommonLicenseAttributes { get; set; }

    [XmlElement("namedUsers")]
    [JsonPropertyName("namedUsers")]
    public NamedUsers NamedUsers { get; set; }

    [XmlElement("activationAttributes")]
    [JsonPropertyName("activationAttributes")]
    public ActivationAttributes ActivationAttributes { get; set; }

    [XmlElement("variantProducts")]
    [JsonPropertyName("variantProducts")]
    public VariantProducts VariantProducts { get; set; }

    [XmlElement("customAttributes")]
    [JsonPropertyName("customAttributes")]
    public CustomAttributes CustomAttributes { get; set; }

    /// <summary>
    /// pkId and id are separate fields, and both are kept as received.
    /// </summary>
    [XmlElement("pkId")]
    [JsonPropertyName("pkId")]
    public string PkId { get; set; } = string.Empty;

    /// <summary>
    /// Dates are kept as the raw text received; nothing here parses or checks their format, so
    /// callers must convert them.
    /// </summary>
    [XmlElement("startDate")]
    [JsonPropertyName("startDate")]
    public string StartDate { get; set; } = string.Empty;

    [XmlElement("creationDate")]
    [JsonPropertyName("creationDate")]
    public string CreationDate { get; set; } = string.Empty;

    [XmlElement("lastModifiedDate")]
    [JsonPropertyName("lastModifiedDate")]
    public string LastModifiedDate { get; set; } = string.Empty;

    [XmlElement("id")]
    [JsonPropertyName("id")]
    public string ID { get; set; } = string.Empty;

    [XmlElement("activationMethod")]
    [JsonPropertyName("activationMethod")]
    public string ActivationMethod { get; set; } = string.Empty;

    /// <summary>
    /// State is free text as well; no set of allowed values is enforced here.
    /// </summary>
    [XmlElement("state")]
    [JsonPropertyName("state")]
    public string State { get; set; } = string.Empty;
  }

  [XmlRoot("productKeyFingerprint")]
  public class ProductKeyFingerprint
  {
    [XmlElement("id")]
    [JsonPropertyName("id")]
    public string ID { get; set; } = string.Empty;

    [XmlElement("friendlyName")]
    [JsonPropertyName("friendlyName")]
    public string FriendlyName { get; set; } = string.Empty;
  }

  [XmlRoot("productKeyFingerprints")]
  public class ProductKeyFingerprints
  {
    /// <summary>
    /// XmlElement on a list means each productKeyFingerprint child sits directly inside
    /// productKeyFingerprints with no extra wrapper, while JSON expects an array under this name.
    /// </summary>
    [XmlElement("productKeyFingerprint")]
    [JsonPropertyName("productKeyFingerprint")]
    public List<ProductKeyFingerprint> ProductKeyFingerprint { get; set; }
  }

  [XmlRoot("productKeys")]
  public class ProductKeys
  {
    /// <summary>
    /// With no initializer, this list can be null when nothing fills it, so check it before
    /// enumerating.
    /// </summary>
    [XmlElement("productKey")]
    [JsonPropertyName("productKey")]
    public List<ProductKey> ProductKey { get; set; }
  }
}
