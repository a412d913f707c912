using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// XMLLevelReader - a level map saved by the Tiled editor: its size and its object groups
/// </summary>
[XmlRoot("map")]
public class XMLLevelReader {
	[XmlAttribute("width")]
	public int width;

	[XmlAttribute("height")]
	public int height;

	[XmlElement("objectgroup")]
	public List<XMLObjectGroup> xmlObjectGroup;
}

/// <summary>
/// XMLObjectGroup - one group of map objects: pattern and frame, or tiles
/// </summary>
public class XMLObjectGroup {
	[XmlElement("object")]
	public List<XMLObject> xmlObject;
}

/// <summary>
/// XMLObject - one map object: tile set id and position in pixels
/// </summary>
public class XMLObject {
	[XmlAttribute("gid")]
	public int gid;

	[XmlAttribute("x")]
	public float x;

	[XmlAttribute("y")]
	public float y;
}
