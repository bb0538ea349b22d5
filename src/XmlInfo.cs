using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Base of the entries read from XML: the asset name is a TextAsset in Resources.
/// </summary>
public class XmlInfo
{
	public XmlInfo ()
	{
	}

	public XmlInfo (string assetName)
	{
		XmlDocument xml = new XmlDocument ();
		xml.LoadXml (Resources.Load<TextAsset> (assetName).text);
		Parse (xml);
	}

	public XmlInfo (XmlDocument xml)
	{
		Parse (xml);
	}

	public virtual void Parse (XmlNode xml)
	{
	}

	// A missing attribute gives 0 or string.Empty.
	protected int ParseInt (XmlNode attribute)
	{
		return attribute == null ? 0 : int.Parse (attribute.Value, CultureInfo.InvariantCulture);
	}

	protected float ParseFloat (XmlNode attribute)
	{
		return attribute == null ? 0f : float.Parse (attribute.Value, CultureInfo.InvariantCulture);
	}

	protected string ParseString (XmlNode attribute)
	{
		return attribute == null ? string.Empty : attribute.Value;
	}
}
