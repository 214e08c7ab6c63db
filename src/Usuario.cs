using UnityEngine;
/*
*	@brief Clase Usuario
*	@parameter Contiene las propiedades de un usuario
*/
public class Usuario {
	/// <summary>
	/// Plain user record; the estado flags are separate from the data they refer to.
	/// </summary>
	public int idUsuario {get; set;}
	public string nombre {get; set;}
	public string correo {get; set;}
	public string password {get; set;}
	public int avatar {get; set;}
	public int nivel {get; set;}
	public int reputacion {get; set;}
	public Texture2D imagen {get; set;}
	//propiedades booleanas
	public bool estadoTextura {get; set;}
	public bool estadoUsername {get;set;}
	public bool estadoPassword {get;set;}
	public bool estadoCorreo {get;set;}
}
