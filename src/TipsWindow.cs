/*
 * Paged tips window in which pages 0 and 1 act as root pages and pages 2 and 3 as sub-pages. A
 * page change plays a tween, then switches the active page after changeTime seconds. The last root
 * page shown is remembered, so a back action returns there from a sub-page and closes the window
 * from a root page. A static reference to the latest started or enabled instance lets other code
 * switch pages, update the coin label or close the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsWindow : EgoWindow
{
    public EgoPlayTween changePage;
    public float changeTime;
    public List<GameObject> pages;
    public ItemTipsShowUI itemTipsShowUI;

    public LocalizationLabel timeCoin;

    public bool isFree; 

    int index;//页面索引
    int rootIndex;

    static TipsWindow This;

    public List<GameObject> freeHideList;
    protected override void OnStart()
    {
        base.OnStart();

        // Without hint support the window counts as free, and the objects in freeHideList are
        // hidden.
        isFree = !Config.SupportHint;

        if (isFree)
        {
            foreach (var go in freeHideList)
            {
                go.SetActive(false);
            }
        }

        ChangePage();
        This = this;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        This = this;
        UpdateCoin();
        // When objects have been unlocked, the window switches to page 1 on enable.
        if (GameController.unLockObjects.Count > 0)
        {
            ChangePageAct(1);
        }
    }

    public void ChangePageAct(int newIndex)
    {
        // Asking for the page already set does nothing. The index changes at once, but the visible
        // page changes only when the delayed ChangePage runs.
        if (newIndex == index)
            return;
        changePage.PlayForward();
        index = newIndex;
        Invoke("ChangePage", changeTime);
    }

    public void ClickItemTips()
    {
        ChangePageAct(0);
    }

    public void ClickGameTips()
    {
        ChangePageAct(1);
    }

    public void ClickAddBuy()
    {
        ChangePageAct(2);
    }

    public void ChangePage()
    {
        for (int i = 0; i < pages.Count; i++)
        {
            pages[i].SetActive(i == index);
        }

        // Only pages 0 and 1 update rootIndex, so going from 1 to 2 and back returns to 1.
        if (index < 2)
        {
            rootIndex = index;
        }
    }

    public void ClickBrack()
    {
        ChangePageAct(rootIndex);
    }

    public static void Show()
    {
        GUIControl.OpenWindow(ScreenName.Tips, false);
    }
    
    public void ShowItemTips(DialogId dialogid)
    {
        ChangePageAct(3);
        itemTipsShowUI.Show(dialogid);
    }

    public static void ChangePageIndex(int pageIndex)
    {
        This.ChangePageAct(pageIndex);
    }

    protected override void OnBackScreenHandle()
    {
        // On a root page the base back action runs; on a sub-page it returns to the root page
        // instead.
        if(index==rootIndex)
        {
            base.OnBackScreenHandle();
            return;
        }
        ClickBrack();
    }

    /// <summary>
    /// Uses the static reference, so a window must have started or been enabled first.
    /// </summary>
    public  static void UpdateCoin()
    {
       This.timeCoin.ChangeText( GameController.GetCoin().ToString());
    }

    public static void CloseWindow()
    {
        This.CloseScreen();
    }
}
