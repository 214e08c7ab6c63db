using UnityEngine;

public class Mapa : MonoBehaviour {

    /// <summary>
    /// Reference to the instance created here; it stays unset when a map already exists under
    /// MainTacoApp.
    /// </summary>
    private GameObject mapa;
    public GameObject map;

	// Use this for initialization
    void Awake()
    {
        //Para que no aparezca el mapa al regresar a la escena, verifico si existe alguna instancia..
        if (!GameObject.Find("MainTacoApp(Clone)/Map(Clone)"))
        {
            //Si no existe alguna creo una...
            mapa = Instantiate(map, transform.position, Quaternion.identity) as GameObject;

            //Se asigna como hijo del objeto con tag MainTacoApp
            mapa.transform.parent = GameObject.FindGameObjectWithTag("MainTacoApp").transform;
        }
    }
}
