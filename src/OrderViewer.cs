/*
 * Shows one order in a large view. Opening a different order moves the viewer into place, pushes
 * the order manager to z -16, sets the texture and emission color, and broadcasts ChangeImage so
 * the cells redraw. Opening the same order again, or touching the viewer, raises ViewerTouched and
 * restores both positions.
 */
using UnityEngine;

public class OrderViewer : MonoBehaviour {
	
	public Order order;
	
	public event OrderManager.OrderDelegate ViewerTouched;
	
	public AudioClip orderOpenSnd;
	private Renderer ordenGrandeTexture;
	private Vector3 initialPosition;
	private Vector3 finalPosition;
	
	private Vector3 initialPositionOrder;
	private Vector3 finalPositionOrder;
	
	public Texture wetTexture;
	public Texture normalTexture;
	
	void Start () {
		ordenGrandeTexture = transform.Find("Orden grande").GetComponent(typeof(Renderer)) as Renderer;
		
		initialPosition = transform.position;
		// The viewer starts parked at z 200, its closed position.
		finalPosition = new Vector3 (initialPosition.x, initialPosition.y, 200);
		transform.position = finalPosition;
		
		initialPositionOrder = GameManager.current.OrderManager.transform.position;
		finalPositionOrder = new Vector3 (initialPositionOrder.x, initialPositionOrder.y, -16);
	}
	
	void Update () {
	
	}
	
	public void EnabledOrderViewer (Order orderAux) {
		if (order == orderAux) {
			OnTouchDown();
		} else {
			GameManager.current.OrderManager.transform.position = finalPositionOrder;
			transform.position = initialPosition;
			
			order = orderAux;
			
			if(GameManager.current.mode == GameMode.CareerSummer)
			{
				if(order.isWetNote)
				{
					// The wet or normal texture is only swapped in CareerSummer.
					ordenGrandeTexture.material.SetTexture("_MainTex", wetTexture);
				}
				else
				{
					ordenGrandeTexture.material.SetTexture("_MainTex", normalTexture);
				}
			}

			ordenGrandeTexture.material.SetColor("_Emission", order.color);
			
			BroadcastMessage("ChangeImage");
			
			if(orderOpenSnd != null && GameSettings.IsSoundFX) {
				AudioSource.PlayClipAtPoint(orderOpenSnd, Camera.main.transform.position);
			}
		}
	}
	
	public void OnTouchDown () {
		if(ViewerTouched != null) {
			ViewerTouched();
		}
		
		GameManager.current.OrderManager.transform.position = initialPositionOrder;
		// Clearing the order means the next request for any order opens it rather than closing.
		order = null;
		transform.position = finalPosition;
	}
}
