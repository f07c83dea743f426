/*
 * Demo component that starts the anti-addiction system, simulates purchases from an input field
 * and shows the system's state as text, refreshed after each action and every 100 frames.
 */
using UnityEngine;

public class AntiAdictionExample : MonoBehaviour
{

	public UnityEngine.UI.InputField payAmountText;
	public UnityEngine.UI.Text playerInfoText;
	void Start()
	{
		AntiAddictionSystem.Instance.StartSystem();

		UpdatePlayerInfo();
	}

	public void ClickStartSystem()
	{
		AntiAddictionSystem.Instance.StartSystem();
	}


	public void ClickPay()
	{
		int amount = 0;
		// A non-numeric entry fails TryParse and leaves amount at 0, so a zero purchase is checked
		// and recorded.
		int.TryParse(payAmountText.text,out amount);
		if(AntiAddictionSystem.Instance.CheckPayAvailable(amount))
		{
			AntiAddictionSystem.Instance.RecordPayAmount(amount);
			AntiMessageBoard.ShowMessage(string.Format("充值成功，充值金额{0}分",amount),AntiMessageBoard.MessageBoardType.Normal);
			UpdatePlayerInfo();
		}
	}

	void Update()
	{
		// frameCount is an integer, so this holds exactly when it is a multiple of 100.
		if(Mathf.Abs(Time.frameCount % 100) < 0.01f)
		{
			UpdatePlayerInfo();
		}
	}

	public void ClickClean()
	{
		AntiAddictionSystem.Instance.CleanAllInfo();

		UpdatePlayerInfo();
	}

	void UpdatePlayerInfo()
	{
		AntiAddictionSystem a = AntiAddictionSystem.Instance;
		System.Collections.Generic.List<string> ls = new System.Collections.Generic.List<string>();
		ls.Add( string.Format("防沉迷系统是否初始化：{0}", a.HasInit));
		ls.Add( string.Format("当前是否实名制：{0}", a.IsRegistered));
		ls.Add( string.Format("当前是否游客模式：{0}", a.IsGuest));
		ls.Add( string.Format("当前年龄是{0}周岁  是否是成年人：{1}", a.CurrentAge,a.IsAdult));
		ls.Add( string.Format("当前是否是法定节假日：{0}", a.IsHoliday));
		ls.Add( string.Format("当前是否是宵禁时间：{0}", a.IsInLimitTime));
		ls.Add( string.Format("当前剩余可游玩时间：{0}分/{1}分", a.PlayedMinutes,a.AllowPlayMinutes));
		// Amounts are divided by 100 with integer division for display, so a -1 (no limit) shows
		// as 0.
		ls.Add( string.Format("单次消费限制：{0}元  每月消费限制：{1}元", a.CurrentLimitPayAmountOnce/100,a.CurrentLimitPayAmountMonth/100));
		ls.Add( string.Format("当月已经消费{0}元 剩余可消费金额为：{1}元", a.PayAmountMonth / 100, a.RemainPayAmount / 100));
		playerInfoText.text = string.Join("\n\n",ls.ToArray());
	}

}
