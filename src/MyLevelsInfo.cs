/*
 * Parses every level under every theme node into one dictionary keyed by theme id and level id.
 */
using System.Collections.Generic;
using System.Xml;



public class MyLevelsInfo : XmlInfo
{
	public Dictionary<string,LevelInfo> levels;

    public MyLevelsInfo() : base()
	{
	}
	
	public MyLevelsInfo(string assetName) : base(assetName)
	{
	}

    public MyLevelsInfo(XmlDocument xml) : base(xml)
    {
    }

	override public void Parse(XmlNode xml)
	{
		base.Parse(xml);
		levels = new Dictionary<string,LevelInfo>();
		XmlNodeList themesList = xml.ChildNodes[1].ChildNodes[0].ChildNodes;//rootNode.theme
				
		foreach(XmlNode theme in themesList)
		{
			XmlNodeList levelsList = theme.ChildNodes;
			foreach(XmlNode levelNode in levelsList)
			{
			    LevelInfo levelInfo = new LevelInfo();
			    levelInfo.Parse(levelNode);
				// A theme with id "2" and a level with id 7 give the key "2_7". A repeated pair
				// makes Dictionary.Add throw.
				string key = string.Format("{0}_{1}",theme.Attributes.GetNamedItem("id").Value,levelInfo.id);
				levels.Add(key,levelInfo);
			}
		}
	}
}
