// Stands in for the Android in-app-billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). There is no store: nothing is ever bought, and the inventory holds only the
// purchases that a test's own call adds.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	internal static List<GooglePurchase> compras = new List<GooglePurchase>();

	public static void init(string publicKey) { }

	// Answers at once with the purchases that exist.
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.Avisar(new List<GooglePurchase>(compras), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku) { }

	// Tests only.
	internal static void AgregarCompraDePrueba()
	{
		compras.Add(new GooglePurchase { purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
	}
}

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	internal static void Avisar(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo { }
