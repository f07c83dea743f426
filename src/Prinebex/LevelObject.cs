/*
 * A level-scene object that hides its optional fakieObj at Awake and loads MainScene when
 * EgoManager is not yet initialized. ClickMain plays a hole transition and, once it finishes,
 * returns to the main scene.
 */
using UnityEngine;

namespace Prinebex
{
    public class LevelObject : BaseObject
    {
        [Header("Other")]
        public GameObject fakieObj;

        protected override void OnAwake()
        {
            base.OnAwake();

            if (fakieObj != null)
            {
                fakieObj.SetActive(false);
            }

            if (!EgoManager.Inited)
            {
                EgoManager.GotoScene("MainScene");
            }
        }

        public void ClickMain()
        {
            LogicModule.Instance.ShowHoleEffect(true, false, () =>
            {
                EgoManager.Current.GotoMainScene();

                LogicModule.Instance.ShowHoleEffect(false, false, null);
                GameController.ChangeBGMByID(0);
            });
        }
    }
}
