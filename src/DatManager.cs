using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Keeps each saved object as an XML string in PlayerPrefs under its key.
/// </summary>
public static class DatManager
{
	public static void Save<T>(string key, T data)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, data);

		PlayerPrefs.SetString(key, writer.ToString());
		PlayerPrefs.Save();
	}

	public static T Load<T>(string key)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		return (T)serializer.Deserialize(new StringReader(PlayerPrefs.GetString(key)));
	}
}
