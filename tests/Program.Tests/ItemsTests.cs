/*
 * Exercises the inventory on level Items_1 in a freshly reset game: pickups add items, the
 * ItemDisplay viewer shows and cycles them, selecting arms the shown item, and a press on an
 * ItemUse target consumes it only when the ids match. Everything a test builds goes under one
 * LevelObject made in the constructor; Dispose destroys it, closes the Tips window, resets the
 * game and returns the shared boot to the menu through LevelsTests.Restore. Listeners on
 * PickupEvent and UseItemEvent write to one log, so expected logs show exactly which pickup or use
 * ran. Further tests cover the tips window, touch input, TouchController hit routing, item slots
 * and a bird and slot effect from later levels.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
	[Collection("Game")]
	public class ItemsTests : IDisposable
	{
		readonly GameHost host;
		readonly List<string> log = new List<string>();
		/// <summary>
		/// Parent of every object a test builds, so destroying it in Dispose removes them all at
		/// once.
		/// </summary>
		readonly GameObject level;

		public ItemsTests(GameHost host)
		{
			this.host = host;
			// Reset before loading so no item or condition from an earlier test shows in the
			// viewer.
			GameController.ResetGame();
			EgoManager.Current.GotoLevel("Items_1");
			host.Run(1f);
			// Scene input is opened so clicks reach the pickups and targets built here.
			GameController.OpenSceneInput = true;
			level = new GameObject("LevelObject");
		}

		public void Dispose()
		{
			UnityEngine.Object.DestroyImmediate(level);
			GUIControl.CloseWindow(ScreenName.Tips);
			GameController.ResetGame();
			LevelsTests.Restore(host);
		}

		/// <summary>
		/// Searched with inactive children included, since the viewer is hidden while the inventory
		/// is empty.
		/// </summary>
		ItemDisplay Display => GameUI.This.GetComponentInChildren<ItemDisplay>(true);

		static int SelectIndex => UnityEngine.Object.FindObjectOfType<GameController>().gameData.selectItemIndex;

		/// <summary>A pickup of the level: its collider, the sprite its tween shows, and PickupEvent.</summary>
		ItemPickup Pickup(DialogId item, float x)
		{
			GameObject go = new GameObject("Pickup");
			// Built inactive so ItemPickup's Awake and OnEnable run at SetActive(true), after
			// itemName, the sprite and the listener are set; on an active object Unity runs them
			// inside AddComponent.
			go.SetActive(false);
			go.transform.SetParent(level.transform, false);
			// Pickups at y = 2 and targets at y = -2 keep their default 1 by 1 colliders apart, so
			// a click hits one object only.
			go.transform.position = new Vector3(x, 2, 0);
			go.AddComponent<BoxCollider2D>();
			ItemPickup pickup = go.AddComponent<ItemPickup>();
			pickup.itemName = item;
			pickup.spriteRenderer = new GameObject("Sprite").AddComponent<SpriteRenderer>();
			pickup.spriteRenderer.transform.SetParent(go.transform, false);
			pickup.PickupEvent.AddListener(() => log.Add("picked " + item));
			go.SetActive(true);
			return pickup;
		}

		/// <summary>
		/// Built active, so the component's Awake runs inside AddComponent, before dialogId is set;
		/// callers set further fields afterwards.
		/// </summary>
		T Target<T>(DialogId item, float x) where T : ItemUse
		{
			GameObject go = new GameObject("Target");
			go.transform.SetParent(level.transform, false);
			go.transform.position = new Vector3(x, -2, 0);
			go.AddComponent<BoxCollider2D>();
			T use = go.AddComponent<T>();
			use.dialogId = item;
			use.UseItemEvent.AddListener(() => log.Add("used " + item));
			return use;
		}

		void Select()
		{
			// Clicking the viewer's item image selects it; the 0.3 s run clears the 0.2 s cooldown
			// shared by Select and UnSelect, so the next press is not ignored.
			HeadlessInput.Click(host.Find("ItemDisplay/Item"));
			host.Run(0.3f);
		}

		[Fact]
		public void APickedItemShowsAndIsConsumedOnlyByItsTarget()
		{
			ItemPickup pickup = Pickup(DialogId.item_key, 0);
			ItemUse box = Target<ItemUse>(DialogId.item_intro_logo2, -4);
			ItemUse door = Target<ItemUse>(DialogId.item_key, 4);
			host.Run(0.1f);
			Assert.False(Display.gameObject.activeSelf);

			HeadlessInput.Click(pickup.gameObject);
			// Two clicks on one pickup add the item once and raise PickupEvent once, as the log
			// shows.
			HeadlessInput.Click(pickup.gameObject);
			host.Run(1f);
			Assert.Equal(new[] { DialogId.item_key }, GameController.GetItemDataList());
			Assert.True(GameController.HasGetedBuy("item_key"));
			Assert.Equal(new[] { "picked item_key" }, log);
			Assert.True(Display.gameObject.activeSelf);
			Assert.Same(Resources.Load<Sprite>("Item/item_key"), Display.displayImage.sprite);
			// With a single item the next arrow stays hidden.
			Assert.False(Display.next.activeSelf);

			Select();
			Assert.True(Display.IsSelect);
			Assert.Equal("Key", host.Find("ItemDisplay/Name").GetComponent<Text>().text);
			// The wrong target keeps the item; the press drops the selection either way.
			HeadlessInput.Click(box.gameObject);
			Assert.Single(GameController.GetItemDataList());
			Assert.False(Display.IsSelect);
			// Without a selection the right target does nothing.
			host.Run(0.3f);
			HeadlessInput.Click(door.gameObject);
			Assert.Single(GameController.GetItemDataList());

			Select();
			HeadlessInput.Click(door.gameObject);
			// Selected and pressed on its own target, the key is consumed and UseItemEvent fires
			// once.
			Assert.Empty(GameController.GetItemDataList());
			Assert.Equal(new[] { "picked item_key", "used item_key" }, log);
			host.Run(1f);
			Assert.False(Display.gameObject.activeSelf);
		}

		[Fact]
		public void NextAndLastWrapAndAnEmptyInventoryHidesTheViewer()
		{
			GameController.AddItem(DialogId.item_intro_logo2);
			GameController.AddItem(DialogId.item_key);
			host.Run(0.5f);
			// Two adds leave the selection on the newer item, index 1.
			Assert.Equal(1, SelectIndex);
			Assert.True(Display.next.activeSelf && Display.last.activeSelf);

			HeadlessInput.Click(host.Find("ItemDisplay/Next"));
			// Next from index 1 wraps to 0, the first item added.
			Assert.Equal(0, SelectIndex);
			Assert.Same(Resources.Load<Sprite>("Item/item_intro_logo2"), Display.displayImage.sprite);
			HeadlessInput.Click(host.Find("ItemDisplay/Last"));
			// Last from 0 goes to 1, and again back to 0.
			HeadlessInput.Click(host.Find("ItemDisplay/Last"));
			Assert.Equal(0, SelectIndex);

			// Select and UnSelect share a 0.2 s cooldown.
			HeadlessInput.Click(host.Find("ItemDisplay/Item"));
			// Still inside the cooldown, so this UnSelect is ignored.
			Display.UnSelect();
			Assert.True(Display.IsSelect);
			host.Run(0.3f);
			Display.UnSelect();
			Assert.False(Display.IsSelect);
			host.Run(0.3f);

			// Using the selected item moves the selection on; the last one used empties and hides the viewer.
			ItemUse logo = Target<ItemUse>(DialogId.item_intro_logo2, 0);
			ItemUse key = Target<ItemUse>(DialogId.item_key, 4);
			Select();
			HeadlessInput.Click(logo.gameObject);
			// Using the item at index 0 leaves only the key; the viewer moves onto it and hides
			// the next arrow.
			Assert.Equal(new[] { DialogId.item_key }, GameController.GetItemDataList());
			host.Run(0.3f);
			Assert.Same(Resources.Load<Sprite>("Item/item_key"), Display.displayImage.sprite);
			Assert.False(Display.next.activeSelf);
			Select();
			HeadlessInput.Click(key.gameObject);
			host.Run(1f);
			Assert.False(Display.gameObject.activeSelf);

			// The viewer stays hidden when the Game screen shows again with nothing held.
			GUIControl.ChangeSceneUI(ScreenName.Menu);
			GUIControl.ChangeSceneUI(ScreenName.Game);
			host.Run(0.2f);
			Assert.False(Display.gameObject.activeSelf);
		}

		[Fact]
		public void TipsWindowSwitchesPagesShowsItemTipsAndTheCoinsAndHidesPaidParts()
		{
			// The saved coin count is put back in finally so later tests see the old balance.
			int coin = GameController.GetCoin();
			GameController.SetCoin(7);
			try
			{
				HeadlessInput.Click(host.Find("GameUI(Clone)/Tips"));
				host.Run(0.5f);
				TipsWindow tips = host.Find("TipsWindow(Clone)").GetComponent<TipsWindow>();
				Assert.Equal("7", host.Find("TipsWindow(Clone)/Coin").GetComponent<Text>().text);
				Assert.False(tips.transform.Find("Tabs/AddBuy").gameObject.activeSelf);

				HeadlessInput.Click(host.Find("Tabs/GameTips"));
				host.Run(0.5f);
				// The GameTips tab shows pages[1] in place of pages[0].
				Assert.True(tips.pages[1].activeSelf);
				Assert.False(tips.pages[0].activeSelf);

				// ShowItemTips replaces page 1 with page 3 and fills its name, text and icon from
				// the item's id.
				tips.ShowItemTips(DialogId.item_key);
				host.Run(0.5f);
				Assert.True(tips.pages[3].activeSelf && !tips.pages[1].activeSelf);
				Assert.Equal("Key", host.Find("ItemTip/Name").GetComponent<Text>().text);
				Assert.Equal("A small key.", host.Find("ItemTip/Explain").GetComponent<Text>().text);
				Assert.Same(Resources.Load<Sprite>("Item/item_key"), host.Find("ItemTip/Icon").GetComponent<Image>().sprite);

				// Back from a sub page returns to the root page it came from; from there it closes the window.
				HeadlessInput.Key(KeyCode.Escape);
				host.Run(0.5f);
				Assert.True(tips.pages[1].activeSelf && !tips.pages[3].activeSelf);
				HeadlessInput.Key(KeyCode.Escape);
				host.Run(0.5f);
				Assert.False(tips.gameObject.activeSelf);
				// Closing the window leaves the Game screen current.
				Assert.Equal(ScreenName.Game, GUIControl.CurrentSceneName);
			}
			finally
			{
				GameController.SetCoin(coin);
			}
		}

		/// <summary>On a touch platform the pointer is one finger and the game reads it through EgoTouchInput: a tap picks
		/// the item up, and with it selected a tap on its target uses it.</summary>
		[Fact]
		public void OnATouchPlatformTapsPickUpAndUseAnItem()
		{
			ItemPickup pickup = Pickup(DialogId.item_key, 0);
			ItemUse door = Target<ItemUse>(DialogId.item_key, 4);
			GameController controller = UnityEngine.Object.FindObjectOfType<GameController>();
			// The private static field caches the input for the platform; setting it to null makes
			// EgoInputManager.Current choose again, which the assertion shows gives EgoTouchInput
			// once UNITY_PLATFORM reads Android.
			FieldInfo current = typeof(EgoInputManager).GetField("current", BindingFlags.NonPublic | BindingFlags.Static);
			// GameController is disabled across the swap and enabled after it, the same order
			// finally uses to undo it.
			controller.enabled = false;
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
			current.SetValue(null, null);
			controller.enabled = true;
			try
			{
				HeadlessInput.TapOn(pickup.gameObject);
				host.Run(1f);
				Select();
				HeadlessInput.TapOn(door.gameObject);
				Assert.IsType<EgoTouchInput>(EgoInputManager.Current);
				Assert.Equal(new[] { "picked item_key", "used item_key" }, log);
			}
			finally
			{
				controller.enabled = false;
				// The variable is removed and the cache cleared again, so later tests get the
				// input chosen without it.
				Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
				current.SetValue(null, null);
				controller.enabled = true;
			}
		}

		/// <summary>Records what TouchController hands to the collider under the pointer.</summary>
		class HitRecorder : MonoBehaviour, IHitDownTarget, IHitTarget, IHitUpTarget
		{
			/// <summary>
			/// Each interface call appends its name, so the list shows the order TouchController
			/// used.
			/// </summary>
			public readonly List<string> calls = new List<string>();
			public void OnHitDown(Vector2 point) { calls.Add("down"); }
			public void OnHit(Vector2 point) { calls.Add("hit"); }
			public void OnHitUp(Vector2 point) { calls.Add("up"); }
		}

		[Fact]
		public void TouchControllerHandsPressHoldAndReleaseToTheColliderUnderThePointer()
		{
			// Placed under the level object so Dispose removes it with the rest.
			new GameObject("Touch").AddComponent<TouchController>().transform.SetParent(level.transform, false);
			GameObject target = new GameObject("Hit");
			target.transform.SetParent(level.transform, false);
			target.AddComponent<BoxCollider2D>();
			HitRecorder recorder = target.AddComponent<HitRecorder>();
			// An item is held and selected because the press is expected to drop the selection
			// too.
			GameController.AddItem(DialogId.item_key);
			host.Run(0.3f);
			Select();

			// The collider's centre in screen pixels, so the pointer lands on it.
			Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
			HeadlessInput.PointerDown(screen.x, screen.y);
			host.Run(2f / 60f);
			HeadlessInput.PointerUp(screen.x, screen.y);
			host.Run(0.1f);
			// One down, three hits and one up for a press held across the 2/60 s run.
			Assert.Equal(new[] { "down", "hit", "hit", "hit", "up" }, recorder.calls);
			Assert.False(Display.IsSelect);
			// A press beside the collider reaches nothing.
			HeadlessInput.Tap(100, 100);
			// The count stays at 5.
			Assert.Equal(5, recorder.calls.Count);
		}

		[Fact]
		public void SlotsPlaceAndGiveBackItemsAndSelectTriesItsTargetsInOrder()
		{
			// Two items, the newer one, the key, shown in the viewer.
			GameController.AddItem(DialogId.item_intro_logo2);
			GameController.AddItem(DialogId.item_key);
			GameObject go = new GameObject("Slot");
			// Inactive until both lists and the conditions are set, for the same reason as in
			// Pickup.
			go.SetActive(false);
			go.transform.SetParent(level.transform, false);
			go.AddComponent<BoxCollider2D>();
			DynamicObject slotState = go.AddComponent<DynamicObject>();
			// The name under which the slot's condition is stored in GameController.
			slotState.objectName = "items.slot";
			UseItem_27 slot = go.AddComponent<UseItem_27>();
			slot.itemUses = new List<UseItem27Index>();
			slot.itemPickups = new List<ItemPickup>();
			// One use target and one pickup per item, at the same list index: logo2 at 0, the key
			// at 1.
			foreach (DialogId item in new[] { DialogId.item_intro_logo2, DialogId.item_key })
			{
				slot.itemUses.Add(Target<UseItem27Index>(item, 20));
				slot.itemPickups.Add(Pickup(item, 20));
			}
			slotState.dynamicDataList = new List<DynamicObjectData>();
			// Index -1 maps to condition "-1", 0 to "1" and 1 to "2"; each action calls SetIndex
			// with its own value, since a foreach variable is fresh on every pass.
			foreach (int index in new[] { -1, 0, 1 })
			{
				UnityEngine.Events.UnityEvent set = new UnityEngine.Events.UnityEvent();
				set.AddListener(() => slot.SetIndex(index));
				slotState.dynamicDataList.Add(new DynamicObjectData { condition = (index < 0 ? index : index + 1).ToString(), action = set });
			}
			go.SetActive(true);
			host.Run(1f);

			// The held key goes to its place (condition "2"), and a second press gives it back. The press is handed to the
			// slot's listener directly: through the pointer, GameController's press drops the selection first here.
			Select();
			UIEventListener.Get(go).OnPointerDown(null);
			Assert.Equal(1, slot.index);
			Assert.Equal(new[] { DialogId.item_intro_logo2 }, GameController.GetItemDataList());
			Assert.Equal(new[] { "used item_key" }, log);
			UIEventListener.Get(go).OnPointerDown(null);
			// The second press empties the slot and puts the key back at the end of the inventory.
			Assert.Equal(-1, slot.index);
			Assert.Equal(new[] { DialogId.item_intro_logo2, DialogId.item_key }, GameController.GetItemDataList());

			// A select target tries its own targets in order when the item is not its own.
			ItemUseSelect select = Target<ItemUseSelect>(DialogId.none, -4);
			// The select target's own id is none, so it hands the key to its items in order:
			// logo2's target does not take it, the key's target does.
			select.items = new List<ItemUse> { Target<ItemUse>(DialogId.item_intro_logo2, 30), Target<ItemUse>(DialogId.item_key, 30) };
			host.Run(0.3f);
			Assert.True(Display.IsSelect);
			HeadlessInput.Click(select.gameObject);
			Assert.Equal(new[] { DialogId.item_intro_logo2 }, GameController.GetItemDataList());
			Assert.Equal("used item_key", log[log.Count - 1]);
		}
		[Fact]
		public void TheBirdAsksOnlyWhileUnfedAndTheCheckOutEffectMovesSlotsInTurn()
		{
			GameController.AddItem(DialogId.item_key);
			CC20_beachbird1 bird = Target<CC20_beachbird1>(DialogId.item_key, 0);
			bird.notItem.AddListener(() => log.Add("ask"));
			host.Run(0.3f);
			// OnClick on the unfed bird raises notItem, logged as "ask".
			bird.OnClick();
			Select();
			// Using the key feeds the bird, so the next OnClick asks nothing; OnFlyBack makes it
			// unfed again and the last OnClick asks.
			HeadlessInput.Click(bird.gameObject);
			bird.OnClick();
			bird.OnFlyBack();
			bird.OnClick();
			Assert.Equal(new[] { "ask", "used item_key", "ask" }, log);

			// From the "act" slot: the "ok" slots after it go out last first, then it goes in, then they come back nearest first.
			ItemUse_CC26_Effect effect = level.AddComponent<ItemUse_CC26_Effect>();
			effect.dynamicObjects = new List<DynamicObject>();
			// "act" is slot 1; the "ok" slots after it are 2 and 4, slot 3 is "no" and slot 0 lies
			// before it.
			string[] start = { "ok", "act", "ok", "no", "ok" };
			for (int i = 0; i < start.Length; i++)
			{
				DynamicObject slot = new GameObject("Slot" + i).AddComponent<DynamicObject>();
				slot.transform.SetParent(level.transform, false);
				slot.objectName = "items.cc26." + i;
				slot.condition = start[i];
				slot.dynamicDataList = new List<DynamicObjectData> { new DynamicObjectData { condition = start[i], levelExitChange = "" } };
				// The for variable i is one variable for the whole loop, so it is copied into name
				// for each closure.
				string name = i.ToString();
				slot.OnSetCondition += condition => log.Add(name + " " + condition);
				effect.dynamicObjects.Add(slot);
			}
			host.Run(0.1f);
			// Drops the conditions logged while the slots started.
			log.Clear();
			effect.CheckOutEffect();
			host.Run(0.2f);
			// After 0.2 s only the first step has run, so the steps are spaced in time; 1.5 s more
			// finishes all five.
			Assert.Equal(new[] { "4 re" }, log);
			host.Run(1.5f);
			Assert.Equal(new[] { "4 re", "2 re", "1 in", "2 in", "4 in" }, log);
		}
	}
}
