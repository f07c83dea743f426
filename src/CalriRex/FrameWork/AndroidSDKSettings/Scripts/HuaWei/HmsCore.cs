/*
 * Bridges Huawei account and play-time data from the Android side into the game's anti-addiction
 * system. Android passes values as strings to GetLoginState and the FromHms methods. Those methods
 * parse the values, push the results into AntiAddictionSystem and AntiSaveSystem, and save at
 * once. UpdateDuration, when called each frame, asks the Java activity for fresh play time every
 * updateTime seconds, but only for minors. PauseGame and StartGame stop and resume scaled game
 * time.
 */
using UnityEngine;

namespace CalriRex.FrameWork.AndroidSDKSettings.Scripts.HuaWei
{
    public class HmsCore : MonoBehaviour
    {
        /// <summary>
        /// 是否为成年人，防沉迷时使用
        /// </summary>
        public bool isAdult;
        /// <summary>
        /// Play time from Huawei in minutes; UpdatePlaySeconds converts it to seconds.
        /// </summary>
        public int  playerDuration;
        /// <summary>
        /// 多久(秒)从华为云端更新一次游玩时间
        /// </summary>
        [Tooltip("多久(秒)从华为云端更新一次游玩时间")]
        public float updateTime = 900f;
        
        private AndroidJavaClass _hmsMainActivityClass;
        /// <summary>
        /// LoginIn and UpdateDuration call into this object, so it must be set before either of
        /// them runs.
        /// </summary>
        private AndroidJavaObject _hmsMainActivity;
        
        /// <summary>
        /// Seconds of scaled time since the last play-time request.
        /// </summary>
        private float _timer=0f;
        
        //判断玩家是否已经登陆游戏
        private bool _isLogin;
        

        private void Awake()
        {
            Destroy(gameObject);
        }

        void Start()
        {
        
        }

        void Update()
        {  
        }

        public void UpdateDuration(){

            //不是成年人才需要进行防沉迷系统
            if (!isAdult)
            {
                //华为多久(秒)更新一次游玩时间 , 不能太过频繁，对性能有影响
                if (_timer < updateTime)
                {
                    // Time.deltaTime is scaled, so while PauseGame holds timeScale at 0 the timer
                    // stops and no request is sent.
                    _timer += Time.deltaTime;
                }
                else{
                    // Example: with updateTime 900 the request goes out on the first frame after
                    // 900 seconds have built up, and any overshoot is dropped by resetting to 0.
                    _timer = 0;
                    _hmsMainActivity.Call("UpdatePlayDuration");
                }
            }
        }

        public void LoginIn()
        {
            _hmsMainActivity.Call("CallLoginIn");
        }
        
        /// <summary>
        /// 暂停游戏
        /// </summary>
        public void PauseGame()
        {
            //游戏运行时暂停
            Time.timeScale = 0f;
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        public void StartGame()
        {
            Time.timeScale = 1f;
        }
        /// <summary>
        /// 获得从安卓传回来的玩家状态
        /// </summary>
        /// <param name="state">是否已经登陆游戏</param>
        public void GetLoginState(string state)
        {
            bool result;
            // bool.TryParse accepts true or false in any letter case; any other text leaves
            // _isLogin unchanged and logs nothing.
            if (bool.TryParse(state,out result))
            {
                _isLogin = result;
            }
        }
        
        /// <summary>
        /// 从华为获取玩家游玩时间
        /// </summary>
        /// <param name="playerDurationStr">玩家游玩时间</param>
        public void GetPlayDurationFromHms(string playerDurationStr)
        {
            int result;
            if (int.TryParse(playerDurationStr, out result))
            {
                playerDuration = result;
                // Example: the string 45 sets playerDuration to 45, and UpdatePlaySeconds then
                // stores 2700 seconds.
                UpdatePlaySeconds();
            }
            else
            {
                Debug.LogError("安卓端传入  playerDuration  参数错误");
            }
        }
        
        /// <summary>
        /// 获得玩家是否有登录信息，是否为成年人, 从华为获取防沉迷信息，只有玩家信息发生变化才执行
        /// </summary>
        /// <param name="isAdultStr">是否为成年人</param>
        public void GetIsAdultFromHms(string isAdultStr)
        {
            bool result;
            if (bool.TryParse(isAdultStr, out result))
            {
                isAdult = result;
                Debug.Log("玩家是否为成年人:" + isAdult);
                Debug.Log("是否注册实名:"+AntiAddictionSystem.Instance.IsRegistered);
                UpdateAntiSettings();
            }
            else
            {
                Debug.LogError("安卓端传入 isAdult 参数错误");
            }
        }

        /// <summary>
        /// 更新玩家游玩时间，同时存档
        /// </summary>
        public void UpdatePlaySeconds()
        {
            int oldSeconds = AntiAddictionSystem.Instance.PlayedSeconds;
        
            // Replaces the local count with Huawei's total rather than adding to it.
            AntiAddictionSystem.Instance.PlayedSeconds = playerDuration * 60;

            Debug.Log("游玩时间从" + oldSeconds + "s 更新到" + AntiAddictionSystem.Instance.PlayedSeconds + " s");
            AntiSaveSystem.SaveNow();
        }

        /// <summary>
        /// 更新防沉迷系统设置，是否为成年人 + 生日
        /// </summary>
        private void UpdateAntiSettings()
        {
            //十二岁生日，后期不向外人展示
            string[] today = System.DateTime.Now.ToString("yyyy:MM:dd").Split(':');
            string birthDay = "";
            if (!isAdult)
            {
                // The birthday keeps today's month and day and moves the year back 12 for a minor
                // or 24 for an adult, written as year-MM-dd.
                birthDay = (int.Parse(today[0]) - 12) + "-" + today[1] + "-" + today[2];
            }
            else
            {
                birthDay = (int.Parse(today[0]) - 24) + "-" + today[1] + "-" + today[2];
            }

            AntiSaveSystem.BirthDay = birthDay; 
            AntiSaveSystem.SaveNow();
            Debug.Log("更新防沉迷系统: 是否为成年人："+isAdult);
            AntiAddictionSystem.Instance.CheckDay(); //防沉迷系统真正起效的逻辑
        }
    }

}
