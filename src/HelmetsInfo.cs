/*
 * Builds the helmet list from an XML document. It reads shared icon and prefab paths from one
 * container node and parses each child of that node into a HelmetInfo.
 */
using System.Collections.Generic;
using System.Xml;

public class HelmetsInfo : XmlInfo
{
	public List<HelmetInfo> helmets;

	public HelmetsInfo() : base()
	{
	}
	
	public HelmetsInfo(string assetName) : base(assetName)
	{
    }

    
    public HelmetsInfo(XmlDocument xml) : base(xml)
    {
    }

	string _iconPath;
	public string iconPath
	{
		get
		{
			return _iconPath;
		}
	}

	string _prefabPath;
	public string prefabPath
	{
		get
		{
			return _prefabPath;
		}
	}
	
	override public void Parse(XmlNode xml)
	{
		base.Parse(xml);
		helmets = new List<HelmetInfo>();

        // The container is the first child of the root's second child. If either path attribute is
        // missing, GetNamedItem returns null and Value throws.
        XmlNode stringsNode = xml.ChildNodes[1].ChildNodes[0];
		_iconPath = stringsNode.Attributes.GetNamedItem("iconPath").Value;
		_prefabPath = stringsNode.Attributes.GetNamedItem("prefabPath").Value;

        XmlNodeList helmetsList = xml.ChildNodes[1].ChildNodes[0].ChildNodes;
				
		foreach(XmlNode helmetNode in helmetsList)
            {
            HelmetInfo helmetInfo = new HelmetInfo();
            helmetInfo.Parse(helmetNode);
            // In the cut version, helmets with themeNumber above 4 are dropped: theme 5 is
            // skipped, theme 4 is kept.
            if ((MyMApplication.isCuttedVersion) && (helmetInfo.themeNumber > 4)) {}
            else
                helmets.Add(helmetInfo);
            }
	}
}
