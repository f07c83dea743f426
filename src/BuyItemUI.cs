/*
 * Shows one purchasable token pack, and sends the data it last stored through OnClick when the buy
 * button is pressed.
 */
using System;
using UnityEngine;

public class BuyItemUI : BaseObject {
	public Action<BuyItemUIData> OnClick;
	BuyItemUIData data;
	public LocalizationLabel infoText;
	public LocalizationLabel moneyText;
	public void SetData(BuyItemUIData data) {
		this.data = data;
		this.infoText.ChangeText(ConfigManager.GetDialogText(DialogId.coin_hint) + "x" + data.tokenNumber);
		this.moneyText.ChangeText(data.money);
	}
	/// <summary>
	/// Sends whatever SetData last stored, which is null before any SetData call.
	/// </summary>
	public void ClikBuy() {
		OnClick?.Invoke(data);
	}
}
[Serializable]
public class BuyItemUIData {
	public string id;
	public int tokenNumber;
	public string money;
}
