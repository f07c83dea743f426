/*
 * Base for Android platform integrations, with overridable Init and Run methods that do nothing by
 * default.
 */
using UnityEngine;

namespace SOLRIVAN
{
    public class AndroidPlatformBase
    {
        // 初始化
        public virtual void Init(GameObject obj)
        {
        }

        // 执行
        public virtual void Run()
        {
        }

        // 添加游戏物体与组件
        protected T AddGameObjectAndComponent<T>(Transform parent, string objName) where T : Component
        {
            // GetComponentInChildren also checks the parent itself, so an existing T there or
            // below is reused, and objName is used only for a newly created child.
            var com = parent.GetComponentInChildren<T>();
            if (com == null)
            {
                var obj = new GameObject();
                obj.transform.parent = parent;
                obj.name = objName;
                com = obj.AddComponent<T>();
            }

            return com;
        }
    }
}
