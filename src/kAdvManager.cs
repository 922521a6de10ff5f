/*
 * Bridges the game to a native Android controller class for ads, sharing, leaderboards and
 * analytics. Only the first instance is kept as a singleton, reachable through shareInstance and
 * surviving scene loads; later copies destroy themselves in Awake. Awake records the runtime
 * platform, and each bridge method checks it, so on any platform other than Android those calls do
 * nothing. Each bridge call gets the current Unity activity and invokes one static Java method by
 * name, passing the activity first. Start hands over the tracking ID, and the share methods build
 * their message text from the serialized strings.
 */
using UnityEngine;

public class kAdvManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake and compared against by every bridge method, so until Awake has run none of
	/// them reach Java.
	/// </summary>
	RuntimePlatform _platform;

	/// <summary>
	/// Inspector-set strings: title, hash tag and the text pieces are concatenated into the share
	/// message, while the tracking ID goes only to the native start call.
	/// </summary>
	[SerializeField] string _kGameTitle;
	[SerializeField] string _kHashTag;
	[SerializeField] string _kTrackingID;
	[SerializeField] string _twitter1;
	[SerializeField] string _pointUnit;
	[SerializeField] string _twitter2;

	/// <summary>
	/// Stays null until the first instance's Awake runs, and shareInstance returns it unchanged, so
	/// callers that run earlier get null.
	/// </summary>
	static kAdvManager s_Instance = null;
	public static kAdvManager shareInstance()
	{
		return s_Instance;
	}

	/// <summary>
	/// The first instance claims the singleton and is kept across scene loads; any later instance
	/// destroys its own GameObject. The platform is recorded on both paths.
	/// </summary>
	public void Awake() {
		if (s_Instance == null) {
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}

		_platform = Application.platform;
	}

	public void OnDestroy() {
		if (Application.isEditor) {
			return;
		}

	}

	// Use this for initialization
	public void Start () {
		// Start does nothing in the editor. On Android the start call carrying the tracking ID is
		// made before the ID-text call.
		if (Application.isEditor) {
			return;
		}
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// UnityPlayer.currentActivity is the running Android activity; the native controller
			// receives it as the first argument of every call in this class.
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManagerStart", aCurrentActivity, _kTrackingID);          
			aCls.CallStatic("kAdvManager_ShowAIDText", aCurrentActivity);
		}
	}

	/// <summary>
	/// Fresh Java class handles are created on every call here and in the methods below; nothing is
	/// cached between calls.
	/// </summary>
	public void hideAll() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_HideAll", aCurrentActivity);
		}
	}

	/// <summary>
	/// Native method names are plain strings, so a mismatch with the Java controller only shows up
	/// at runtime on a device.
	/// </summary>
	public void showAdvTopScene() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowAdvTop", aCurrentActivity);
		}
	}
	/// <summary>
	/// The Java method name here is ShowAdvPlay rather than one matching this C# name, so search
	/// the Java side for that string.
	/// </summary>
	public void showAdvGameScene() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowAdvPlay", aCurrentActivity);
		}
	}
	/// <summary>
	/// Sends the ShowAdvResult native call. It takes no arguments beyond the activity.
	/// </summary>
	public void showAdvResultScene() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowAdvResult", aCurrentActivity);
		}
	}
	/// <summary>
	/// Sends the ShowAdvManual native call. It takes no arguments beyond the activity.
	/// </summary>
	public void showAdvManualScene() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowAdvManual", aCurrentActivity);
		}
	}

	/// <summary>
	/// The Java name is ShowContinue, without the Adv prefix the other scene calls use.
	/// </summary>
	public void showAdvContinueScene() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowContinue", aCurrentActivity);
		}
	}
	/// <summary>
	/// Forwards straight to the native ShowGamefeat method. No other state is touched.
	/// </summary>
	public void showGameFeat() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowGamefeat", aCurrentActivity);
		}
	}

	/// <summary>
	/// Forwards straight to the native ShowReview method. No other state is touched.
	/// </summary>
	public void showReview() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowReview", aCurrentActivity);
		}
	}

	/// <summary>
	/// Forwards straight to the native ShowExitPostUp method. No other state is touched.
	/// </summary>
	public void showExitPostUp() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowExitPostUp", aCurrentActivity);
		}
	}

	/// <summary>
	/// The message is the title, then "#" and the hash tag, then a space and a link whose query
	/// ends with the hash tag again. For example, title "Run" and tag "run" give "Run#run" followed
	/// by the link ending in "run".
	/// </summary>
	public void showTwitter() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			string aText = _kGameTitle + "#" + _kHashTag + " http://games.example/adlink/?t=" + _kHashTag;
			aCls.CallStatic("kAdvManager_ShowTwitter", aCurrentActivity, aText);
		}
	}

	/// <summary>
	/// The score is placed between _twitter1 and _pointUnit. For example, title "Run", _twitter1 "
	/// scored ", score 120, _pointUnit "pt", _twitter2 "!" and tag "run" give "Run scored
	/// 120pt!#run" followed by the link.
	/// </summary>
	public void showTwitter(int score) {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			string aText = _kGameTitle + _twitter1 + score + _pointUnit + _twitter2 + "#" + _kHashTag + " http://games.example/adlink/?t=" + _kHashTag;
			aCls.CallStatic("kAdvManager_ShowTwitter", aCurrentActivity, aText);
		}
	}

	/// <summary>
	/// Builds exactly the same text as showTwitter(int) but sends it to ShowLine, so any change to
	/// the message format has to be made in both places.
	/// </summary>
	public void showLine(int score) {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			string aText = _kGameTitle + _twitter1 + score + _pointUnit + _twitter2 + "#" + _kHashTag + " http://games.example/adlink/?t=" + _kHashTag;
			aCls.CallStatic("kAdvManager_ShowLine", aCurrentActivity, aText);
		}
	}

	/// <summary>
	/// Forwards straight to the native ShowMiberixGame method. It passes only the activity.
	/// </summary>
	public void showMiberixGame() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowMiberixGame", aCurrentActivity);
		}
	}

	/// <summary>
	/// Opens the leaderboard on the native side. It passes only the activity.
	/// </summary>
	public void showLeaderboard() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowLeaderboard", aCurrentActivity);
		}
	}

	/// <summary>
	/// The score crosses to Java as an int argument with no conversion.
	/// </summary>
	public void sendScore(int score) {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_SendScore", aCurrentActivity, score);
		}
	}

	/// <summary>
	/// Forwards straight to the native ShowMrdAstaWall method. It passes only the activity.
	/// </summary>
	public void showMrdAstaWall() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowMrdAstaWall", aCurrentActivity);
		}
	}

	/// <summary>
	/// Forwards straight to the native ShowGameSelection method. It passes only the activity.
	/// </summary>
	public void showGameSelection() {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_ShowGameSelection", aCurrentActivity);
		}
	}

	/// <summary>
	/// The enum is cast to int, so the native side receives its numeric value, not its name;
	/// reordering kGAViewType members changes which view gets reported.
	/// </summary>
	public void GASendView(kGAViewType index) {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_SendViewWithIndex", aCurrentActivity, (int)index);
		}
	}
	/// <summary>
	/// Sends two ints, the view category first and then the label. The same numeric-value rule
	/// holds for both enums.
	/// </summary>
	public void GASendEvent(kGAViewType idxCategory, kGALabelType idxLabel) {
		if (_platform == RuntimePlatform.Android) {
			// AndroidJavaInterfaceへの参照を取得
			AndroidJavaClass aCls = new AndroidJavaClass("com.syrovik.kadvmanager.kAdvController");
			AndroidJavaClass uCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject aCurrentActivity = uCls.GetStatic<AndroidJavaObject>("currentActivity");
			aCls.CallStatic("kAdvManager_SendEventWithIndex", aCurrentActivity, (int)idxCategory, (int)idxLabel);
		}
	}
}
