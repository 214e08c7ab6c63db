/*
 * Static holder for one photo's bytes and size that can decode the bytes into a texture; Reset
 * clears all three.
 */
using UnityEngine;

public static class Foto {

	static public byte[] bytes {
		get;
		set;
	}
	
	static public int width {
		get;
		set;
	}
	
	static public int height {
		get;
		set;
	}

	static public void SetString(string str){
		// Text without hyphens is Base64; otherwise it is hyphen-separated hex bytes, so "0A-FF"
		// yields {10, 255}. Width and height are not changed.
		if(!str.Contains("-")) {
			bytes = System.Convert.FromBase64String (str);
			return;
		}

		string[] s = str.Split(new string[] { "-" }, System.StringSplitOptions.None);
		
		bytes = new byte[s.Length];
		for(int i=0;i<s.Length;i++)
		{
			bytes[i] = System.Convert.ToByte(s[i], 16);    
		}
	}

	static public string GetString (){
		return System.Convert.ToBase64String (bytes);
	}

	static public void Reset(){
		bytes = null;
		width = 0;
		height = 0;
	}

	static public Texture2D GetTexture() {
		if(bytes != null) {
			Texture2D t = new Texture2D(0, 0);
			t.LoadImage(bytes);
			t.Apply();
			return t;
		}
		return null;
	}
}
