/*
 * Drives the achievement screen. On enable it builds one row per achievement, and ChangePage
 * switches between pages. The first time page 1 is shown with no loads pending, it starts
 * asynchronous loads of saved photos. OnLoadEnd queues each finished load, and Update hands them
 * to photoImages one per frame while counting loadNumber down. The loading indicator hides on the
 * first result or after 3 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchivementScene : EgoScene
{
    public AchivementItemUI itemUIPrefab;
    public RectTransform itemUIContent;
    public List<AchivementItemUI> itemUIList;
    public Transform itemParent;
    public GameObject loading;

    public List<GameUtils.IO.ImageIOEventData> imageIoEventDatas = new List<GameUtils.IO.ImageIOEventData>();
    /// <summary>
    /// Cleared in OnEnable, so photos are loaded again each time the screen is reopened.
    /// </summary>
    public bool isLoadedImage;


    public EgoPlayTween changePageEffect;
    public List<GameObject> pages;
    private int pageIndex;
    public PhotoImages photoImages;


    protected override void OnEnable()
    {
        base.OnEnable();
        isLoadedImage = false;
        AchivementData achivementData = GameController.GetAchivementData();
        // Content height is row height times row count: 100-unit rows and 12 achievements give
        // 1200.
        itemUIContent.sizeDelta = new Vector2(itemUIContent.sizeDelta.x, itemUIPrefab.GetComponent<RectTransform>().rect.height * achivementData.achivementItems.Count);
        GameUtils.SetInstancesNumber(itemUIList, itemUIPrefab, achivementData.achivementItems.Count, itemUIContent);
        for (int i = 0; i < achivementData.achivementItems.Count; i++)
        {
            itemUIList[i].SetData(achivementData.achivementItems[i], itemParent);
        }

        UpdatePageShow();
    }

    /// <summary>
    /// Counts loads started but not yet consumed by Update. UpdatePageShow starts a new batch only
    /// when it is zero.
    /// </summary>
    private int loadNumber;
    private void LoadImages()
    {
        loading.SetActive(true);
        // Empties the photo grid before the new batch arrives.
        photoImages.SetDatas(new List<GameUtils.IO.ImageIOEventData>());
        string[] ss = GameUtils.DirectoryGetFiles(PhotographWindow.RootURL);
        Debug.Log("LoadImages directory: " + ss.Length + ";" + PhotographWindow.RootURL);
        foreach (var item in ss)
        {
            int index = item.LastIndexOf('/');
            // The two characters after the last '/' are the file-name prefix, and only "cc" files
            // ending in .png or .jpg are loaded. With no '/', LastIndexOf gives -1 and the first
            // two characters are used.
            string head = item.Substring(index + 1, 2);
            Debug.Log(head + "," + item);
            if (head == "cc")
            {
                if (item.EndsWith(".png") || item.EndsWith(".jpg"))
                {
                    Debug.Log("LoadImage:" + item);
                    GameUtils.IO.LoadCaptureImageAsyn(item, OnLoadEnd);
                    loadNumber++;
                }
            }
        }

        Invoke(nameof(CloseLoading), 3);
    }

    private void OnLoadEnd(GameUtils.IO.ImageIOEventData obj)
    {
        imageIoEventDatas.Add(obj);
    }

    private void Update()
    {
        // Handles at most one loaded image per frame, oldest first.
        if (imageIoEventDatas.Count > 0)
        {
            CloseLoading();
            GameUtils.IO.ImageIOEventData eventData = imageIoEventDatas[0];
            imageIoEventDatas.RemoveAt(0);
            int index = eventData.path.LastIndexOf('/');
            string head = eventData.path.Substring(index + 1, 2);
            Debug.Log(head + "," + eventData.path);
            if (head == "cc")
            {
                photoImages.AddData(eventData);
            }
            loadNumber--;
        }
    }

    private void CloseLoading()
    {
        loading.SetActive(false);
    }

    public void ClickBack()
    {
        GUIControl.ChangeSceneUI(ScreenName.Menu);
        EgoManager.Current.DarkToLight();
    }

    public void ChangePage(int pageIndex)
    {
        this.pageIndex = pageIndex;
        changePageEffect.PlayForward();
        // The page switch waits 0.1 s, so it happens after the transition tween has started.
        Invoke(nameof(UpdatePageShow), 0.1f);
    }

    public void UpdatePageShow()
    {
        for (int i = 0; i < pages.Count; i++)
        {
            pages[i].SetActive(i == pageIndex);
        }

        if (pageIndex == 1 && !isLoadedImage&& loadNumber==0)
        {
            isLoadedImage = true;
            LoadImages();
        }
    }
}
