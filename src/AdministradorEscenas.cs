/*
 * Keeps a back-navigation stack of scene names and loads Unity scenes by name through the legacy
 * Application.LoadLevel API. The list starts null, so Iniciar must run before anything pushes or
 * pops. CargarEscena can first push the current scene name, then maps an Escenas value to one of
 * the scene-name constants and loads it. CargarEscenaAtras pops the last pushed name and loads it
 * unless that scene is already open. Reset drops the whole history.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AdministradorEscenas
{
    public const string escenaLogin = "loginScreen";
    public const string escenaWelcome = "welcomeScreen";
    public const string escenaPrincipal = "mainScreenMap";
    public const string escenaBusquedasLista = "mainScreenList";
    public const string escenaPerfil = "userProfileView";
    public const string escenaEditarPerfil = "userInfoEdit";
    public const string escenaRegistrarCuenta = "userRegister";
    public const string escenaTaqueria = "viewTacoPlaceList";
    public const string escenaTaqueriaMapa = "viewTacoPlaceMap";
    public const string escenaCercanas = "newTacoPlaceWarning";
    public const string escenaRegistrarTaqueria = "newTacoPlace";
    public const string escenaTomarFoto = "newSnapScreen";
    public const string escenaTacoMaster = "Main menu 4G";

    /// <summary>
    /// Used as a stack: SetEscena appends and GetEscena removes from the end, so the most recently
    /// saved scene comes back first.
    /// </summary>
    public static List<string> escenas { get; set; }

    public static void Iniciar()
    {
        // Creates the list only when it is absent, so calling Iniciar again keeps the existing
        // history.
        if (escenas == null)
        {
            escenas = new List<string>();
        }
    }

    public static void SetEscena(string escena)
    {
        escenas.Add(escena);
    }

    /// <summary>
    /// Pops the top entry. With an empty stack it falls back to escenaBusquedasLista and removes
    /// nothing. Example: with history ["loginScreen","mainScreenMap"] it returns "mainScreenMap"
    /// and leaves ["loginScreen"].
    /// </summary>
    public static string GetEscena()
    {
        string escena = string.Empty;
        if (escenas.Count > 0)
        {
            escena = escenas[escenas.Count - 1];
            escenas.RemoveAt(escenas.Count - 1);
        }
        else
        {
            return escenaBusquedasLista;
        }
        return escena;
    }

    public static void GuardarEscena()
    {
        SetEscena(Application.loadedLevelName);
    }

    public static void CargarEscenaAtras()
    {
        string escena = GetEscena();
        // When the popped name equals the open scene, the entry is still consumed but no load
        // happens.
        if (escena != Application.loadedLevelName)
        {
            Application.LoadLevel(escena);
        }
    }

    /// <summary>
    /// The push happens before the load, so the scene being left, not the target, is the one later
    /// returned to.
    /// </summary>
    public static void CargarEscena(Escenas escena, bool guardarEscena)
    {
        if(guardarEscena)
        {
            GuardarEscena();
        }

        switch (escena)
        {
            case Escenas.Login:
                Application.LoadLevel(escenaLogin);
                break;

            case Escenas.RegistrarCuenta:
                Application.LoadLevel(escenaRegistrarCuenta);
                break;

            case Escenas.TomarFoto:
                Application.LoadLevel(escenaTomarFoto);
                break;

            case Escenas.Welcome:
                Application.LoadLevel(escenaWelcome);
                break;

            case Escenas.Principal:
                Application.LoadLevel(escenaPrincipal);
                break;

            case Escenas.BusquedasLista:
                Application.LoadLevel(escenaBusquedasLista);
                break;

            case Escenas.Taqueria:
                Application.LoadLevel(escenaTaqueria);
                break;

            case Escenas.TaqueriasCercanas:
                Application.LoadLevel(escenaCercanas);
                break;

            case Escenas.RegistrarTaqueria:
                Application.LoadLevel(escenaRegistrarTaqueria);
                break;

            case Escenas.Perfil:
                Application.LoadLevel(escenaPerfil);
                break;

            case Escenas.EditarPerfil:
                Application.LoadLevel(escenaEditarPerfil);
                break;

            case Escenas.escenaTaqueriaMapa:
                Application.LoadLevel(escenaTaqueriaMapa);
                break;

            // Any enum value without its own case above lands on the login scene.
            default:
                Application.LoadLevel(escenaLogin);
                break;

        }
    }

    public static void Reload()
    {
        // Reloads the open scene and leaves the history untouched.
        Application.LoadLevel(Application.loadedLevelName);
    }

    public static void Reset()
    {
        escenas = new List<string>();
    }
}
