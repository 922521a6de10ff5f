/*
 * Runs the app's screens from one persistent object. It keeps a single instance across level
 * loads, turns mouse or touch input into calls on the current scene, and draws that scene from
 * OnGUI. Every screen switch goes through ShowScene, which may clear other game objects, hides
 * ads, and then either loads the game level or builds a scene from an XML resource. Parser
 * callbacks build the scene: a Scene element creates the class named after the scene type, each
 * control element adds a control scaled by that scene, and the end of parsing runs per-screen
 * setup.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using Mono.Xml;

public class kSceneManager : MonoBehaviour, IHandler
{
	#region Common
	#region Declare	
	[SerializeField] private kAdvManager _advManager;
	
	/// <summary>
	/// Set by the first Awake; every static helper dereferences it, so none may run before that.
	/// </summary>
	private static kSceneManager s_Instance = null;
	private int _score;
	
	//touch event check param
	private bool _isTouchDevice = false;
	private Vector2 _lastTouchPos;
	
	private kSceneType _lastSceneType;
	private kSceneType _currSceneType;	
	private kScene _currScene;
	private float _heightScreen;
	#endregion
	#region Static
	public static bool GetSound()
	{
		return s_Instance.isSoundOn;
	}
	public static void SetSound(bool isOn)
	{
		s_Instance._isSoundOn = isOn;
		// Sound is switched by muting the global listener rather than individual sources.
		AudioListener.volume = isOn ? 1f : 0f;
	}
	public static kSceneManager shareInstance()
	{
		return s_Instance;
	}
	public static void ChangeTopScene()
	{ 
		s_Instance.ShowScene(kSceneType.TopScene); 
	}
	public static void ChangeResultScene(int score)
	{
		s_Instance.ShowResultScene(score); 
	}
	public static void ChangeGameScene()
	{ 
		s_Instance.ShowScene(kSceneType.GameScene); 
	}
	public static void ChangeManualScene()
	{
		s_Instance.ShowScene(kSceneType.ManualScene); 
	}
	public static void ChangeContinueScene(int score)
	{
	    kCommon.saveScore(score);
	    kCommon.saveBestScore(score);
	    
		// The score is saved in both branches; the continue screen appears only when at least one
		// gem is held, otherwise the result screen is shown directly.
		if (kCommon.getGem() > 0)
		{
		 	s_Instance.ShowScene(kSceneType.ContinueScene); 	
		}
		else
		{
			s_Instance.ShowResultScene(score);
		}
	}
	public static kScene GetCurrentScene()
	{
		return s_Instance._currScene; 
	}
	#endregion
	#region Accessors
	public bool isSoundOn
	{
		get {return _isSoundOn;}
	}
	#endregion
	#endregion
	#region Unity
	#region Inspector

	#endregion

	public bool _isSoundOn; 

	#region Function
	public void setHeightScreen(string strH)
	{
		// int.Parse throws on non-numeric text; the result replaces the height used to flip input
		// y.
		_heightScreen = int.Parse(strH);
	}
	public kAdvManager advManager
	{
		get{return _advManager;}
	}
	void Awake()
	{
		// Touch input is used only on Android and iOS; every other platform reads the mouse.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_isTouchDevice = true;
		}
		else
			_isTouchDevice = false;
		
		// A later copy, e.g. from reloading a level that contains this object, destroys itself so
		// only the first survives level loads.
		if(s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	
		_heightScreen = Screen.height;
		
		// In portrait the height is Screen.height, otherwise Screen.width is taken.
		if(Screen.orientation == ScreenOrientation.Portrait ||
		   Screen.orientation == ScreenOrientation.PortraitUpsideDown)
		{
			_heightScreen = Screen.height;
		}
		else
		{
			_heightScreen = Screen.width;
		}
		
		// Sound starts muted on each launch.
		SetSound(false);
		
		_lastSceneType = _currSceneType = kSceneType.TopScene;
		
		//send GA
		_advManager.GASendView(kGAViewType.top);
				
		s_Instance.ShowScene(kSceneType.TopScene);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Dispatch touch event
		if(_isTouchDevice)
		{
			if(Input.touchCount != 0)
			{
				// Only the first touch is handled. Input has its origin at the bottom left while
				// GUI frames use the top left, so y is flipped against the stored height: with
				// height 1920, a touch at y 100 becomes 1820.
				Vector2 point = Input.GetTouch(0).position;
				point.y = _heightScreen - point.y;
				// Stationary and Canceled phases are ignored, so a cancelled touch never reaches
				// TouchEnded.
				switch(Input.GetTouch(0).phase)
				{
				case TouchPhase.Moved:
					_currScene.TouchMoved(point);
					_lastTouchPos = point;
					break;
				case TouchPhase.Began:
					_currScene.TouchBegan(point);
					_lastTouchPos = point;
					break;
				case TouchPhase.Ended:
					_currScene.TouchEnded(point);
					_lastTouchPos = point;
					break;
				}
			}	
		}
		else
		{
			Vector2 point = Input.mousePosition;
			point.y = _heightScreen - point.y;
			if(Input.GetMouseButtonDown(0))
			{
				_currScene.TouchBegan(point);
				_lastTouchPos = point;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				_currScene.TouchEnded(point);
				_lastTouchPos = point;
			}
			else if(Input.GetMouseButton(0))
			{
				
			    // While the button is held, TouchMoved is sent only when the pointer has moved
			    // since the last event.
			    if(_lastTouchPos.x != point.x || _lastTouchPos.y != point.y)
				{
					_currScene.TouchMoved(point);
					_lastTouchPos = point;
				}
			}
		}
		
		// Escape, the Android back key, shows the exit popup on the top screen and returns from
		// the result screen to the top; other screens ignore it.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
		 	if (_currSceneType == kSceneType.TopScene)
		    {
				_advManager.showExitPostUp();
			}
			else if (_currSceneType == kSceneType.ResultScene)
			{
				ShowScene(kSceneType.TopScene);
			}
		}
	}

	void OnGUI()
	{
		if(_currScene != null)
		{
			// OnGUI can run several times per frame, so render runs once for each GUI event.
			_currScene.render();
		}
	}
	#endregion
	#endregion
	#region Scene Manager

	public void ShowScene(kSceneType sceneType)
	{
		
		
		// Other game objects are destroyed except when going to the continue screen or from it
		// back into the game, so a paused game survives while the player decides.
		if(sceneType != kSceneType.ContinueScene && !(sceneType == kSceneType.GameScene && _currSceneType == kSceneType.ContinueScene))
		{
			DefaultScene();
		}
		
		_advManager.hideAll();
		
		// Recorded before the switch so the game branch and LoadGameScene can tell where the
		// player came from.
		_lastSceneType = _currSceneType;
		
		//start new scene
		_currSceneType = sceneType;
		
		if(_currSceneType == kSceneType.GameScene)
		{
			_advManager.showAdvGameScene();
			
			// The level loads in a coroutine, so it arrives on a later frame than the scene object
			// created below.
			StartCoroutine(LoadGameScene());

			//send GA
			if(_lastSceneType == kSceneType.TopScene)
			{
				//send GA
				_advManager.GASendEvent(kGAViewType.top, kGALabelType.EventPlayID);
				
			}
			else if(_lastSceneType == kSceneType.ResultScene)
			{
				//send GA
				_advManager.GASendEvent(kGAViewType.result, kGALabelType.EventReplayID);
				
				
			}
			
			_advManager.GASendView(kGAViewType.play);
			
			// The game screen is not built from XML; its design size is fixed here.
			_currScene = new kGameScene("768,1280");
		}
		else
		{			
			// ParseXML runs synchronously, so _currScene is ready when this returns.
			ParseXML(_currSceneType);
		}		
	}
	
	public void ShowResultScene(int score)
	{
		_score = score;
		ShowScene(kSceneType.ResultScene);
		((kResultScene)_currScene).setScore(_score);
        
        _advManager.sendScore(_score);
	}
	

	#endregion

	#region Xml Reader and Scene Generator
	
	public void OnStartParsing(MiniParser parser) {

	}

	public void OnStartElement(string name,IAttrList attrs) 
	{
		if(name == "Scene")
		{
			string size = attrs.GetValue("size");
			// The class name is the scene type with a k prefix, e.g. TopScene maps to kTopScene,
			// which needs a constructor taking the size string.
			string sName = "k"+_currSceneType.ToString();
			
			_currScene = (kScene) Activator.CreateInstance(Type.GetType(sName), new object[] {size});
		}
		else if(name == "control")
		{
			// Controls must follow the Scene element, since they read its scale and offset; class
			// names that do not resolve to a type are skipped.
			Type type = Type.GetType(attrs.GetValue("class"));
			if(type != null)
			{
				string data = attrs.GetValue("data");
				kControl ctrl = (kControl)Activator.CreateInstance(type, new object[]{data, _currScene.scale, _currScene.scaleOffset});
				_currScene.addControl(ctrl);
			}
		}
	}

	public void OnEndElement(string name) 
	{
	}

	public void OnChars(string ch) 
	{
	}

	public void OnEndParsing(MiniParser parser) {

		// Per-screen setup waits until all controls exist, e.g. the top screen looks up its sound
		// button by position in the control list.
		if(_currSceneType == kSceneType.TopScene)
		{
			_advManager.showAdvTopScene();
			
			((kTopScene)_currScene).setupSoundButton();
		}
		else if(_currSceneType == kSceneType.ManualScene)
		{
			_advManager.showAdvManualScene();
		}
		else if(_currSceneType == kSceneType.ResultScene)
		{
		    _advManager.showAdvResultScene();
		}
		else if (_currSceneType == kSceneType.ContinueScene)
		{
		 	_advManager.showAdvContinueScene();
		    ((kContinueScene)_currScene).setup();
		}
	}

	private string xmlFilename(kSceneType sceneType)
	{
		// A path under a Resources folder without extension, e.g. Basecode/Datas/TopScene.
		return "Basecode/Datas/"+sceneType.ToString();//Based on resources
	}

	private void ParseXML(kSceneType sceneType)
	{
		// Cleared first, so a file without a Scene element leaves no scene rather than the
		// previous one.
		_currScene = null;
		
		string filename = xmlFilename(sceneType);
		IReader reader = new kReader(filename);

		MiniParser parser = new MiniParser();
		parser.Parse(reader, this);
	}
	#endregion
	#region Load GameScene additive
	IEnumerator LoadGameScene()
	{
	    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
	    Handheld.StartActivityIndicator();
	
		// Yields once, so the current frame finishes before loading.
		yield return new WaitForSeconds (0);
		// After the continue screen, ShowScene kept the game objects, so the existing game is
		// resumed instead of loading the level again.
		if (_lastSceneType != kSceneType.ContinueScene)
		{
		 	Application.LoadLevelAdditive("GameScene");
		}
		else
		{
		 	StickerMan stickerMan = (StickerMan)FindObjectOfType(typeof(StickerMan));
			stickerMan.ContinueGame();
		}
	}
	#endregion
	#region destroy all GameObject in scene
	private void DefaultScene()
	{
		// Compares names, not references, so any object that shares this manager's name is also
		// kept.
		GameObject[] startups = (GameObject[])FindObjectsOfType(typeof(GameObject));
	    foreach(GameObject startup in startups)
	    {
	        if(startup.name != this.name)
	        {
	            Destroy(startup);
	        }
	    }
	}
	#endregion
}
