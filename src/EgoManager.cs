/*
 * Keeps one persistent manager that the rest of the game reaches through Current. On awake it
 * sizes the camera adaption and canvas scaler from the design resolution and creates the
 * dark-modal and camera-fade overlays. It then runs Init, which marks the game inited, raises
 * On_InitedHandle, and sets up GUIControl and the extra modules. GotoLevel stores loadingLevel and
 * loads the scene named "Level" plus the level name, and Unity's sceneLoaded callback finishes the
 * switch in LevelLoaded. Static events report pause, resume, level, focus and iCloud changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EgoManager : BaseObject {
	public const string Version = "1.0.1";
	
	public delegate void BackMainHandle ();
	public delegate void InitedHandle();
	public delegate void LevelExitHandle();
	public delegate void LevelLoadedHandle(string level);
	public delegate void LevelLoadingHandle(string level);
	public delegate void PauseHandle();
	public delegate void ResumeHandle();
	public delegate void SimpleHandle ();
	public delegate void iCloudDataChanged ();
	
	public static event InitedHandle On_InitedHandle;
	public static event PauseHandle On_PauseHandle;
	public static event ResumeHandle On_ResumeHandle;
	public static event LevelLoadingHandle On_LevelLoadingHandle;
	
	public static event LevelLoadedHandle On_LevelLoadedHandle;
	/**当退出关卡*/
	public static event LevelExitHandle On_LevelExitHandle;
	/**当返回到主场景*/
	public static event BackMainHandle On_BackMainHandle;
	/**当iCloud数据改变*/
	public static event iCloudDataChanged On_iCloudDataChanged;
	/**程序进入后台*/
	public static event SimpleHandle On_ApplicationSuspendHandle;
	/**程序进入前台*/
	public static event SimpleHandle On_ApplicationResumeHandle;
	
	public ScreenName firstScene;
	public ScreenName mainScene;
	public ScreenName gameScene;
	
	[Header("属性")]
	public float devWidth = 1920;
	public float devHeight = 1080;
	public bool isLandscape = true;

	public bool supportICloud = true;

	public bool showIphoneXSafeArea;
	public bool showFPS;
	
	[Header("Screen")]
	[Tooltip("相对于Resources的路径")]
	public string sceneFolder = "Scenes";
	public string windowFolder = "Windows";

	[Header("Other")]
	public CameraAdaption cameraAdaption;
	public CanvasScaler canvasScaler;
	public Transform uiParent;
	public Transform antiParent;
	
	public GameObject darkPrefab;
	public GameObject camreaFadePrefab;
	
	public AudioSource bgmSource;
	public Transform sceneLayer;
	public Transform windowLayer;

	public GUIControl.ScreenCfg[] sceneCfgs;
	public GUIControl.ScreenCfg[] windowCfgs;
	
	public EgoModule[] extraModules;
	
	public const string LEVEL_PREFIX = "Level";
	
	private static EgoManager instance;
	
	/**这个值表示instance这个变量是否可用*/
	private static bool isReady = false;
	/**游戏是否已经开始. 在游戏开始，且UI创建完毕之前应当是false，使Inited返回false。*/
	private static bool inited = false;
	
	private DarkModal darkModal;
	private CameraFade camreaFade;
	private static GameObject fpsObject;
	
	/////////LEVEL
	private string loadingLevel;
	private bool isPause = false;
	private string currentLevel;
	
	/**手机端，根据设备的不同获取到的屏幕高宽比可能不一样, 将设计分辨率也让计算出来比较困难.
	 * 故手机端暂时都是按照1080p作为标准来*/
	private const float fullDisplayAspectRatio = 1.86f;
	
	public static EgoManager Current {
		get {
			return instance;
		}
	}
	
	public bool IsPause {
		get {
			return isPause;
		}
	}
	
	public static bool Inited {
		get {
			return inited;
		}
	}
	
	public string CurrentLevel {
		set {
			if(this.currentLevel != value){
				this.currentLevel = value;
			}
		}
		get {
			return currentLevel;
		}
	}
	
	public static bool IsReady {
		get {
			return isReady;
		}
	}
	
	protected override void OnReadyAwake(){
		base.OnReadyAwake();
		
		// Set before anything else so that Current and IsReady already work for code run from Init
		// below.
		instance = this;
		isReady = true;
		
		this.cameraAdaption.devWidth = this.devWidth;
		this.cameraAdaption.devHeight = this.devHeight;
		this.cameraAdaption.adaptByLandscape = this.isLandscape;
		
		this.cameraAdaption.devWidth = this.devWidth;
		this.cameraAdaption.devHeight = this.devHeight;

		this.canvasScaler.referenceResolution = new Vector2(this.devWidth, this.devHeight);
		// Unity's matchWidthOrHeight scales by width at 0 and by height at 1. A display wider than
		// fullDisplayAspectRatio matches height in landscape and width in portrait, and narrower
		// screens take the opposite.
		if(IsFullDisplay()){
			canvasScaler.matchWidthOrHeight = isLandscape ? 1 : 0;
		}else{
			canvasScaler.matchWidthOrHeight = isLandscape ? 0 : 1;
		}
		
		
		// Keeps this object alive across the Single-mode scene loads that GotoLevel performs.
		GameObject.DontDestroyOnLoad(this.gameObject);
		
		if(this.darkPrefab != null){
			// The dark modal is placed under windowLayer and the fade under uiParent, and each
			// gets its rect offsets reset.
			GameObject dark = EgoTool.Instance(this.darkPrefab, windowLayer);
			dark.name = "DarkModal";
			EgoTool.ResetRectTransformOffset(dark.transform);
			this.darkModal = dark.GetComponent<DarkModal>();
		}
		
		if(this.camreaFadePrefab != null){
			GameObject fade = EgoTool.Instance(this.camreaFadePrefab, uiParent);
			this.camreaFade = fade.GetComponent<CameraFade>();
			EgoTool.ResetRectTransformOffset(this.camreaFade.transform);
			fade.name = "CameraFade";
		}
		
		if(showFPS){
			ShowFPS();
		}
		
		// Init runs last so that darkModal already exists when UpdateDarkModal uses it.
		this.Init();
	}
	
	protected override void OnEnable () {
		base.OnEnable();
		// Subscribed only while enabled. OnSceneLoaded then sees every scene load, additive ones
		// included, and filters them.
		SceneManager.sceneLoaded += OnSceneLoaded;
	}
	
	protected override  void OnDisable () {
		base.OnDisable();
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}
	
	void OnSceneLoaded (Scene scene, LoadSceneMode loadMode)
	{
		// Only a Single-mode load of a scene whose name starts with "Level" can complete a level
		// change.
		if(scene.name.StartsWith(LEVEL_PREFIX) && loadMode == LoadSceneMode.Single){
			OnLevelLoaded();
		}
	}

	void OnLevelLoaded ()
	{
		// Loads before Init are ignored. So are level scenes opened through GotoScene or
		// LoadLevelAsync, which leave loadingLevel empty.
		if(!Inited){
			return;
		}
		
		if(!string.IsNullOrEmpty(loadingLevel)){
			LevelLoaded();
		}
	}
	
	#region iCloud Code
	private void ICloudChangeHandle (string empty)
	{
		if(On_iCloudDataChanged != null){
			On_iCloudDataChanged();
		}
	}
	#endregion
	#region iOS and Android
	/// <summary>
	/// Unity focus message: gaining focus raises On_ApplicationResumeHandle and losing it raises
	/// On_ApplicationSuspendHandle.
	/// </summary>
	void OnApplicationFocus(bool focus){
		if(focus){
			if(On_ApplicationResumeHandle != null){
				On_ApplicationResumeHandle();
			}
		}else{
			if(On_ApplicationSuspendHandle != null){
				On_ApplicationSuspendHandle();
			}
		}
	}
	#endregion


	void Init(){
		// Set before raising On_InitedHandle so handlers already see Inited as true. GUIControl
		// must be set up before UpdateDarkModal reads its current window.
		inited = true;
		
		if(On_InitedHandle != null){
			On_InitedHandle();
		}
		
		InitGUIControl();
		
		UpdateDarkModal();
		
		InitExtraModules();
	}
	
	private void InitExtraModules ()
	{
		// Each array entry must be assigned; a null element throws and stops the remaining modules
		// from initializing.
		for(int i = 0, max = this.extraModules.Length; i < max; ++i){
			this.extraModules[i].Init();
		}
	}

	private void InitGUIControl(){
		GUIControl.Init(new GUIControl.ScreenProperty(){
			sceneCfgs = sceneCfgs,
			windowCfgs = windowCfgs,
			sceneLayerParent = this.sceneLayer,
			windowLayerParent = this.windowLayer,
			sceneFolder = sceneFolder,
			windowFolder = windowFolder
		});
		
		// Keeps the dark modal in step with whichever window GUIControl shows; OnDestroy
		// unsubscribes it.
		GUIControl.On_WindowChangeHandle += OnWindowChangeHandle;
	}
	
	protected override void OnStart(){
		base.OnStart();
		// Depends on GUIControl.Init having run in Init.
		GUIControl.ChangeSceneUI(this.firstScene);
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();
		
		// Clears the IsReady flag but leaves instance as is, so IsReady, not a null Current, tells
		// callers the manager is gone.
		isReady = false;
		GUIControl.On_WindowChangeHandle -= OnWindowChangeHandle;
	}
	
	void OnWindowChangeHandle ()
	{
		this.UpdateDarkModal();
	}
	
	private void UpdateDarkModal ()
	{
		// The dark layer goes behind the current window only when that window is modal. With no
		// window it is closed.
		EgoWindow showWindow = GUIControl.CurrentWindow;
		if(showWindow != null){
			bool modal = showWindow.modal;
			ShowDark(showWindow, modal);
			return;
		}
		
		ShowDark(null, false);
	}

	private void ShowDark (EgoWindow parent, bool show)
	{
		if(this.darkModal != null){
			if(show){
				this.darkModal.Show(parent);
			}else{
				this.darkModal.Close();
			}
		}
	}
	
	/** 
	 * the Dark to Light, Camera Fade has completed 
	 * @param complete the Fade Complete handle 
	 * */
	public void DarkToLight(){ DarkToLight(0.2f); }
	public void DarkToLight(float time){ DarkToLight(time, null); }
	/// <summary>
	/// All DarkToLight overloads end here, the shortest with a 0.2 second fade. Without a fade
	/// overlay the call is skipped and complete is never invoked.
	/// </summary>
	public void DarkToLight(float time, System.Action complete){
		if(camreaFade != null){
			camreaFade.DarkToLight(time, complete);
		}
	}
	
	/** 
	 * Light to Dark, Camera Fade has completed
	 * @param complete the Fade Complete handle 
	 * */
	public void LightToDark(float time){ LightToDark(time, null); }
	/// <summary>
	/// Like DarkToLight, this does nothing and never calls complete when no fade overlay exists.
	/// </summary>
	public void LightToDark(float time, System.Action complete){
		if(camreaFade != null){
			camreaFade.LightToDark(time, complete);
		}
	}
	
	public void StopDarkEffect(){
		if(camreaFade != null){
			camreaFade.StopEffect();
		}
	}
	
	public bool IsCameraFadeDark {
		get {
			// False whenever no fade overlay was created.
			return camreaFade != null && camreaFade.IsDark;
		}
	}
	
	public void ChangeBgm(AudioClip bgm){
		if(bgmSource != null){
			// Assigning the same clip again returns early so the track does not restart. Passing
			// null clears the clip and calls Play on an empty source.
			if(bgmSource.clip == bgm){
				return;
			}
			bgmSource.clip = bgm;
			bgmSource.Play();
		}
	}

	public void MuteBgm(bool mute){
		if(bgmSource != null){
			bgmSource.mute = mute;
		}
	}

	public static void ShowFPS(){
		// Created once as a persistent object; later calls only reactivate it after CloseFPS hid
		// it.
		if(fpsObject == null){
			fpsObject = new GameObject("FPS");
			fpsObject.AddComponent<FPS>();
			GameObject.DontDestroyOnLoad(fpsObject);
		}else{
			fpsObject.SetActive(true);
		}
	}
	
	public static void CloseFPS(){
		if(fpsObject != null){
			fpsObject.SetActive(false);
		}
	}
	
	#region Level
	public static void ReloadLevel(){
		// The name is read before GotoLevel runs LevelExit, which empties CurrentLevel, so the
		// reload still gets the old name.
		if(Inited && !string.IsNullOrEmpty(EgoManager.Current.CurrentLevel)){
			EgoManager.Current.GotoLevel (EgoManager.Current.CurrentLevel);
		}
	}
	
	public void GotoLevelAsync(string level){
		GotoLevel(level, true);
	}
	
	public void GotoLevel(string level){
		GotoLevel(level, false);
	}
	
	private void GotoLevel(string level, bool isAsync){
		// Ignored while another level is loading.
		if(!string.IsNullOrEmpty(loadingLevel)){
			return;
		}
		
		this.loadingLevel = level;
		if(On_LevelLoadingHandle != null){
			On_LevelLoadingHandle(level);
		}
		// Passing false clears CurrentLevel and raises On_LevelExitHandle without looking up or
		// destroying LevelObject.
		this.LevelExit(false);
		
		// Both branches finish through OnSceneLoaded, so with the async load loadingLevel stays
		// set until the scene arrives. For example, GotoLevelAsync("3") loads scene "Level3".
		if(isAsync){
			SceneManager.LoadSceneAsync(ExchangeLevelName(level));
		}else{
			SceneManager.LoadScene(ExchangeLevelName(level));
		}
	}
	
	public static void GotoScene(string sceneName){
		SceneManager.LoadScene(sceneName);
	}
	
	/// <summary>
	/// Unlike GotoLevel, these static loaders set no loadingLevel, so OnLevelLoaded does not treat
	/// them as a level change.
	/// </summary>
	public static AsyncOperation LoadLevelAsync(string level){
		return SceneManager.LoadSceneAsync(ExchangeLevelName(level));
	}

	public static void LoadLevelAdditive(string level){
		SceneManager.LoadScene(ExchangeLevelName(level), LoadSceneMode.Additive);
	}

	public static AsyncOperation LoadLevelAdditiveAsync(string level){
		return SceneManager.LoadSceneAsync(ExchangeLevelName(level), LoadSceneMode.Additive);
	}

	/// <summary>
	/// Unloads asynchronously, and the returned operation is discarded.
	/// </summary>
	public static void UnloadLevel(string level){
		SceneManager.UnloadSceneAsync (ExchangeLevelName(level));
	}

	/** 设置level为当前场景 */
	public static bool SetActiveLevel(string level){
		return EgoManager.SetActiveScene(ExchangeLevelName(level));
	}

	/** 将场景设置为当前场景 */
	public static bool SetActiveScene(string sceneName){
		// Returns Unity's result, which is false when no loaded scene has that name.
		return SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
	}


	/// <summary>
	/// Maps a level name to its scene name, e.g. "5" to "Level5"; OnSceneLoaded relies on the same
	/// prefix.
	/// </summary>
	private static string ExchangeLevelName(string level){
		return LEVEL_PREFIX + level;
	}
	
	/**
	 * 返回主界面
	 * */
	public void GotoMainScene(){
		// Blocked while a level is loading, just like GotoLevel.
		if(!string.IsNullOrEmpty(loadingLevel)){
			return;
		}

		// Exits with deleteLevel true, so an object named LevelObject is found and destroyed
		// before the main screen UI is shown.
		LevelExit();
		
		GUIControl.ChangeSceneUI(mainScene);
		if(On_BackMainHandle != null){
			On_BackMainHandle();
		}
	}

	public void LevelExit(){
		LevelExit(true);
	}
	
	public void LevelExit(bool deleteLevel){
		// Cleared first so exit handlers already see an empty CurrentLevel.
		currentLevel = "";
		if(deleteLevel){
			// GameObject.Find matches only active objects, and just the first one named
			// LevelObject is destroyed.
			GameObject levelObject = GameObject.Find("LevelObject");
			if(levelObject != null){
				GameObject.Destroy(levelObject);
			}
		}
		
		if(On_LevelExitHandle != null){
			On_LevelExitHandle();
		}
	}
	
	void LevelLoaded ()
	{
		// CurrentLevel takes the loaded name before the game screen is shown and
		// On_LevelLoadedHandle is raised. Clearing loadingLevel last reopens GotoLevel and
		// GotoMainScene.
		currentLevel = loadingLevel;
		GUIControl.ChangeSceneUI(gameScene);
		
		if(On_LevelLoadedHandle != null){
			On_LevelLoadedHandle(loadingLevel);
		}
		loadingLevel = "";
	}
	#endregion
	
	public void PauseGame(){
		isPause = true;
		// A time scale of 0 stops scaled time. ResumeGame always restores 1, not any earlier
		// value.
		Time.timeScale = 0;
		if(On_PauseHandle != null){
			On_PauseHandle();
		}
	}
	
	public void ResumeGame(){
		isPause = false;
		
		Time.timeScale = 1.0f;
		if(On_ResumeHandle != null){
			On_ResumeHandle();
		}
	}
	
	public float CameraOrthographicSize {
		get {
			// Falls back to the main camera until the adaption component has initialized.
			if(this.cameraAdaption != null && this.cameraAdaption.IsInit){
				return this.cameraAdaption.CameraSize;
			}else{
				return Camera.main.orthographicSize;
			}
		}
	}
	
	private Canvas mRootCanvas;
	public Canvas RootCanvas {
		get {
			// Looked up once from the canvas scaler's object and then cached.
			if(mRootCanvas == null){
				mRootCanvas = canvasScaler.GetComponent<Canvas>();
			}
			return mRootCanvas;
		}
	}
	
	// ------------- 适配iphoneX -------------
	/** 是否是全面屏手机 */
	public static bool IsFullDisplay(){
		float screenHeight = Screen.height;
		// True when width divided by height exceeds 1.86. For example, 2340x1080 gives about 2.17
		// and counts, while 1920x1080 gives 1.78 and does not.
		return !(Screen.width*1.0f / screenHeight <= fullDisplayAspectRatio);
	}
	
	/** 是否是iPhoneX */
	public static bool IsIPhoneX(){
		string mo = SystemInfo.deviceModel;
		
		// Substring match of SystemInfo.deviceModel against two fixed identifiers; any other model
		// returns false.
		if(mo.Contains("iPhone10,3") || mo.Contains("iPhone10,6")){
			return true;
		}
		return false;
	}
}
