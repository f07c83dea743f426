/*
 * Sets up the BiliBili SDK on a given object: two SDK components on the object itself, plus a
 * BSGameScripts child.
 */
using UnityEngine;

namespace SOLRIVAN
{
    public class BiliBiliPlatform : AndroidPlatformBase
    {
        // 初始化
        public override void Init(GameObject obj)
        {
            base.Init(obj);
            obj.AddComponent<BSCallbackListerner>();
            obj.AddComponent<BSGameSdk>();
            //游戏数据脚本，所有需要数据都需要挂在此脚本
            AddGameObjectAndComponent<BSGameScripts>(obj.gameObject.transform,"BiliBili");
        }

        public override void Run()
        {
            base.Run();
        }
    }
}
