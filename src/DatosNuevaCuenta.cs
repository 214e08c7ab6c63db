/*
 * Static form state for account creation and password change, kept across scene loads. Iniciar
 * fills only the null text fields with empty strings, so calling it again keeps values already
 * typed. Reset blanks the text fields, sets estadoPassword to false and returns estadoCrearCuenta
 * to ResultadoTransaccion.Null.
 */
using UnityEngine;

public static class DatosNuevaCuenta
{
    public static string username { get; set; }
    public static string oldPassword { get; set; }
    public static string password { get; set; }
    public static string repetirPassword { get; set; }
    public static string correo { get; set; }
    public static ResultadoTransaccion estadoCrearCuenta { get; set; }
    public static bool estadoPassword { get; set; }

    public static void Iniciar()
    {
        if(username == null)
        {
            username = string.Empty;
        }

        if(oldPassword == null)
        {
            oldPassword = string.Empty;
        }

        if(password == null)
        {
            password = string.Empty;
        }

        if(repetirPassword == null)
        {
            repetirPassword = string.Empty;
        }

        if(correo == null)
        {
            correo = string.Empty;
        }


    }

    public static void Reset()
    {
        // Reset blanks only the fields that are already non-null and leaves null fields null, so
        // Iniciar is still needed before these are read.
        if (username != null)
        {
            username = string.Empty;
        }

        if (password != null)
        {
            password = string.Empty;
        }

        if (oldPassword != null)
        {
            oldPassword = string.Empty;
        }

        if (repetirPassword != null)
        {
            repetirPassword = string.Empty;
        }

        if (correo != null)
        {
            correo = string.Empty;
        }

        estadoPassword = false;

        // The check only skips a redundant write; the result is Null either way.
        if (estadoCrearCuenta != ResultadoTransaccion.Null)
        {
            estadoCrearCuenta = ResultadoTransaccion.Null;
        }

    }
}
