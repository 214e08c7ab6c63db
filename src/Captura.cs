/*
 * Holds a screen capture shared between scenes as raw bytes plus a size; GetString writes the
 * bytes as dash-separated hex pairs with BitConverter, and SetString parses that format back, so
 * "0A-FF" becomes {10, 255}.
 */
using UnityEngine;

public static class Captura
{
    public static byte[] bytes { get; set; }
    public static int width { get; set; }
    public static int height { get; set; }

    public static void SetString(string str)
    {
        string[] hexValuesSplit = str.Split('-');
        bytes = new byte[hexValuesSplit.Length];
        for (int i = 0; i < hexValuesSplit.Length; i++)
        {
            //toByte
            bytes[i] = System.Convert.ToByte(hexValuesSplit[i], 16);
        }
    }

    public static string GetString()
    {
        return System.BitConverter.ToString(bytes);
    }

    public static void ResetCaptura()
    {
        bytes = null;
        width = 0;
        height = 0;
    }


}
