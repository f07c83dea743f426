/*
 * Forwards a click from any bound buy item to one container-level OnClick callback, rewiring each
 * item's handler whenever its data is set.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyContainer : InstanceContainer<BuyItemUI, BuyItemUIData> {
	public Action<BuyItemUIData> OnClick;
	protected override void OnSetData(BuyItemUI item, BuyItemUIData data) {
		base.OnSetData(item, data);
		item.SetData(data);
		item.OnClick = OnClickBuy;
	}

	private void OnClickBuy(BuyItemUIData clickData) {
		OnClick?.Invoke(clickData);
	}
}
