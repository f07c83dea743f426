/*
 * Checks the youth mode: a player process follows a script of clicks, waits and tree dumps, and
 * the test reads its printed output. The timer test runs inside the shared host.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class TeenTests
	{
		readonly GameHost host;

		public TeenTests(GameHost host)
		{
			this.host = host;
		}

		[Fact]
		public void TeenModeTimesOutIntoYoungWindowWhoseOkTurnsItOff()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				var chinese = new Dictionary<string, string> { { "UNITY_SYSTEM_LANGUAGE", "ChineseSimplified" } };
				// An adult registers first (the real-name window covers the Menu until then).
				AntiService.Ensure();
				// The script agrees to the terms, registers an adult, picks the not-teen mode,
				// then dumps the tree at 3590 s and again 15 s later.
				string output = player.Run("click AgreeToggle\nclick Agree\nclick Close\ntype Name 张三\ntype IdCard 110105199001010010\nclick Confirm\nwait 1\n" +
					"click NotTeenagers\nwait 3590\ntree\nwait 15\ntree\nclick YoungWindow(Clone)/OK\nclick Teenagers\nclick NotTeenagers\nclick Option\nclick Teenagers\n", chinese);
				Assert.Contains("> click NotTeenagers\n> wait 3590", output);
				// early holds the output from the first tree dump up to the last one.
				int late = output.LastIndexOf("> tree");
				string early = output.Substring(output.IndexOf("> tree"), late - output.IndexOf("> tree"));
				Assert.DoesNotContain("YoungWindow", early);
				Assert.Contains("Layer TopLayer\n  YoungMode(Clone)/Teenagers button", early);
				Assert.Contains("Window YoungWindow(Clone) (YoungWindow)", output.Substring(late));
				Assert.Contains("Time text \"1\"", output.Substring(late));
				// OK turned teen mode off (only the off button shows); on the Options screen neither button shows.
				string afterOk = output.Substring(output.IndexOf("> click YoungWindow(Clone)/OK"));
				// After OK, clicking Teenagers fails because that button is inactive, and the
				// script goes on to NotTeenagers.
				Assert.Contains("Error: no active object Teenagers\n> click NotTeenagers\n> click Option", afterOk);
				Assert.Contains("Error: no active object Teenagers", afterOk.Substring(afterOk.IndexOf("> click Option")));
			}
			using (PlayerProcess player = new PlayerProcess())
			{
				var english = new Dictionary<string, string> { { "UNITY_SYSTEM_LANGUAGE", "English" } };
				// With an English system language, neither youth mode button is active.
				string output = player.Run("click AgreeToggle\nclick Agree\nclick NotTeenagers\nclick Teenagers\n", english);
				Assert.Contains("Error: no active object NotTeenagers", output);
				Assert.Contains("Error: no active object Teenagers", output);
			}
		}

		[Fact]
		public void AStoppedOrRestartedTimerDoesNotCallTheOldTimeUp()
		{
			YoungMode owner = Object.FindObjectOfType<YoungMode>();
			int first = 0, second = 0;
			// 0.001 hours: 3.6 s.
			PreventMystery.Instance.StartPreventMystery(() => first++, 0.001f, owner);
			host.Run(2f);
			// Stopping at 2 s keeps the callback from running, even after the 3.6 s mark has
			// passed.
			PreventMystery.Instance.StropStartPreventMystery();
			host.Run(3f);
			Assert.Equal(0, first);

			PreventMystery.Instance.StartPreventMystery(() => first++, 0.001f, owner);
			host.Run(2f);
			// A second start at 2 s replaces the first timer. At 5 s neither has fired, and at 6 s
			// only the second has fired, 4 s after it started.
			PreventMystery.Instance.StartPreventMystery(() => second++, 0.001f, owner);
			host.Run(3f);
			Assert.Equal(0, first);
			Assert.Equal(0, second);
			host.Run(1f);
			Assert.Equal(0, first);
			Assert.Equal(1, second);
		}
	}
}
