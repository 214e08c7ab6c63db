/*
 * Forwards a touch to the parent as OnTouch, and ChanceMaterial applies colorChange as the tint of
 * whichever sprite component is present.
 */
using UnityEngine;

public class TouchZombie : MonoBehaviour 
{
	
	public Color colorChange;
	public void OnTouchDown()
	{
		transform.parent.SendMessage("OnTouch");
	}

	public void ChanceMaterial(){
		Sprite_TM sprite =  GetComponent<Sprite_TM>();

		if(sprite!=null){
			sprite.tint = colorChange;
			// Rebuilds the mesh so the new tint reaches the vertex colours.
			sprite.Reload();

		} else {
			AnimatedSprite animatedSprite = GetComponent<AnimatedSprite>();
			animatedSprite.tint = colorChange;
		}
	}
}
