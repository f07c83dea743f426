/*
 * Checks buying through PayControll under the anti-addiction rules. The constructor subscribes to
 * the store's static events and to the log. It records them in one ordered list, with the
 * "[Dialog]" log lines interleaved between store events. Begin sets the platform variable before
 * the store is created, starts the anti-addiction system and sets the player's age and spent
 * amount. Dispose undoes every subscription and destroys both objects so the next test builds them
 * anew.
 */
using System;
using System.Collections.Generic;
using com.taptap.license.v2;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class PurchaseTests : IDisposable
	{
		readonly GameHost host;
		readonly List<string> events = new List<string>();
		readonly List<string> logs = new List<string>();
		readonly Application.LogCallback onLog;
		PayControll iap;

		public PurchaseTests(GameHost host)
		{
			this.host = host;
			// logs keeps every message, and events also takes the dialog lines so their order
			// against store events can be checked.
			onLog = (message, stack, type) => { logs.Add(message); if (message.StartsWith("[Dialog]")) events.Add(message); };
			Application.logMessageReceived += onLog;
			PayControll.On_ProductBuyReady += OnReady;
			PayControll.On_ProductBuyFail += OnFail;
			PayControll.On_ProductBuyComplete += OnComplete;
		}

		public void Dispose()
		{
			Application.logMessageReceived -= onLog;
			PayControll.On_ProductBuyReady -= OnReady;
			PayControll.On_ProductBuyFail -= OnFail;
			PayControll.On_ProductBuyComplete -= OnComplete;
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
			if (GUIControl.IsWindowShow(ScreenName.AntiAddictionWarningWindow))
			{
				GUIControl.CloseWindow(ScreenName.AntiAddictionWarningWindow);
			}
			if (iap != null)
			{
				UnityEngine.Object.DestroyImmediate(iap.gameObject);
			}
			AntiAddictionSystem.Instance.CleanAllInfo();
			AntiSaveSystem.HasAgreePrivacy = true;
			UnityEngine.Object.DestroyImmediate(AntiAddictionSystem.Instance.gameObject);
			host.Run(0.1f);
		}

		void OnReady(string id) { events.Add("ready " + id); }
		void OnFail(string id, string error) { events.Add("fail " + id + " " + error); }
		void OnComplete(ProductVO item) { events.Add("complete " + item.id); }

		/// <summary>The platform's store with the anti-addiction system started for a registered player of that age.</summary>
		void Begin(string platform, int age)
		{
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
			PayControll.InitPayControll();
			iap = UnityEngine.Object.FindObjectOfType<PayControll>();
			AntiAddictionSystem.Instance.StartSystem();
			// This stops the scheduled check so it cannot run during the stepped frames.
			AntiAddictionSystem.Instance.CancelInvoke("DelayCheck");
			// The birthday is today less age years and one day, so the player has just turned that
			// age; e.g. age 12 means twelve full years.
			AntiSaveSystem.BirthDay = DateTime.Now.Date.AddYears(-age).AddDays(-1).ToString("yyyy-MM-dd");
			AntiSaveSystem.PayAmount = 0;
		}

		[Fact]
		public void APurchaseOverTheMinorsCapIsRefusedBeforeTheStore()
		{
			Begin("Android", 7);
			PayControll.BuyProduct("coin");
			// The only event is the failure with the cap message, and there is no "ready", so the
			// refusal comes before the store is asked.
			Assert.Equal(new[] { "fail coin 超过防沉迷支付限额" }, events);
			Assert.True(GUIControl.IsWindowShow(ScreenName.AntiAddictionWarningWindow));
		}

		[Theory]
		[InlineData("Android", true)]
		[InlineData("IPhonePlayer", false)]
		public void TheStoreAnswersUnpaidAndNothingIsRecorded(string platform, bool googlePlay)
		{
			Begin(platform, 12);
			PayControll.BuyProduct("coin");
			// The expected order is "ready", a dialog opening, the store's "unpaid" failure and
			// then the dialog closing. Only the Android store writes its log line.
			Assert.Equal("ready coin", events[0]);
			Assert.StartsWith("[Dialog] ", events[1]);
			Assert.Equal(new[] { "fail coin unpaid", "[Dialog] closed" }, events.GetRange(2, events.Count - 2));
			Assert.Equal(0, AntiSaveSystem.PayAmount);
			Assert.Equal(googlePlay, logs.Contains("GooglePlay BuyProduct：coin"));
		}

		[Fact]
		public void ACompletedPurchaseRecordsItsAmountForAMinor()
		{
			Begin("Android", 12);
			PayControll.BuyProduct("coin");
			// Only the test answers paid, as the store's message would.
			iap.gameObject.SendMessage("ProductBuyComplete", "coin");
			Assert.Equal("complete coin", events[events.Count - 1]);
			// The completed "coin" adds 600 to the amount counted against a minor's cap.
			Assert.Equal(600, AntiSaveSystem.PayAmount);
		}

		[Fact]
		public void TheEditorChoosesNoStoreAndNothingIsRecorded()
		{
			Begin("WindowsEditor", 30);
			PayControll.BuyProduct("coin");
			Assert.Empty(events);
			Assert.Equal(0, AntiSaveSystem.PayAmount);
		}

		[Fact]
		public void TheLicenceIsRefusedAndADlcIsNotPurchased()
		{
			// A query before initDLCManager throws. After it, the query and the purchase each
			// report once for "dlc", and the licence callback never fires.
			Assert.Throws<ArgumentException>(() => TapLicense.INSTANCE.queryDLC("dlc"));
			bool licensed = false;
			TapLicense.INSTANCE.checkLicense(() => licensed = true);
			List<DLCResult> results = new List<DLCResult>();
			TapLicense.INSTANCE.initDLCManager(r => results.Add(r));
			TapLicense.INSTANCE.queryDLC("dlc");
			TapLicense.INSTANCE.purchaseDLC("dlc");
			host.Run(0.5f);
			Assert.False(licensed);
			Assert.Equal(2, results.Count);
			Assert.All(results, r => Assert.Equal("dlc", r.sku));
			Assert.All(results, r => Assert.Equal(0, r.code));
		}
	}
}
