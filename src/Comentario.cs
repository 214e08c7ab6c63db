using UnityEngine;
/*
*	@brief Clase Comentario
*	@parameter Contiene las propiedades de un comentario de una taqueria
*/
public class Comentario {
	public int idComentario {get; set;}
	public int idTaqueria {get; set;}
	public int idUsuario {get; set;}
	public int nivel {get; set;}
	public int reputacion {get; set;}
	public int calificacion {get; set;}
	public int comentariosSubidos {get; set;}
	public string nombre {get; set;}
	public string titulo {get; set;}
	public string comentario {get; set;}
	public Texture2D imagen {get; set;}
	//propiedades booleanas
	public bool estadoTextura {get; set;}
	public bool estadoUsername {get; set;}
	public bool estadoComentario {get; set;}
	public bool estadoTitulo {get; set;}
}
