/*
 * Serializable save state. It keeps an inventory of DialogId items with a selected index, a
 * buy-tip record per id, named condition strings, a coin count, unlocked artist ids and other
 * flags. The item methods rewrap selectItemIndex against the list through GameUtils.LoopIndex.
 * AddItem also opens a buy-tip entry, which SetBuyTips and IsBuy later read and update.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Newtonsoft.Json;

[Serializable]
public class GameData
{
    public List<DynamicData> DynamicDatas = new List<DynamicData>();
    public List<DialogId> itemDatas;
    public int selectItemIndex;

    public GameSettings gameSettings;

    public int RecurrentNumber;
    public int timeCoin;
    public List<string> completeAchivementList = new List<string>();
    public bool IsUnlockCameraMenu;
    public List<string> artistList = new List<string>();
    public int storyBGMLevel;
    internal bool ContainsDynamicKey(string objectName)
    {
        return GetDynamic(objectName) != null;
    }

    public List<BuyTipItem> buyTipItems = new List<BuyTipItem>();

    internal List<string> GetAchivementData()
    {
        return completeAchivementList;
    }

    internal DialogId GetSelectItem()
    {
        // The stored index is rewrapped against the current count on every read, and an empty list
        // returns DialogId.none.
        selectItemIndex = GameUtils.LoopIndex(selectItemIndex, itemDatas.Count);
        if (itemDatas.Count == 0)
        {
            return DialogId.none;
        }
        return itemDatas[selectItemIndex];
    }

    internal void SetDynamicData(string objectName, String condition)
    {
        // Expects the entry to exist, because GetDynamic returns null for an unknown name, so call
        // AddDynamicData or check ContainsDynamicKey first.
        GetDynamic(objectName).condition = condition;
    }

    internal DialogId[] GetItemDataList()
    {
        return itemDatas.ToArray();
    }



    internal void SelectItem(int index)
    {
        selectItemIndex = GameUtils.LoopIndex(index, itemDatas.Count);
    }

    internal void UseSelect()
    {
        // Removes the selected item. If the list is now empty the index resets to 0, otherwise it
        // is rewrapped for the shorter list.
        itemDatas.RemoveAt(selectItemIndex);
        if (itemDatas.Count == 0)
        {
            selectItemIndex = 0;
            return;
        }
        selectItemIndex = GameUtils.LoopIndex(selectItemIndex, itemDatas.Count);
    }

    internal void AddItem(DialogId name)
    {
        itemDatas.Add(name);
        selectItemIndex = itemDatas.Count - 1;

        // The first time an id (other than item_intro_logo2) is added, it gets an unbought buy-tip
        // entry, and later adds keep the existing entry.
        if (!HasGetedBuy(name.ToString()) && name != DialogId.item_intro_logo2)
        {
            buyTipItems.Add(new BuyTipItem() { buyId = name.ToString(), isBuy = false });
        }
    }


    public bool HasGetedBuy(string name)
    {
        return buyTipItems.FindIndex(item => name == item.buyId) != -1;
    }

    public void SetBuyTips(string name, bool isBuy)
    {
        // Ensures an entry exists, so the Find below always returns one.
        if (!HasGetedBuy(name))
        {
            buyTipItems.Add(new BuyTipItem() { buyId = name, isBuy = isBuy });
        }
        var buytip = buyTipItems.Find(item => item.buyId == name);

        buytip.isBuy = isBuy;
    }
    public bool IsBuy(string name)
    {
        // Unknown ids count as not bought.
        if (!HasGetedBuy(name))
        {
            return false;
        }
        return buyTipItems.Find(item => item.buyId == name).isBuy;
    }
    public int GetCoin()
    {
        return timeCoin;
    }

    public void SetCoin(int coin)
    {
        timeCoin = coin;
    }

    internal void AddDynamicData(string objectName, string condition)
    {
        // Duplicates are not checked, and lookups return the first entry with the name.
        DynamicDatas.Add(new DynamicData()
        {
            name = objectName,
            condition = condition
        });
    }

    internal string GetDynamicData(string objectName)
    {
        // Same precondition as SetDynamicData.
        return GetDynamic(objectName).condition;
    }

    DynamicData GetDynamic(string objectName)
    {
        return DynamicDatas.Find((DynamicData DynamicData) =>
        {
            return DynamicData.name == objectName;
        });
    }


    public string GetArtist(string artist)
    {
        // Returns "unlock" only when the id is listed, so passing the result back to SetArtist
        // leaves the list unchanged.
        if (!artistList.Contains(artist))
        {
            return "";
        }
        return "unlock";
    }

    public void SetArtist(string artistId, string unlock)
    {

        // Only the exact string "unlock" adds the id, and only once; any other value removes the
        // id if it is present.
        if (unlock == "unlock")
        {
            if (artistList.Contains(artistId))
            {
                return;
            }
            artistList.Add(artistId);
        }
        else
        {
            if (artistList.Contains(artistId))
            {
                artistList.Remove(artistId);
            }
        }

    }


}
