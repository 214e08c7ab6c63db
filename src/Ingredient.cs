/*
 * Maps ingredient names to IngredientType values and sorts types into meats and sauces, which the
 * order generator uses to place the level's unlocked ingredient.
 */
using UnityEngine;

public class Ingredient : MonoBehaviour {
	
	public const float width = 64f;
	public const float height = 64f;
	
	public const float height4G = 120f;
	public const float width4G = 120f;
	
	public IngredientType type;
	
	/// <summary>
	/// Compares the name against the ToString of enum values 0 through 8, cast from int, and falls
	/// back to Tortilla when none matches.
	/// </summary>
	public static IngredientType GetIngredientWithName (string name) {
		IngredientType rValue = IngredientType.Tortilla;
		for(int i = 0; i < 9; i++)
		{
			IngredientType iTemp = (IngredientType) i;
			
			if(iTemp.ToString() == name)
			{
				rValue = iTemp;
			}
		}
		return rValue;
	}
	
	public static bool IsMeat (IngredientType ingre) {
		return ingre == IngredientType.Bistec ||
				ingre == IngredientType.Chorizo ||
				ingre == IngredientType.Lengua ||
				ingre == IngredientType.Pastor;
	}
	
	public static bool IsSause (IngredientType ingre) {
		return ingre == IngredientType.ChileRojo || ingre == IngredientType.ChileVerde;
	}
}
