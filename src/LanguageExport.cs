/*
 * Defines the XML shape for named strings with Spanish and English text, loaded from and saved to
 * the "LanguagesApp" resource through ObjectSerializerApp.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("LanguagesApp")]
public class LanguageListApp
{
	public const string resourcePath = "LanguagesApp";
	[XmlElement("language")]
	public List<LanguageApp> list = new List<LanguageApp>();
	
	public static LanguageListApp LoadList()
	{
		LanguageListApp ret = ObjectSerializerApp.LoadObject<LanguageListApp>(resourcePath);
		// A missing resource yields null, so an empty list is returned instead and callers can
		// always read list.
		if (ret == null)
		ret = new LanguageListApp();
		return ret;
	}
	
	public static void SaveList( LanguageListApp languageList )
	{
		ObjectSerializerApp.SaveObject<LanguageListApp>(languageList, resourcePath);
	}
}

public class LanguageApp
{
	public string name = string.Empty;
	public string ES = string.Empty;
	public string EN = string.Empty;
}
