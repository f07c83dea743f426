/*
 * Tests the anti-addiction rules: registration, the daily play allowance, curfew hours, top-up
 * caps and the warning windows. Some tests run in-process on the shared GameHost; others run
 * separate player processes driven by scripted commands. AntiService starts one local service per
 * test process on the port read from the AntiSetting asset, and every test ensures it is running
 * first. The constructor snapshots the curfew hours and the privacy flag. Dispose puts them back,
 * closes the windows, clears the saved info and destroys the system, so the next test starts with
 * a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Program.Tests
{
	/// <summary>The real-name and holiday service stand-in, started once per test process on the port AntiSetting names.</summary>
	static class AntiService
	{
		/// <summary>
		/// Stays null when Start threw, so a later Ensure tries the port again.
		/// </summary>
		static AntiAddictionServer.Server server;

		public static void Ensure()
		{
			// Test classes can be built in parallel across collections, so the check and the start
			// are done under one lock.
			lock (typeof(AntiService))
			{
				if (server != null)
				{
					return;
				}
				string asset = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "AntiSetting.asset"));
				// The port comes from the first isRealIdUrl value in the asset JSON. Uri reports
				// the scheme's default (80 for http) when no port is written, and a URL ending in
				// ":8080" gives 8080.
				int port = new Uri(Regex.Match(asset, "\"isRealIdUrl\":\\s*\"([^\"]+)\"").Groups[1].Value).Port;
				try
				{
					server = AntiAddictionServer.Server.Start(port);
				}
				catch (HttpListenerException)
				{
					// Another test process already runs it on this port.
				}
			}
		}
	}

	[Collection("Game")]
	public class AntiAddictionTests : IDisposable
	{
		/// <summary>A valid ID number of someone born 2014-01-01 (a minor until 2032).</summary>
		const string MinorId = "11010520140101001X";

		readonly GameHost host;
		readonly int hourMin, hourMax;
		/// <summary>
		/// A field initializer runs before the constructor body, so this captures the privacy flag
		/// before any test changes it.
		/// </summary>
		readonly bool agreed = AntiSaveSystem.HasAgreePrivacy;

		public AntiAddictionTests(GameHost host)
		{
			this.host = host;
			AntiService.Ensure();
			hourMin = AntiSetting.Instance.limitHourMin;
			hourMax = AntiSetting.Instance.limitHourMax;
		}

		public void Dispose()
		{
			AntiSetting.Instance.limitHourMin = hourMin;
			AntiSetting.Instance.limitHourMax = hourMax;
			// The warning window is only closed when it is showing.
			if (GUIControl.IsWindowShow(ScreenName.AntiAddictionWarningWindow))
			{
				GUIControl.CloseWindow(ScreenName.AntiAddictionWarningWindow);
			}
			GUIControl.CloseWindow(ScreenName.AntiAddictionRegister);
			foreach (AntiTimeUI ui in UnityEngine.Object.FindObjectsOfType<AntiTimeUI>())
			{
				UnityEngine.Object.DestroyImmediate(ui.gameObject);
			}
			AntiAddictionSystem.Instance.CleanAllInfo();
			AntiSaveSystem.PayMonth = 0;
			AntiSaveSystem.HasAgreePrivacy = agreed;
			// A fresh system (not started) for the next test.
			UnityEngine.Object.DestroyImmediate(AntiAddictionSystem.Instance.gameObject);
			// A short run lets the destroy and the window closings take effect before the next
			// test.
			host.Run(0.1f);
		}

		/// <summary>
		/// The player process reads its system language from this variable, so the scripted runs
		/// get the Chinese texts that the assertions look for.
		/// </summary>
		static Dictionary<string, string> Chinese()
		{
			return new Dictionary<string, string> { { "UNITY_SYSTEM_LANGUAGE", "ChineseSimplified" } };
		}

		/// <summary>Registers a player of the given age (or a guest, or nobody with age -1) without the service.</summary>
		static void SetPlayer(int age, bool guest = false)
		{
			AntiSaveSystem.IsGuest = guest;
			// The birthday is the given number of years and one more day back, so the player
			// turned that age yesterday and has that age all through the test. An age of -1 stores
			// an empty birthday, which the caps test below treats as no registered player.
			AntiSaveSystem.BirthDay = age < 0 ? "" : DateTime.Now.Date.AddYears(-age).AddDays(-1).ToString("yyyy-MM-dd");
		}

		string WarningText()
		{
			return host.Find("AntiAddictionWarningWindow(Clone)/Scroll/Content").GetComponent<UnityEngine.UI.Text>().text;
		}

		[Fact]
		public void AMinorRegistersThroughTheStartAndTheServiceAndPlayTimeCounts()
		{
			AntiService.Ensure();
			using (PlayerProcess player = new PlayerProcess())
			{
				// The script waits for start-up and prints the tree, then agrees to the privacy
				// window and closes the next one. It confirms a name with a first ID, prints the
				// tree, confirms MinorId, and waits 70 s for the play time to count.
				string output = player.Run("wait 2\ntree\nclick AgreeToggle\nclick Agree\nclick Close\n" +
					"type Name 张三\ntype IdCard 110105201401010011\nclick Confirm\ntree\n" +
					"type IdCard " + MinorId + "\nclick Confirm\nwait 1\ntree\nwait 70\n", Chinese());

				// From the first printed tree on, taken before any registration.
				string first = output.Substring(output.IndexOf("> tree"));
				Assert.Contains("Window AntiAddictionPrivacyWindow", first);
				Assert.Contains("今天是否是节假日", output);
				Assert.Contains("请先完成实名认证", first);
				// A wrong check digit: the error shows and no request is sent.
				string bad = output.Substring(output.IndexOf("> click Confirm"));
				Assert.Contains("Panel/Error text \"请输入正确的身份证号码\"", bad);
				// The request log comes after the last typed ID, so the first ID sent no request.
				Assert.True(output.IndexOf("请求实名制") > output.LastIndexOf("> type IdCard"));
				Assert.Contains("实名认证成功,生日：2014-01-01 是否成年：False", output);
				string last = output.Substring(output.LastIndexOf("> tree"));
				Assert.Contains("您已完成实名认证。根据国家相关规定，每日22时至次日8时无法进行游戏", last);
				// The two-space indent in the tree puts Child/Content directly under the
				// AntiTimeUI layer.
				Assert.Contains("Layer AntiTimeUI(Clone)\n  Child/Content text \"已游戏0/", last);
				// Four steps of 15 s in 70 s, saved through PlayerPrefs.
				string prefs = File.ReadAllText(Path.Combine(player.DataPath, "PlayerPrefs.json"));
				Assert.Contains("\"AntiAddiction_PlaySeconds\": 60", prefs);
				Assert.Contains("\"AntiAddiction_BirthDay\": \"2014-01-01\"", prefs);
			}
		}

		[Theory]
		[InlineData(false, "已用完")]
		[InlineData(true, "每日0时至次日24时不得为未成年人提供游戏服务")]
		public void TimeUpOrCurfewOpensItsWarningAndClosingItQuits(bool curfew, string text)
		{
			AntiService.Ensure();
			using (PlayerProcess player = new PlayerProcess())
			{
				// A copy of Resources whose curfew covers every hour, or none.
				string resources = Path.Combine(player.DataPath, "Resources");
				// Each file keeps its path relative to Resources, and its folders are created
				// first, so the copy has the same layout.
				foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*", SearchOption.AllDirectories))
				{
					string to = Path.Combine(resources, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), file));
					Directory.CreateDirectory(Path.GetDirectoryName(to));
					File.Copy(file, to);
				}
				string asset = Path.Combine(resources, "AntiSetting.asset");
				// Min 0 with max 24 puts every hour in the curfew; min 24 with max 0 puts none in
				// it. Replace only changes the text if the asset holds exactly the default values
				// written here.
				File.WriteAllText(asset, File.ReadAllText(asset).Replace("\"limitHourMin\": 22", curfew ? "\"limitHourMin\": 0" : "\"limitHourMin\": 24")
					.Replace("\"limitHourMax\": 8", curfew ? "\"limitHourMax\": 24" : "\"limitHourMax\": 0"));
				// A registered minor with 10 s of today's allowance left (none played in the curfew case).
				int played = curfew ? 0 : (AntiAddictionServer.Server.IsHoliday(null) == "1" ? 180 : 90) * 60 - 10;
				// On a workday this stores 90 * 60 - 10 = 5390 seconds. The holiday answer is
				// asked the same way as the player will ask it, so both agree on 180 or 90
				// minutes.
				File.WriteAllText(Path.Combine(player.DataPath, "PlayerPrefs.json"), "{ \"AntiAddiction_BirthDay\": \"2014-01-01\", " +
					"\"AntiAddiction_PlayDay\": \"" + DateTime.Now.ToString("yyyy-MM-dd") + "\", \"AntiAddiction_PlaySeconds\": " + played + ", \"AntiAddiction_HasAgreePrivacy\": 1 }");
				Dictionary<string, string> env = Chinese();
				// Points the player at the edited copy instead of the built-in Resources.
				env["UNITY_RESOURCES_PATH"] = resources;

				// In the time-up case the first warning is closed. The next 15 s step then passes
				// the 10 s that were left, so the time-up warning opens by 16 s.
				string output = player.Run((curfew ? "wait 2\n" : "wait 2\nclick Close\nwait 16\n") + "tree\nclick Close\ntree\n", env);

				string tree = output.Substring(output.IndexOf("> tree"));
				Assert.Contains("Window AntiAddictionWarningWindow", tree);
				Assert.Contains(text, tree);
				// Only one tree was printed: closing the warning ended the player before the
				// second tree command ran.
				Assert.Equal(output.IndexOf("> tree"), output.LastIndexOf("> tree"));
				Assert.Contains("Player ended", output);
			}
		}

		[Theory]
		[InlineData(-1, false, 0, 100, true, null)]
		[InlineData(-1, false, 0, 100, false, null)]
		[InlineData(12, true, 0, 100, false, null)]
		[InlineData(5, false, 0, 600, false, "未满8周岁的用户不得提供游戏充值服务。")]
		[InlineData(12, false, 0, 5000, true, null)]
		[InlineData(12, false, 0, 5001, false, "8周岁以上未满16周岁的用户，单次充值金额不得超过50元人民币。")]
		[InlineData(12, false, 18000, 2000, true, null)]
		[InlineData(12, false, 18000, 2001, false, "每月充值金额累计不得超过200元人民币。")]
		[InlineData(16, false, 0, 10000, true, null)]
		[InlineData(18, false, 50000, 100000, true, null)]
		public void TopUpsFollowTheAgeCaps(int age, bool guest, int paid, int amount, bool allowed, string window)
		{
			// The first case: before the system starts nothing is capped.
			bool start = !(age == -1 && allowed);
			AntiAddictionSystem system = AntiAddictionSystem.Instance;
			if (start)
			{
				system.StartSystem();
				// Stops the delayed check that would open its own warning window. Only the top-up
				// refusal can then show the window checked below.
				system.CancelInvoke("DelayCheck");
			}
			SetPlayer(age, guest);
			AntiSaveSystem.PayAmount = paid;

			// Amounts are in hundredths of a yuan. For age 12, 5000 passes and 5001 is refused by
			// the per-top-up cap; with 18000 already paid, 2000 reaches 20000 and passes, while
			// 2001 passes the monthly cap and is refused.
			Assert.Equal(allowed, system.CheckPayAvailable(amount));
			host.Run(0.1f);
			Assert.Equal(window != null, GUIControl.IsWindowShow(ScreenName.AntiAddictionWarningWindow));
			if (window != null)
			{
				Assert.Contains(window, WarningText());
			}
			if (allowed)
			{
				system.RecordPayAmount(amount);
				// Only minors' top-ups count towards the month.
				Assert.Equal(age >= 18 ? paid : paid + amount, AntiSaveSystem.PayAmount);
			}
		}

		[Theory]
		[InlineData(0, 24, false, true)]
		[InlineData(24, 0, false, false)]
		[InlineData(0, 24, true, false)]
		public void CurfewHoursApplyToRegisteredPlayersNotGuests(int min, int max, bool guest, bool inCurfew)
		{
			// Min 0 with max 24 covers every hour; min 24 with max 0 covers none; a guest is never
			// in the curfew.
			AntiSetting.Instance.limitHourMin = min;
			AntiSetting.Instance.limitHourMax = max;
			SetPlayer(12, guest);
			Assert.Equal(inCurfew, AntiAddictionSystem.Instance.IsInLimitTime);
		}

		[Fact]
		public void CurfewWrapsPastMidnightByWholeHours()
		{
			// Traced at 10 o'clock: min 24 with max 11 is inside, min 24 with max 10 is outside.
			// The end hour itself is not in the curfew.
			int hour = DateTime.Now.Hour;
			SetPlayer(12);
			// From a later hour until the next hour of the next day: now is inside.
			AntiSetting.Instance.limitHourMin = 24;
			AntiSetting.Instance.limitHourMax = hour + 1;
			Assert.True(AntiAddictionSystem.Instance.IsInLimitTime);
			// Until this very hour: now is outside.
			AntiSetting.Instance.limitHourMax = hour;
			Assert.False(AntiAddictionSystem.Instance.IsInLimitTime);
		}

		[Fact]
		public void PlayTimeCountsInStepsResetsAtMidnightAndTheMonthResetsTopUps()
		{
			// No curfew hours, so only the allowance and the month are tested.
			AntiSetting.Instance.limitHourMin = 24;
			AntiSetting.Instance.limitHourMax = 0;
			SetPlayer(12);
			AntiSaveSystem.PlayDay = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
			AntiSaveSystem.PlaySeconds = 3000;
			// Always a month other than the current one: 12 becomes 1 and 6 becomes 7. That is why
			// the start resets the top-ups.
			AntiSaveSystem.PayMonth = DateTime.Now.Month % 12 + 1;
			AntiSaveSystem.PayAmount = 5000;
			AntiAddictionSystem system = AntiAddictionSystem.Instance;
			system.StartSystem();
			// DelayCheck after 1 s: the holiday is asked, the plain warning opens, and the month resets top-ups.
			host.Run(1.2f);
			Assert.Equal(0, AntiSaveSystem.PayAmount);
			Assert.Contains("请先完成实名认证", WarningText());
			HeadlessInput.Click(host.Find("AntiAddictionWarningWindow(Clone)/Close"));
			host.Run(0.5f);
			// A registered minor gets no register window.
			Assert.False(GUIControl.IsWindowShow(ScreenName.AntiAddictionRegister));
			// Read after the holiday answer came back, since the allowance is 180 minutes on a
			// holiday and 90 otherwise.
			int allowed = system.IsHoliday ? 180 : 90;
			Assert.Equal(allowed * 60, system.AllowPlaySeconds);

			// Yesterday's seconds are dropped, then the 15 s step is added.
			host.Run(15f);
			Assert.Equal(15, AntiSaveSystem.PlaySeconds);
			UnityEngine.UI.Text timeText = host.Find("AntiTimeUI(Clone)/Child/Content").GetComponent<UnityEngine.UI.Text>();
			// Shown in whole minutes, rounded down: 15 s gives 0 and 605 s gives 10.
			Assert.Equal("已游戏0/" + allowed + "分钟", timeText.text);
			AntiSaveSystem.PlaySeconds = 590;
			// Slightly more than one step, so exactly one more 15 s step is added: 590 + 15 = 605.
			host.Run(15.5f);
			Assert.Equal(605, AntiSaveSystem.PlaySeconds);
			Assert.Equal("已游戏10/" + allowed + "分钟", timeText.text);
			// On a workday 5400 - 605 = 4795 seconds remain.
			Assert.Equal(allowed * 60 - 605, system.RemainSeconds);
		}

		[Fact]
		public void AFailedHolidayRequestKeepsTheWorkdayAllowance()
		{
			string url = AntiSetting.Instance.isHolidayUrl;
			// Nothing listens there, as when the device is offline.
			AntiSetting.Instance.isHolidayUrl = "http://127.0.0.1:1/isHoliday";
			SetPlayer(12);
			AntiAddictionSystem.Instance.StartSystem();
			// 1.2 s is past the delayed check at 1 s, so the failed request has been handled. The
			// URL is restored before the asserts, so a failure cannot leave it changed.
			host.Run(1.2f);
			AntiSetting.Instance.isHolidayUrl = url;
			Assert.False(AntiAddictionSystem.Instance.IsHoliday);
			Assert.Equal(AntiSetting.Instance.workdayLimitMinutes * 60, AntiAddictionSystem.Instance.AllowPlaySeconds);
		}

		[Fact]
		public void TheTimeUiDraggedOffScreenTweensBackInside()
		{
			SetPlayer(12);
			AntiTimeUI.Create(AntiAddictionSystem.Instance.AntiUILayer);
			host.Run(0.1f);
			GameObject child = host.Find("AntiTimeUI(Clone)/Child");
			// Dragged 500 left and 300 up from where it starts, which takes it past the screen's
			// left edge.
			HeadlessInput.Drag(child, -500, 300);
			host.Run(0.05f);
			// Right after the drag it is still outside, which shows that the return below is a
			// tween and not a jump.
			Assert.True(child.transform.position.x < 150);
			host.Run(0.5f);
			// 300x60 at the top-left corner: its centre stays half its size inside the screen.
			Assert.Equal(new Vector3(150, 1050, 0), child.transform.position);
		}

		[Theory]
		[InlineData("zhang", MinorId, "请输入正确的身份证姓名")]
		[InlineData("张三", "", "请输入正确的身份证号码")]
		[InlineData("张三", "11010520141301001X", "请输入正确的身份证号码")]
		public void ABadNameOrIdShowsItsErrorForTwoSeconds(string name, string id, string error)
		{
			AntiAddictionRegisterWindow.Open();
			// Lets the window open before the fields are found.
			host.Run(0.2f);
			HeadlessInput.Type(host.Find("AntiAddictionRegisterWindow(Clone)/Panel/Name"), name);
			HeadlessInput.Type(host.Find("AntiAddictionRegisterWindow(Clone)/Panel/IdCard"), id);
			HeadlessInput.Click(host.Find("AntiAddictionRegisterWindow(Clone)/Panel/Confirm"));
			UnityEngine.UI.Text errorText = host.Find("AntiAddictionRegisterWindow(Clone)/Panel/Error").GetComponent<UnityEngine.UI.Text>();
			// At 1.9 s the error still shows and the loading indicator never appeared, so a bad
			// input starts no request. By 2.1 s the error has cleared.
			host.Run(1.9f);
			Assert.Equal(error, errorText.text);
			Assert.False(host.Find("AntiAddictionRegisterWindow(Clone)").GetComponent<AntiAddictionRegisterWindow>().loading.activeSelf);
			host.Run(0.2f);
			Assert.Equal("", errorText.text);
		}

		[Fact]
		public void GuestLoginStoresGuestModeWithItsOwnAllowance()
		{
			AntiAddictionRegisterWindow.Open();
			host.Run(0.2f);
			HeadlessInput.Click(host.Find("AntiAddictionRegisterWindow(Clone)/Panel/Guest"));
			host.Run(0.2f);
			// Guest mode sets a 3600 s allowance, 60 minutes times 60.
			Assert.True(AntiSaveSystem.IsGuest);
			Assert.False(GUIControl.IsWindowShow(ScreenName.AntiAddictionRegister));
			Assert.Contains("您当前为游客模式，可体验游戏60分钟", WarningText());
			Assert.Equal(3600, AntiAddictionSystem.Instance.AllowPlaySeconds);
		}

		[Fact]
		public void PlatformDataSetsTheBirthdayAndPlayedSeconds()
		{
			GameObject go = new GameObject("HmsCore");
			CalriRex.FrameWork.AndroidSDKSettings.Scripts.HuaWei.HmsCore hms = go.AddComponent<CalriRex.FrameWork.AndroidSDKSettings.Scripts.HuaWei.HmsCore>();
			// The component receives its platform answers as strings. "false" for adult sets a
			// current age of 12.
			hms.GetIsAdultFromHms("false");
			Assert.Equal(12, AntiAddictionSystem.Instance.CurrentAge);
			hms.GetPlayDurationFromHms("45");
			// The duration arrives in minutes: 45 * 60 = 2700 seconds.
			Assert.Equal(2700, AntiAddictionSystem.Instance.PlayedSeconds);
			hms.GetIsAdultFromHms("true");
			Assert.True(AntiAddictionSystem.Instance.IsAdult);
			// Lets any work queued by these calls run inside this test.
			host.Run(0.1f);
		}
	}
}
