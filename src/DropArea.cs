using UnityEngine;

[AddComponentMenu("Tacos/Drop Area")] 
public class DropArea : MonoBehaviour {
	
	//Escala del rectangulo que detecta un drop
	public Rect area;	
	public Rect aux; //Para dibujar correctamente la caja de colision
	//Indica si un drag Entro al rectangulo que detecta un drop (solo informativo)
	public bool dragAbove;
	
	public AudioClip dropSnd;	
	void Start ()
	{
		// Publishes before scaling. The manager keeps the reference, so it later sees the scaled
		// rect.
		EventRouter.Publish("NewDropArea", this);
		
		//Corrige el rectangulo de colision en diferentes resoluciones
		area.x = (area.x * Screen.width) / 960;
		area.y = (area.y * Screen.height) / 640;
		
		area.height = (area.height * Screen.height) / 640;
		area.width = (area.width * Screen.width) / 960;
		
		
	}
	
	//Dibuja el rectangulo de colision y su especificaciones
	//(No olvidar que unity trabaja con x, -y)
	void OnGUI ()
	{
        if ((GameManager.current && !GameManager.current.debug) || !Application.isEditor)		
			return;
        aux = area;
        aux.x = Screen.width * 0.5f + aux.x;
        // Moves the centre-based area into GUI coordinates, with y flipped and lifted by half the
        // height.
        aux.y = Screen.height * 0.5f - aux.y - aux.height/2;
        if (dragAbove)
            GUI.Box(aux, "Above\nx=" + area.x + "\ny=" + area.y + "\nwidth=" + area.width + "\nheight=" + area.height);
        else
            GUI.Box(aux, " \nx=" + area.x + "\ny=" + area.y + "\nwidth=" + area.width + "\nheight=" + area.height);
	}
	
	//Notifica el Drop al script asociado
	public void DropReceived(Drag drag)
	{
		// OnDrop goes out even when no clip is set or sound is off.
		SendMessage("OnDrop", drag, SendMessageOptions.DontRequireReceiver);
		if (dropSnd && GameSettings.IsSoundFX)
			AudioSource.PlayClipAtPoint(dropSnd,Camera.main.transform.position);			
	}
}
