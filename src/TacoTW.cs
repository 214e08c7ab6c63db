/*
 * Holds a taco's id, its Spanish and English names and a status flag.
 */
using UnityEngine;

/**
 * @class TacoTW
 */
public class TacoTW {
     public int idTaco { get; set; }
    public string Esp { get; set; }
    public string Eng { get; set; }
    public bool estado { get; set; }
}
