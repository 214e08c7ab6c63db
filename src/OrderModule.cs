/// <summary>
/// One stage of Arcade: from order minOrders to maxOrders the OrderManager draws its tacos and
/// ingredients with these weights, and every ordersPerLevel orders (at most usesPerLevel times) an
/// order asks for tacosPerLevel more tacos.
/// </summary>
[System.Serializable]
public class OrderModule {
	public int minOrders;
	public int maxOrders;
	public int[] numberTacos = new int[8];
	public int[] numberIngredients = new int[3];
	public int usesPerLevel;
	public int ordersPerLevel;
	public int tacosPerLevel;
}
