using System.Xml;
using System.Xml.Serialization;

namespace EvteNo.Core.Helpers;

public static class XmlSerializationHelper
{
	/// <summary>
	/// Serializes the object; null namespaces keep the serializer's default ones.
	/// </summary>
	public static string GetXml(object value, XmlSerializerNamespaces namespaces)
	{
		var serializer = new XmlSerializer(value.GetType());
		using var writer = new StringWriter();
		serializer.Serialize(writer, value, namespaces);
		return writer.ToString();
	}

	/// <summary>
	/// Returns null when the XML cannot be read as a T.
	/// </summary>
	public static T LoadFromXml<T>(string xml) where T : class
	{
		try
		{
			var serializer = new XmlSerializer(typeof(T));
			using var reader = new StringReader(xml);
			return serializer.Deserialize(reader) as T;
		}
		catch (Exception ex) when (ex is InvalidOperationException or XmlException)
		{
			return null;
		}
	}
}
