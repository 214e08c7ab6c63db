/*
 * On touch, spawns a Drag bound to the touching finger at (1000, 1000, 1000). Nothing spawns when
 * the component is disabled. When a crab manager exists and any listed crab point is occupied, it
 * shows damage feedback at hitPosition and plays a sound instead of spawning.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnArea : MonoBehaviour {
	
	public Drag prefab;
	public AudioClip spawnSnd;
	private bool isBlocked;
	
	
	public CrabManager crabMng;
	
	public Vector3 hitPosition;
	
	public List<CrabPoint> crabPointList = new List<CrabPoint>();

	// Use this for initialization
	void Start () {
		crabMng = (CrabManager) FindObjectOfType(typeof( CrabManager));
	}
	
	void OnTouchDown ( int finger) {
		
		isBlocked= false;
		
		if(crabMng != null)
		{
			foreach(CrabPoint cp in crabPointList)
			{
				if(cp.isOccupied)
				{
					isBlocked = true;
				}
			}
			
			if(isBlocked)
			{
				crabMng.ShowDamageFeedback(hitPosition);
				crabMng.PlayRandomSound(false);
			}
		}
		
		if(!enabled || isBlocked) {
			
			
			
			return;
		}
		
		Drag drag = Instantiate(prefab) as Drag;
		
		drag.transform.position = Vector3.one * 1000f;
		drag.fingerId = finger;
		if(spawnSnd != null && GameSettings.IsSoundFX) {
			AudioSource.PlayClipAtPoint(spawnSnd, Camera.main.transform.position);
		}
	}
}
