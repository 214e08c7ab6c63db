using UnityEngine;

public class SwitchTexture : MonoBehaviour {

	public Texture texZero;
	public Texture texNormal;

	private int randomChivaTex;

	// Use this for initialization
	void Start () {
		if(gameObject.name == "SybeFen")
		{
			if(getSettedChivaTex() == 1)
			{
				gameObject.renderer.material.mainTexture = texNormal;
			}else{
				gameObject.renderer.material.mainTexture = texZero;
			}
		}else{
			// Copies the SybeFen object's pick, which is made here if that Start has not run yet.
			int texture = GameObject.Find("SybeFen").GetComponent<SwitchTexture>().getSettedChivaTex();
			if(texture == 1)
			{
				gameObject.renderer.material.mainTexture = texNormal;
			}else{
				gameObject.renderer.material.mainTexture = texZero;
			}
		}
	}
	
	public int getSettedChivaTex()
	{
		// Picked on the first call, whichever Start asks first, so every copy matches. The
		// integer upper bound is exclusive, so this is 1 or 2.
		if(randomChivaTex == 0)
			randomChivaTex = Random.Range(1,3);
		return this.randomChivaTex;
	}
}
