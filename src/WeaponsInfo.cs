/*
 * Builds the weapon list from an XML document. It reads shared icon and prefab paths from one
 * container node and parses each child of that node into a WeaponInfo.
 */
using System.Collections.Generic;
using System.Xml;

public class WeaponsInfo : XmlInfo
{
	public List<WeaponInfo> weapons;

	public WeaponsInfo() : base()
	{
	}
	
	public WeaponsInfo(string assetName) : base(assetName)
	{
	}

    
    public WeaponsInfo(XmlDocument xml) : base(xml)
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
		weapons = new List<WeaponInfo>();

        // The container is the first child of the root's second child. Its attributes give the
        // paths, and its child elements are the weapons.
        XmlNode stringsNode = xml.ChildNodes[1].ChildNodes[0];
		_iconPath = stringsNode.Attributes.GetNamedItem("iconPath").Value;
		_prefabPath = stringsNode.Attributes.GetNamedItem("prefabPath").Value;

        XmlNodeList weaponsList = xml.ChildNodes[1].ChildNodes[0].ChildNodes;
        
        foreach (XmlNode weaponNode in weaponsList)
            {
                WeaponInfo weaponInfo = new WeaponInfo();
                weaponInfo.Parse(weaponNode);
                // In the cut version, weapons with themeNumber above 4 are dropped: theme 5 is
                // skipped, theme 4 is kept.
                if ((MyMApplication.isCuttedVersion) && (weaponInfo.themeNumber > 4)) {}
                else
                    weapons.Add(weaponInfo);
            }
        
	}
}
