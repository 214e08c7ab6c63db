/*
 * Replaces the assigned UI Text with one asterisk per character, masking what it showed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextfieldPassword : MonoBehaviour {
 
 public Text t ;
 
 void Start () {
 
 }
 
 void Update () {  
 
 }
 public void CambiarTexto()
 {
 	string str = string.Empty;
 	for(int i = 0; i < t.text.Length; i++)
 	{
 		str+="*";
 	}
 	t.text = str;
 }
}
