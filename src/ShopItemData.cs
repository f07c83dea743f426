namespace Game.Scripts.IAP.data
{
	/// <summary>
	/// A store product as the shop shows it: its id and the store's formatted price (null until the
	/// store reports one).
	/// </summary>
	public class ShopItemData
	{
		public string productId;
		public string formatPrice;
	}
}
