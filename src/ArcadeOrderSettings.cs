using UnityEngine;

/// <summary>
/// On the Order Manager of Arcade: the stages that ConfiguracionEscenario fills from the Arcade
/// lines. OrderManager sends UpdateModules before it sets up each order.
/// </summary>
public class ArcadeOrderSettings : MonoBehaviour {

	public OrderModule[] modules;

	void UpdateModules () {
		OrderManager orderManager = GetComponent(typeof(OrderManager)) as OrderManager;
		foreach(OrderModule module in modules) {
			if(orderManager.orderCount >= module.minOrders && orderManager.orderCount <= module.maxOrders) {
				orderManager.numberTacos = module.numberTacos;
				orderManager.numberIngredients = module.numberIngredients;
				orderManager.additianalTacos = Mathf.Min((orderManager.orderCount - module.minOrders) / module.ordersPerLevel, module.usesPerLevel) * module.tacosPerLevel;
			}
		}
	}
}
