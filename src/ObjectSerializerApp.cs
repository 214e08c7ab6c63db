/*
 * Reads an object of type T from the XML text of a Resources TextAsset. It writes an object as an
 * .xml file under the Resources folder inside Application.dataPath.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class ObjectSerializerApp
{
	public static T LoadObject<T>(string resourcePath)
    {
        TextAsset   ta  = Resources.Load(resourcePath) as TextAsset;
        // A missing resource, or one that is not text, returns default(T), which is null for
        // reference types.
        if ( ! ta )
            return default(T);

        TextReader  tr  = new StringReader(ta.text);
        XmlSerializer   xs  = new XmlSerializer( typeof(T) );

        var         ret = (T) xs.Deserialize(tr);

        tr.Close();
        return ret;
    }
	
	public static void SaveObject<T>(T source, string resourcePath)
	{
		XmlSerializer   xs  = new XmlSerializer( typeof(T) );
        TextWriter      tr  = new StreamWriter( Application.dataPath + "/Resources/" + resourcePath + ".xml" );

        xs.Serialize(tr, source);
        tr.Close();
	}
}
