// Stands in for Reporter, the outside in-game log viewer: it keeps the Debug.Log lines and draws
// the latest ones when ReporterGUI hands it an OnGUI pass.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	List<string> lineas = new List<string>();

	void Awake() { Motor.AlLog += lineas.Add; }

	public void OnGUIDraw()
	{
		int alto = 20, caben = Screen.height / alto;
		int desde = Mathf.Max(0, lineas.Count - caben);
		for (int i = desde; i < lineas.Count; i++) GUI.Label(new Rect(0, (i - desde) * alto, Screen.width, alto), lineas[i]);
	}
}
