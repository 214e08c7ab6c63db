/*
 * Static draft of a taco place being registered: name, rating, place type, chosen tacos, address
 * and review text. Iniciar fills only the missing fields. Reset blanks the fields, sets
 * calificacion to 0 and local to Local.Nada, and clears nuevaTaqueria. AddTaco and RemoveTaco
 * treat two tacos as the same when either their Spanish or their English names match.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DatosNuevaTaqueria
{
    public static string nombre { get; set; }
    public static int calificacion { get; set; }
    public static Local local { get; set; }

    public static List<TacoTW> tacos { get; set; }

    public static string direccion { get; set; }
    public static string titulo { get; set; }
    public static string comentario { get; set; }

    public static bool nuevaTaqueria { get; set; }

    public static void Iniciar()
    {
        if (nombre == null)
        {
            nombre = string.Empty;
        }

        if (tacos == null)
        {
            tacos = new List<TacoTW>();
        }

        if (direccion == null)
        {
            direccion = string.Empty;
        }

        if (titulo == null)
        {
            titulo = string.Empty;
        }

        if (comentario == null)
        {
            comentario = string.Empty;
        }
    }

    public static void Reset()
    {
        if (nombre != null)
        {
            nombre = string.Empty;
        }

        if (calificacion != 0)
        {
            calificacion = 0;
        }

        if (local != Local.Nada)
        {
            local = Local.Nada;
        }

        // Replaces the list rather than clearing it, so a list handed out earlier keeps its
        // contents. A null list stays null.
        if (tacos != null)
        {
            tacos = new List<TacoTW>();
        }

        if (direccion != null)
        {
            direccion = string.Empty;
        }

        if (titulo != null)
        {
            titulo = string.Empty;
        }

        if (comentario != null)
        {
            comentario = string.Empty;
        }

        nuevaTaqueria = false;
    }

    public static void AddTaco(TacoTW newTaco)
    {
        // Example: a taco whose Eng equals an existing taco's Eng is ignored, even if its Esp
        // differs.
        bool estado = false; 
        foreach(TacoTW a in tacos)
        {
            if(newTaco.Esp == a.Esp || newTaco.Eng == a.Eng)
            {
                estado = true;
                break;
            }
        }

        if(!estado)
        {
            tacos.Add(newTaco);
        }
    }

    public static void RemoveTaco(TacoTW taco)
    {
        List<TacoTW> listaTemp = new List<TacoTW>();

        foreach(TacoTW a in tacos)
        {
            if(taco.Esp == a.Esp || taco.Eng == a.Eng)
            {
                // Removes the first match and breaks, so one call removes at most one taco. The
                // break also stops the loop over the list that was just changed.
                tacos.Remove(a);
                break;
            }
        }

        // Copies the remaining non-null tacos into a new list, so tacos ends up as a fresh list
        // object.
        foreach(TacoTW a in tacos)
        {
            if(a != null)
            {
                listaTemp.Add(a);
            }
        }

        tacos = listaTemp;

    }
}
