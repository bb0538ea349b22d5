using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One level: its id and the fighters it holds.
/// </summary>
public class LevelInfo : XmlInfo
{
	int _id = 0;
	public int id {
		get { return _id; }
	}

	public List<ItemInfo> items;

	override public void Parse (XmlNode xml)
	{
		base.Parse (xml);
		_id = ParseInt (xml.Attributes.GetNamedItem ("id"));
		items = new List<ItemInfo> ();
		foreach (XmlNode itemNode in xml.ChildNodes) {
			ItemInfo itemInfo = new ItemInfo ();
			itemInfo.Parse (itemNode);
			items.Add (itemInfo);
		}
	}
}
