using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Prinebex;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class SaveTests
	{
		readonly GameHost host;

		public SaveTests(GameHost host)
		{
			this.host = host;
		}

		string NewDir()
		{
			return Path.Combine(host.DataPath, "save-" + Guid.NewGuid().ToString("N"));
		}

		/// <summary>A .sav file: the length-prefixed JSON of the store's keys.</summary>
		static Dictionary<string, string> ReadSave(string file)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
			{
				return JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadString());
			}
		}

		/// <summary>Quitting writes what changed since the last write: the level reached, the options and an achievement.</summary>
		[Fact]
		public void WhatChangedIsSavedWhenThePlayerQuits()
		{
			using (PlayerProcess player = new PlayerProcess())
			{
				// Eleven languages from English end on Chinese; each shown for 2 s counts as seen.
				player.Run("click AgreeToggle\nclick Agree\nclick Option\ndrag BGM -150 0\n" + string.Concat(Enumerable.Repeat("click Next\nwait 2\n", 11)) +
					"click Back\nclick Start\nwait 1\nquit\n");

				string second = player.Run("click Option\ntree\nclick Back\nclick Achievements\ntree\nclick Back\nclick Start\ntree\n");
				string[] trees = second.Split("> tree");
				Assert.Contains("BGM slider 0.25", trees[1]);
				Assert.Contains("Language/Name text \"简体中文\"", trees[1]);
				Assert.Contains("Explain text \"用九种语言浏览游戏. \"\n  List/Content/AchivementItemUI(Clone)/Complete text \"Done\"", trees[2]);
				// The saved level was read back: a new game now asks first.
				Assert.Contains("Window AlertWindow", trees[3]);
			}
		}

		[Fact]
		public void GameControllerWritesADirtySaveAtMostEveryFiveSeconds()
		{
			int saves = 0;
			SaveEventDispatcher.SuccessHandle count = () => saves++;
			SaveDataManager.defaultEvent.OnSaveSuccessHandle += count;
			FieldInfo field = typeof(SaveDataManager).GetField("m_defalut", BindingFlags.NonPublic | BindingFlags.Static);
			BaseSaveData kept = SaveDataManager.Default;
			try
			{
				GameController.SaveData();
				for (int i = 0; i < 400 && saves == 0; i++)
				{
					host.Run(1 / 60f);
				}
				Assert.Equal(1, saves);
				GameController.SaveData();
				host.Run(4.8f);
				Assert.Equal(1, saves);
				host.Run(0.4f);
				Assert.Equal(2, saves);
				GameController.SaveNow();
				Assert.Equal(3, saves);

				// A store made on first read (no login flow assigned one, as on PS4) reports there too.
				field.SetValue(null, null);
				GameController.SaveNow();
				Assert.Equal(4, saves);
			}
			finally
			{
				SaveDataManager.defaultEvent.OnSaveSuccessHandle -= count;
				if (field.GetValue(null) != kept)
				{
					SaveDataManager.Default.Dispose();
					field.SetValue(null, kept);
					SaveDataManager.defaultEvent.Internal_Register(kept);
				}
			}
		}

		[Fact]
		public void TheFileStoreWritesDirtyDataAndDirtySubDataAfterItsInterval()
		{
			string dir = NewDir();
			SaveDataForFile store = new SaveDataForFile("", dir, "rules");
			SubSaveData sub = new SubSaveData();
			store.RegisterSubData(sub);
			int saves = 0;
			store.OnSaveSuccessHandle += slot => saves++;
			// A missing file loads as fresh data, which is written at once.
			store.LoadData(null, null);
			Assert.True(store.HasDataPrepared);
			Assert.Equal(1, saves);

			store.SetString("k", "1");
			host.Run(4.9f);
			Assert.Equal(1, saves);
			host.Run(0.2f);
			Assert.Equal(2, saves);
			Assert.Equal("1", ReadSave(Path.Combine(dir, "savedatas", "rules.sav"))["k"]);

			sub.SetDirty();
			host.Run(5.1f);
			Assert.Equal(3, saves);
			store.Dispose();
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void LoadingKeepsATimestampedBackupOnlyWithAutoBackup(bool autoBackup)
		{
			string dir = NewDir();
			SaveDataForFile first = new SaveDataForFile("", dir, "main");
			first.LoadData(null, null);
			first.SetString("k", "v");
			first.SaveDataNow();
			first.Dispose();
			byte[] saved = File.ReadAllBytes(Path.Combine(dir, "savedatas", "main.sav"));

			SaveDataForFile second = new SaveDataForFile("", dir, "main", new SaveSettingForFile { autoBackup = autoBackup });
			second.LoadData(null, null);
			Assert.Equal("v", second.GetString("k"));
			string backups = Path.Combine(dir, "savedatas_backup");
			if (autoBackup)
			{
				Assert.Equal(saved, File.ReadAllBytes(Assert.Single(Directory.GetFiles(backups, "main_*.sav"))));
			}
			else
			{
				Assert.False(Directory.Exists(backups));
			}
			second.Dispose();
		}

		[Fact]
		public void LoadAndSaveFailuresReachTheirFailHandlers()
		{
			string dir = NewDir();
			Directory.CreateDirectory(Path.Combine(dir, "savedatas"));
			File.WriteAllBytes(Path.Combine(dir, "savedatas", "main.sav"), new byte[] { 5, (byte)'a' });
			SaveDataForFile corrupt = new SaveDataForFile("", dir, "main");
			SaveDataForFile next = new SaveDataForFile("", dir, "other");
			// The login flow's queue stops at the first failure.
			SaveDataQueue queue = new SaveDataQueue();
			queue.Add(corrupt);
			queue.Add(next);
			string failed = null;
			bool loaded = false;
			queue.StartLoad(() => loaded = true, reason => failed = reason);
			Assert.False(loaded);
			Assert.False(string.IsNullOrEmpty(failed));
			Assert.False(corrupt.HasDataPrepared);
			Assert.False(next.HasDataPrepared);
			Assert.False(corrupt.IsBusy);

			// A slot capture without an image fails the save.
			next.LoadData(null, null);
			string failedSlot = null, failedReason = null;
			next.SaveSlot("s1", new SlotSaveParam(), slot => { }, (slot, reason) => { failedSlot = slot; failedReason = reason; });
			Assert.Equal("s1", failedSlot);
			Assert.False(string.IsNullOrEmpty(failedReason));
			Assert.False(next.IsSaving);

			// So does a save file that another program holds open.
			string saveFailed = null;
			next.OnSaveErrorHandle += (slot, reason) => saveFailed = reason;
			using (new FileStream(Path.Combine(dir, "savedatas", "other.sav"), FileMode.Open, FileAccess.Read, FileShare.None))
			{
				next.SaveDataNow();
			}
			Assert.False(string.IsNullOrEmpty(saveFailed));
			corrupt.Dispose();
			next.Dispose();
		}

		/// <summary>A file store whose loads and saves end only when Finish is called, as on a slow device.</summary>
		class LaterStore : SaveDataForFile
		{
			public Action Finish;

			public LaterStore(string dir, string fileName) : base("", dir, fileName)
			{
			}

			protected override void OnLoadDataHandle(string slotName)
			{
				Finish = () => base.OnLoadDataHandle(slotName);
			}

			protected override void OnSaveDataHandle(string slotName, SlotSaveParam saveParam)
			{
				Finish = () => base.OnSaveDataHandle(slotName, saveParam);
			}
		}

		[Fact]
		public void AStoreThatAnswersLaterReportsEachResultToItsOwnCaller()
		{
			string dir = NewDir();
			Directory.CreateDirectory(Path.Combine(dir, "savedatas"));
			File.WriteAllBytes(Path.Combine(dir, "savedatas", "main.sav"), new byte[] { 5, (byte)'a' });
			LaterStore store = new LaterStore(dir, "main");
			// The fail handler of a broken load retries once the file is gone.
			List<string> results = new List<string>();
			store.LoadData(slot => results.Add("first"), (slot, reason) =>
			{
				File.Delete(Path.Combine(dir, "savedatas", "main.sav"));
				store.LoadData(s => results.Add("retry"), (s, r) => results.Add("retry failed"));
			});
			store.Finish();
			store.Finish();
			Assert.Equal(new[] { "retry" }, results);
			// The save that follows every load.
			store.Finish();

			// A second slot save while the first is written is refused; the first hears its own result.
			store.SaveSlot("a", null, slot => results.Add("saved " + slot), (slot, reason) => results.Add("failed " + slot));
			store.SaveSlot("b", null, slot => results.Add("saved " + slot), (slot, reason) => results.Add("failed " + slot));
			store.Finish();
			Assert.Equal(new[] { "retry", "failed b", "saved a" }, results);

			// A load left in flight by Destroy reaches neither that run nor a later one.
			LaterStore left = new LaterStore(dir, "left"), next = new LaterStore(dir, "next");
			SaveDataQueue queue = new SaveDataQueue();
			queue.Add(left);
			queue.StartLoad(() => results.Add("destroyed run"), reason => results.Add(reason));
			queue.Destroy();
			queue.Add(next);
			queue.StartLoad(() => results.Add("later run"), reason => results.Add(reason));
			left.Finish();
			Assert.Equal(3, results.Count);
			next.Finish();
			Assert.Equal("later run", results[3]);
			store.Dispose();
			left.Dispose();
			next.Dispose();
		}

		[Fact]
		public void ThePlayerPrefsStoreFinishesEachSave()
		{
			SaveDataForPlayerPres store = new SaveDataForPlayerPres("save-test");
			int saves = 0;
			store.OnSaveSuccessHandle += slot => saves++;
			store.SaveDataNow();
			store.SaveDataNow();
			Assert.Equal(2, saves);
			Assert.False(store.IsBusy);
			store.Dispose();
		}

		[Fact]
		public void SlotsSaveLoadAndDeleteWhenTheLoginFlowEnablesThem()
		{
			List<string> changed = new List<string>();
			SaveSlotManager.SlotHandle onChanged = slot => changed.Add(slot);
			// The boot's store is written before the login flow replaces it with one over the same file.
			GameController.SaveNow();
			bool loggedIn = false;
			LoginFlow.CreateLoginFlow(true).StartLogin(() => loggedIn = true, reason => { });
			SaveSlotManager.OnSlotChangedHandle += onChanged;
			try
			{
				Assert.True(loggedIn);
				Assert.True(SaveSlotManager.IsEnable);
				SaveDataManager.SetData("save-test.probe", "slot");
				string saved = null;
				SaveSlotManager.SaveSlot("1", new SlotParamData { icon = new Texture2D(4, 2), info = "ccIntro" }, slot => saved = slot, null);
				Assert.Equal("1", saved);
				Assert.True(SaveSlotManager.HasSlot("1"));
				Assert.Equal(4, SaveSlotManager.SlotDescriptionData.GetSlotParamData("1").icon.width);

				SaveDataManager.SetData("save-test.probe", "changed");
				string loaded = null;
				SaveSlotManager.LoadSlot("1", slot => loaded = slot, null);
				Assert.Equal("1", loaded);
				Assert.Equal("slot", SaveDataManager.GetData("save-test.probe", ""));

				// The description, a SubSaveData of its own store, is read back by a new store over its file.
				SaveDataForFile descriptionFile = new SaveDataForFile("", host.DataPath, "slotDescription");
				SlotDescriptionData description = new SlotDescriptionData();
				descriptionFile.RegisterSubData(description);
				descriptionFile.LoadData(null, null);
				Assert.Equal("ccIntro", description.GetSlotParam("1"));
				descriptionFile.Dispose();

				string deleted = null;
				SaveSlotManager.DeleteSlot("1", slot => deleted = slot, null);
				Assert.Equal("1", deleted);
				Assert.False(SaveSlotManager.HasSlot("1"));
				Assert.False(SaveSlotManager.SlotDescriptionData.HasSlotParam("1"));
				Assert.Equal(new[] { "1", "1" }, changed);
			}
			finally
			{
				SaveSlotManager.OnSlotChangedHandle -= onChanged;
				SaveDataManager.DeleteData("save-test.probe");
				SaveSlotManager.Init(null);
				SaveDataManager.Global = null;
			}
		}
	}
}
