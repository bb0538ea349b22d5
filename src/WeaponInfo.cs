/*
 * Holds one weapon read from an XML element. Parse copies its attributes into read-only properties
 * and, for a positive id, loads the bought flag from MyMApplication. The isBought setter writes
 * every change back to MyMApplication.
 */
using UnityEngine;
using System.Xml;

public class WeaponInfo : XmlInfo
{
    public WeaponInfo() : base()
    {
    }
    
    public WeaponInfo(string assetName) : base(assetName)
    {
    }

    public WeaponInfo(XmlDocument xml) : base(xml)
    {
    }

	int _id = 0;
	public int id
	{
		get {return _id;}
	}

	
	string _name= string.Empty;
	public string name
	{
		get {return _name;}
	}

    int _price = 0;
    public int price
    {
        get { return _price; }
    }

    int _themeNumber = 0;
    public int themeNumber
    {
        get { return _themeNumber; }
    }

    int _levelNumber = 0;
    public int levelNumber
    {
        get { return _levelNumber; }
    }

    int _attack = 0;
    public int attack
    {
        get { return _attack; }
    }
    
    int _shield = 0;
    public int shield
    {
        get { return _shield; }
    }

    int _speed = 0;
    public int speed
    {
        get { return _speed; }
    }

    /// <summary>
    /// Stays false unless a positive id finds a stored true value or the flag is set directly.
    /// </summary>
    bool _isBought = false;    
    public bool isBought
    {
        get { return _isBought; }

        set {
            _isBought = value; 
            // Every assignment saves the flag again under _id, including the one Parse makes right
            // after reading the stored value.
            MyMApplication.setIsWeaponBought(_id,value);
            }
    }

    override public void Parse(XmlNode xml)
    {
        base.Parse(xml);
        _id = ParseInt(xml.Attributes.GetNamedItem("id"));
        _name= ParseString(xml.Attributes.GetNamedItem("name"));
        _price = ParseInt(xml.Attributes.GetNamedItem("price"));
        _themeNumber = ParseInt(xml.Attributes.GetNamedItem("themeNumber"));
        _levelNumber = ParseInt(xml.Attributes.GetNamedItem("levelNumber"));
        _attack = ParseInt(xml.Attributes.GetNamedItem("attack"));
        _shield = ParseInt(xml.Attributes.GetNamedItem("shield"));
        _speed = ParseInt(xml.Attributes.GetNamedItem("speed"));
        // An id of zero or below skips the lookup and leaves isBought false.
        if (_id > 0)
        {
            isBought = MyMApplication.getIsWeaponBought(_id);
        }
    }
}
