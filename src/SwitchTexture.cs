using UnityEngine;

public class SwitchTexture : MonoBehaviour {

	public Texture texZero;
	public Texture texNormal;

	private int randomChivaTex;

	// Use this for initialization
	void Start () {
		if(gameObject.name == "SybeFen")
		{
			// The integer upper bound is exclusive, so this is 1 or 2.
			randomChivaTex = Random.Range(1,3);
			if(randomChivaTex == 1)
			{
				gameObject.renderer.material.mainTexture = texNormal;
			}else{
				gameObject.renderer.material.mainTexture = texZero;
			}
		}else{
			// Copies the SybeFen object's pick. If that Start has not run yet, this reads 0 and
			// uses texZero.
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
		return this.randomChivaTex;
	}
}
