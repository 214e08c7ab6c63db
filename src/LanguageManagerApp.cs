/*
 * Lazily creates one scene object holding the loaded language list and looks up entries by name.
 * Spanish text is returned when the system language is Spanish and the entry has it; otherwise
 * English is returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManagerApp : MonoBehaviour
{
	private static LanguageManagerApp _current;
	public static LanguageManagerApp current
	{
		get
		{
			// The first access builds the GameObject and loads the list, and later accesses reuse
			// that instance.
			if (_current == null)
			{
				GameObject g = new GameObject(languageListPath);
				_current = g.AddComponent(typeof(LanguageManagerApp)) as LanguageManagerApp;
				_current.languages = LanguageListApp.LoadList().list;
			}
			return _current;
		}
	}
	
	private const string languageListPath = "LanguagesApp";
	public List<LanguageApp> languages;
	
	public LanguageApp Find(string name)
	{
		// An unknown name returns a blank entry with empty strings rather than null.
		LanguageApp ret = new LanguageApp();
		foreach (LanguageApp item in languages)
		{
			if (item.name == name)
			{
				ret = item;
				break;
			}
		}					
		return ret;
	}
	
	public string GetStringSpecific(string name)
	{
		LanguageApp find = Find (name);
		if (Application.systemLanguage == SystemLanguage.Spanish && find.ES != string.Empty)
		{
			return find.ES.ToString();
		}
		return find.EN.ToString();
	}
	
	public void DummyInitialization()
	{
	}
}
