/*
 * Defines the data for one order line and the components that present an order. OrderTaco
 * describes one line and tests a served taco against it; a soda line is stored as a line whose
 * meat is SybeFen. OrderChangeImage draws one cell of an order row. It reads the order held by the
 * parent OrderViewer, or the single line of the Time Attack order, and runs when BroadcastMessage
 * calls ChangeImage.
 */
using UnityEngine;

[System.Serializable]
public class OrderTaco {
	public int quantity;
	public IngredientType meat;
	public bool hasVegetable;
	public bool hasChile;
	public IngredientType chile;
	
	/// <summary>
	/// The meat and vegetable flags must match exactly. The chile test passes when neither the line
	/// nor the taco has chile, or when the taco's chile value equals the line's.
	/// </summary>
	public bool CheckTaco (Taco taco) {
		return taco.meat == meat &&
			((! hasChile && taco.hasChile == hasChile) || taco.chile == chile) &&
				taco.hasVerdura == hasVegetable;
	}
	
	/// <summary>
	/// A soda line is stored as an OrderTaco whose meat is SybeFen, so it is not a real taco
	/// line.
	/// </summary>
	public bool CheckSybeFen () {
		return meat == IngredientType.SybeFen;
	}
}

/// <summary>
/// Plays a one-time slide-in when the object starts, using the tween settings exposed below.
/// </summary>
public class OrderAppearAnimation : MonoBehaviour {

	public float distance = 100f;
	public float time = 0.5f;
	/// <summary>
	/// Passed to iTween as the easetype, so each instance can use its own curve.
	/// </summary>
	public iTween.EaseType ease = iTween.EaseType.easeInBack;
	// Use this for initialization
	void Start () {
		// Runs once on start. It slides in from distance units above, in local space, to the
		// position it was given.
		iTween.MoveFrom(gameObject, iTween.Hash(
			"y", distance,
			"islocal", true,
			"time", time,
			"easetype", ease
		));
	}
}

/// <summary>
/// Fills one cell of an order row. ingredientMe picks what the cell shows: the taco count text, or
/// the meat, chile or onion sprite.
/// </summary>
public class OrderChangeImage : MonoBehaviour {
	public LocalTypeIngredient ingredientMe;
	/// <summary>
	/// Only used in CareerSummer, where each count cell exists twice. The wet mesh shows the
	/// quantity only on wet notes, and the normal mesh shows it only on dry ones.
	/// </summary>
	public bool isWetMesh;
	
	private TextMesh orderMesh;
	private Renderer rendererMe;
	private Sprite_TM sprite;
	private OrderViewer orderViewer;
	
	
	
	private int rowIndex;
	/// <summary>
	/// First meat sprite index. The sprite index is indexCarne plus the meat value minus 1, so a
	/// meat value of 3 selects 9.
	/// </summary>
	int indexCarne = 7;
	/// <summary>
	/// Chile sprites use indexChile plus the chile value minus 6, so a chile value of 7 selects 12.
	/// </summary>
	int indexChile = 11;
	
	
	/// <summary>
	/// Wet-note equivalents of the indices above, used only in CareerSummer when the order is a wet
	/// note.
	/// </summary>
	int indexCarneWet = 30;
	int indexChileWet = 34;
	int indexOnion = 23;
	int indexOnionWet = 36;
	
	
	public AtlasAsset ingredientesAtlas;
	public AtlasAsset sybeFenAtlas;
	public AtlasAsset sybeFenAtlasZero;
	public Material hd;
	public Material chiva;
	public Material chivaZero;
	
	
	public float hdWidht = 93.33334f;
	public float hdheight = 76f;
	
	public float chivaWidht = 55f;
	public float chivaheight = 90f;
	
	/// <summary>
	/// Outside Time Attack the cell reads its order from the OrderViewer two levels up, so it must
	/// sit under a row object inside the viewer.
	/// </summary>
	void Start () {
		if(GameManager.current.mode != GameMode.TimeAttack)
		{
			orderViewer = transform.parent.parent.
						GetComponent(typeof(OrderViewer)) as OrderViewer;
		}
		
		
		rowIndex = int.Parse(transform.parent.name) -1;
		
		// The carne, chiles and cebolla cases fall through to fetch the renderer and sprite.
		// numTacos only needs the TextMesh.
		switch(ingredientMe)
		{
			case LocalTypeIngredient.numTacos:
				orderMesh = GetComponent(typeof(TextMesh)) as TextMesh;
				break;
			case LocalTypeIngredient.carne:
				
			case LocalTypeIngredient.chiles:
				
			case LocalTypeIngredient.cebolla:
				rendererMe = GetComponent(typeof(Renderer)) as Renderer;
				sprite = GetComponent(typeof(Sprite_TM)) as Sprite_TM;
				break;	
		}		
	}
	
	
	
	//El método encargado de cambiar cada maldita Mesh de la orden waaaaaaa
	//a no ser que sea el modo time attack, entonces sólo dejar como esta xD
	void ChangeImage()
	{
		// Runs by name through BroadcastMessage from OrderViewer.EnabledOrderViewer and
		// OrderTimeAttack.Start.
		if(GameManager.current.mode != GameMode.TimeAttack)
		{
			// The length check guards the index. For an order with two lines, row index 2 gives
			// false, and the cell is blanked or hidden.
			bool ordenesExist = (orderViewer.order.tacos.Length > rowIndex && orderViewer.order.tacos[rowIndex].quantity > 0);
			switch(ingredientMe)
			{
				
			case LocalTypeIngredient.numTacos:	
				if(ordenesExist)
				{
					if(GameManager.current.mode == GameMode.CareerSummer)
					{
						if(orderViewer.order.isWetNote)
						{
							if(isWetMesh)
							{
								orderMesh.text = orderViewer.order.tacos[rowIndex].quantity + "";
							}
							else
							{
								orderMesh.text = "";
							}
						}
						else
						{
							if(isWetMesh)
							{
								orderMesh.text = "";
							}								
							else
							{
								orderMesh.text = orderViewer.order.tacos[rowIndex].quantity + "";
							}
						}
					}
					else
					{
						orderMesh.text = orderViewer.order.tacos[rowIndex].quantity + "";	
					}
					
				}
				else
				{
					orderMesh.text = "";
				}
				break;
			
			case LocalTypeIngredient.carne:
				if(ordenesExist)
				{			
					if(GameManager.current.mode == GameMode.CareerSummer)
					{
						// A wet note swaps in the wet sprite range, which uses the same offset
						// arithmetic as the normal range.
						if(orderViewer.order.isWetNote)
							sprite.uvIndex = indexCarneWet + (int)orderViewer.order.tacos[rowIndex].meat - 1;
						else 
							sprite.uvIndex = indexCarne + (int)orderViewer.order.tacos[rowIndex].meat - 1;
						
					}
					else
					{
						if(GameManager.current.mode == GameMode.CareerClasico)
						{

							// Soda lines replace the material, atlas and size. SwitchTexture on
							// the object named SybeFen picks between the two soda atlases, and 1
							// selects sybeFenAtlas.
							if(orderViewer.order.tacos[rowIndex].meat == IngredientType.SybeFen)
							{
								int chivaTex = GameObject.Find("SybeFen").GetComponent<SwitchTexture>().getSettedChivaTex();

								if(chivaTex == 1)
								{
									//HAY QUE SWITCHEAR LA TEXTURA
									gameObject.renderer.material = chiva;
									sprite.width = chivaWidht;
									sprite.height = chivaheight;
									sprite.atlas = sybeFenAtlas;
									sprite.uvIndex = 0;	
																
								}
								else
								{
									
									gameObject.renderer.material = chivaZero;
									sprite.width = chivaWidht;
									sprite.height = chivaheight;
									sprite.atlas = sybeFenAtlasZero;
									sprite.uvIndex = 0;		
								}									
							}
							else
							{
								// Restores the normal material, atlas and size, because the same
								// cell may have shown a soda sprite for a previously opened order.
								gameObject.renderer.material = hd;
								sprite.width = hdWidht;
								sprite.height = hdheight;
								sprite.atlas = ingredientesAtlas;
								sprite.uvIndex = indexCarne + (int)orderViewer.order.tacos[rowIndex].meat - 1;
							}
							
							// Only this branch calls Reload, since only here can the atlas,
							// material or size change.
							sprite.Reload();							
						}
						else
						{
							sprite.uvIndex = indexCarne + (int)orderViewer.order.tacos[rowIndex].meat - 1;
						}
						
						
					}
					rendererMe.enabled = true;	
					
				}
				else
				{
					rendererMe.enabled = false;
				}
				break;
				
			case LocalTypeIngredient.chiles:
				// The chile cell is hidden when the row is empty or the line has no chile.
				if(ordenesExist && orderViewer.order.tacos[rowIndex].hasChile)
				{
					if(GameManager.current.mode == GameMode.CareerSummer)
					{
						if(orderViewer.order.isWetNote)
							sprite.uvIndex = indexChileWet + (int)orderViewer.order.tacos[rowIndex].chile - 6;
						else
							sprite.uvIndex = indexChile + (int)orderViewer.order.tacos[rowIndex].chile - 6;
					}
					else
					{
						sprite.uvIndex = indexChile + (int)orderViewer.order.tacos[rowIndex].chile - 6;
					}
					rendererMe.enabled = true;	
				}
				else
				{
					rendererMe.enabled = false;	
				}
				break;
			case LocalTypeIngredient.cebolla:
				if(ordenesExist && orderViewer.order.tacos[rowIndex].hasVegetable)
				{
					// Outside CareerSummer the onion keeps its current sprite index, and only its
					// visibility changes.
					if(GameManager.current.mode == GameMode.CareerSummer)
					{
						if(orderViewer.order.isWetNote)		
							sprite.uvIndex = indexOnionWet;
					else
							sprite.uvIndex = indexOnion;	
					}
					
					rendererMe.enabled = true;	
				}
				else
				{
					rendererMe.enabled = false;	
				}
				break;
			}
		}
		else
		{
			switch(ingredientMe)
			{
				case LocalTypeIngredient.numTacos:
					orderMesh.text = OrderTimeAttack.current.order.tacos[0].quantity + "";
					break;
				case LocalTypeIngredient.carne:
					sprite.uvIndex = indexCarne + (int)OrderTimeAttack.current.order.tacos[0].meat - 1;
					rendererMe.enabled = true;
					break;
				case LocalTypeIngredient.chiles:
					if(OrderTimeAttack.current.order.tacos[0].hasChile)
					{
						sprite.uvIndex = indexChile + (int)OrderTimeAttack.current.order.tacos[0].chile - 6;
						rendererMe.enabled = true;
					}
					else
					{
						rendererMe.enabled = false;
					}
					break;
				case LocalTypeIngredient.cebolla:
					if(OrderTimeAttack.current.order.tacos[0].hasVegetable)
					{
						rendererMe.enabled = true;
					}
					else
					{
						rendererMe.enabled = false;
					}
					break;
			}
		}
	}
}
