/*
 * Data holder for a taqueria record, with location strings, date parts, rating, image and its list
 * of tacos. GetTacos joins the taco names in the system language, and BuscarTaco checks the list
 * for a matching taco.
 */
using UnityEngine;
using System.Collections.Generic;

public class Taqueria {
	public int idTaqueria {get;set;}
	public int idUsuario {get;set;}
	public string taqueria {get;set;}
	public string direccion {get;set;}
	public Local local {get;set;}
	public string longitud {get;set;}
	public string latitud {get;set;}
	public int day {get; set;}
	public int month {get; set;}
	public int year {get; set;}
	public int cantidadComentarios{get;set;}
	public int calificacion {get;set;}
	public string GetTacos()
	{
		string str = string.Empty;
		if(tacos != null)
		{
			foreach(var item in tacos)
			{
				if(Application.systemLanguage == SystemLanguage.Spanish)
				{
				
				str = str + item.Esp + ", ";
				}
				else
				{
					str = str + item.Eng + ", ";
				}
			}
			// Removes the trailing two-character separator, so "a, b, " becomes "a, b".
			if(str.Length > 3)
			{
				str = str.Substring(0,str.Length - 2);
			}
		}
		return str;
	}
	public Texture2D imagen {get;set;}
	//lista de tacos
	public List<TacoTW> tacos {get;set;}
	public bool BuscarTaco(TacoTW taco)
	{
		foreach(var item in tacos)
		{
			// A match on either the Spanish or the English name counts as found.
			if(item.Esp == taco.Esp || item.Eng == taco.Eng)
			{
				return true;
			}
		}
		return false;
	}
	public int distancia{get;set;}
	//propiedad para validar 
	public bool estadoTextura{get;set;}
	public bool estadoNombre{ get;set; }
	public bool estadoDireccion{get;set;}
	public bool estado{get;set;}
}
