/*
 * Forwards each OnGUI pass to the Reporter on the same object, looked up once in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter;
	
	private void Awake()
	{
		reporter = gameObject.GetComponent<Reporter>();
	}
	
	private void OnGUI()
	{
		reporter.OnGUIDraw();
	}
}
