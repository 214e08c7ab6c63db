/*
 * Static app-wide state shared between scenes: the signed-in user, the selected and searched taco
 * places, comments, map camera zoom, search text and mini-filter names. Iniciar creates only the
 * missing pieces. The Reset methods replace their pieces with fresh empty objects, and ResetAll
 * runs each of them. The class also computes the distance from the device's last GPS fix to each
 * place, and saves and restores the main camera's position and orthographic size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DatosTacoApp
{
    public static Usuario usuario { get; set; }
    public static Taqueria taqueriaActual { get; set; }
    public static List<Taqueria> taqueriasBusqueda { get; set; }
    public static Comentario comentarioActual { get; set; }
    public static List<Comentario> comentariosTaqueria { get; set; }
    public static Zoom zoom { get; set; }
    public static string textoBusqueda { get; set; }
    public static List<string> minis { get; set; }
    public static Filtro filtroBusqueda { get; set; }
    public static bool actualizarMarkers { get; set; }
    public static bool actualizarMarkersFiltro { get; set; }
    public static GameObject mapa { get; set; }

    public static void Iniciar()
    {
        if (usuario == null)
        {
            usuario = new Usuario();
        }

        if (taqueriaActual == null)
        {
            taqueriaActual = new Taqueria();
        }

        if (taqueriasBusqueda == null)
        {
            taqueriasBusqueda = new List<Taqueria>();
        }

        if (comentarioActual == null)
        {
            comentarioActual = new Comentario();
        }

        if (comentariosTaqueria == null)
        {
            comentariosTaqueria = new List<Comentario>();
        }

        if (zoom == null)
        {
            zoom = new Zoom();
        }

        if (minis == null)
        {
            minis = new List<string>();
        }

        if (textoBusqueda == null)
        {
            textoBusqueda = string.Empty;
        }
    }

    public static void ResetGPS()
    {
        zoom = new Zoom();
    }

    public static void ResetUsuario()
    {
        usuario = new Usuario();
    }

    public static void ResetTaqueria()
    {
        taqueriaActual = new Taqueria();
    }

    public static void ResetTaquerias()
    {
        taqueriasBusqueda = new List<Taqueria>();
    }

    public static void ResetComentario()
    {
        comentarioActual = new Comentario();
    }

    public static void ResetComentarios()
    {
        comentariosTaqueria = new List<Comentario>();
    }

    /// <summary>
    /// Like the other Iniciar/Reset pairs, a null list stays null here.
    /// </summary>
    public static void ResetMinis()
    {
        if (minis != null)
        {
            minis = new List<string>();
        }
    }

    public static void ResetTextoBusqueda()
    {
        textoBusqueda = string.Empty;
    }

    public static void ResetMapa()
    {
        mapa = null;
    }

    public static void ResetAll()
    {
        ResetGPS();
        ResetUsuario();
        ResetTaqueria();
        ResetTaquerias();
        ResetComentario();
        ResetComentarios();
        ResetMinis();
        ResetTextoBusqueda();
        ResetMapa();
    }

    /// <summary>
    /// Scans the whole list without stopping, so with duplicate ids the last match wins. When no id
    /// matches, taqueriaActual is left unchanged.
    /// </summary>
    public static void BuscarTaqueria(int idTaqueria)
    {
        foreach(Taqueria t in taqueriasBusqueda)
        {
            if(t.idTaqueria == idTaqueria)
            {
                taqueriaActual = t;
            }
        }
    }

    public static void ActualizarDistanciaTaquerias()
    {
        ActualizarDistanciaTaquerias(taqueriasBusqueda);
    }

    public static void ActualizarDistanciaTaquerias(List<Taqueria> taquerias)
    {
        // Degree-to-radian and radian-to-degree factors (π/180 and 180/π).
        double M_PI = 0.01745329;
        double M_1_PI = 57.29577951;

        // Nothing is updated unless Servicios.GPS() returns true; the previous distances then
        // remain.
        if (Servicios.GPS())
        {
            foreach (Taqueria t in taquerias)
            {
                // A place whose coordinates fail to parse is skipped and keeps its previous
                // distance.
                try
                {
                    // Coordinates are stored as strings and parsed with the invariant culture, so
                    // a dot decimal separator works under any device locale.
                    double longitud2 = double.Parse(t.longitud, System.Globalization.CultureInfo.InvariantCulture);
                    double latitud2 = double.Parse(t.latitud, System.Globalization.CultureInfo.InvariantCulture);

                    double longitud = longitud2 - Input.location.lastData.longitude;
                    // Spherical law of cosines: acos gives the central angle, which is converted
                    // to degrees and then to km at 111.302 per degree. Example: two points one
                    // degree of latitude apart on the same meridian give dist 1, so 111.302 km and
                    // t.distancia 111302.
                    double acosValue = Math.Sin(latitud2 * M_PI) * Math.Sin(Input.location.lastData.latitude * M_PI) 
                                     + Math.Cos(latitud2 * M_PI) * Math.Cos(Input.location.lastData.latitude * M_PI) * Math.Cos(longitud * M_PI);
                    double dist = Math.Acos(acosValue) * M_1_PI;
                    double distMillas = dist * 69.16;
                    double distKML = dist * 111.302; /* 111.302 = 1 degree of arc on a great circle of the earth */

                    // Stored as whole metres, truncated toward zero.
                    int distInt = (int)(distKML * 1000);
                    t.distancia = distInt;

                }
                catch (Exception)
                {
                }
            }
        }
    }

    public static void GuardarDatosCamara(Vector3 posCam, float size)
    {
        zoom.posCam = posCam;
        zoom.sizeCam = size;
    }

    public static void CargarDatosCamara()
    {
        // Restores the camera only when a size has been saved; a sizeCam of 0 leaves the camera as
        // it is.
        if (zoom.sizeCam != 0)
        {
            Camera.main.transform.position = zoom.posCam;
            Camera.main.orthographicSize = zoom.sizeCam;
        }
    }
}
