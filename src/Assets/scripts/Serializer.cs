using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Serializer - reads objects from XML resources
/// </summary>
public class Serializer {
	/// <summary>
	/// Deserializes the text asset at path in Resources.
	/// </summary>
	public static T DeserializeTextAsset<T>(string path) {
		TextAsset txt = (TextAsset)Resources.Load(path, typeof(TextAsset));
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using(StringReader reader = new StringReader(txt.text)) {
			return (T)serializer.Deserialize(reader);
		}
	}
}
