/*
 * The in-game overlay scene. Its constructor parses a layout resource into controls, centring them
 * inside the scene. A pause button swaps the visible control set and freezes Time.timeScale, and a
 * full-screen manual image, while shown, takes over both drawing and touches. Other game code
 * pushes score, gems, touch lock and warning or tutorial cues into fixed control indexes.
 */
using UnityEngine;
using Mono.Xml;

class kGameScene : kScene, IHandler {

	float _lastTimeScale;
	bool _isShowManual;
	Texture2D _manualTexture;
	Rect _manualFrame;
	bool _lockTouch;
	Vector2 offset;
	int count;

	/// <summary>
	/// The parser calls back into OnStartElement for each element, so _scale, _size and
	/// _scaleOffset from the base constructor must be set before parsing starts.
	/// </summary>
	public kGameScene(string size) : base(size){
		_controls = new System.Collections.Generic.List<kControl>();
		offset = Vector2.zero;
		count = 0;
		
		kReader reader = new kReader("Basecode/Datas/StopScene");
		MiniParser parser = new MiniParser();
		parser.Parse(reader, this);

		_manualTexture = (Texture2D)Resources.Load("Basecode/image_bs/manual");
		_isShowManual = false;
		_manualFrame = kCommon.fullScreen(_scaleOffset);
		Handheld.StopActivityIndicator();

	}

	/// <summary>
	/// While the manual is shown, a touch only dismisses it and is not passed on to the scene's
	/// controls.
	/// </summary>
	public override bool TouchBegan(Vector2 point) {
		if (_isShowManual) {
			_isShowManual = false;
		}
		else {
			base.TouchBegan(point);
			return true;
		}
		
		return true;
	}
	
	public override void render () {
		if (_isShowManual) {
			GUI.DrawTexture(_manualFrame, _manualTexture);
		}
		else {
			base.render();
		}
	}
	
	public void btnPause_Click(kButtonControl sender) {

		// This ignores a second pause while already frozen, and any pause while touch is locked.
		// That keeps _lastTimeScale from being overwritten with zero.
		if (Time.timeScale == 0.0f || _lockTouch) {
			return;
		}
		
		hiddenStopScene(false);
		_lastTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
	}
	
	public void btnResume_Click(kButtonControl sender) {
		hiddenStopScene(true);
		Time.timeScale = _lastTimeScale;
	}

	public void btnManual_Click(kButtonControl sender) {

		_isShowManual = true;
	}

	/// <summary>
	/// The time scale is restored before leaving, because Time.timeScale is global and would
	/// otherwise stay frozen in the next scene.
	/// </summary>
	public void btnTop_Click(kButtonControl sender) {
		Time.timeScale = _lastTimeScale;
		kSceneManager.ChangeTopScene();
	}
	
	/// <summary>
	/// The distance is truncated toward zero and shown with an "m" suffix, so 12.9 becomes "12m".
	/// </summary>
	public void setScore(float score) {
		string text = ((int)score).ToString() + "m";
		((kLabelControl)_controls[1]).text = text;
	}

	public void setLockTouch(bool isLockTouch) {
		_lockTouch = isLockTouch;
	}

	public void setGems(int gem) {
		((kLabelControl)_controls[3]).text = gem.ToString();
	}

	/// <summary>
	/// Index 0 is handled apart from the rest: pausing (isHidden false) shows every other control
	/// and hides index 0, and resuming does the reverse.
	/// </summary>
	void hiddenStopScene(bool isHidden) {
		for (int i = 1,ii = _controls.Count; i < ii; i++) {
			_controls[i].hidden = isHidden;
		}
		
		_controls[0].hidden = !isHidden;
	}

	public void ShowWarning(bool isLeft) {
		kHightlightImageControl control = (kHightlightImageControl)_controls[5];
		control.isFlipX = isLeft;
		control.Reset();
	}

	public void ShowTutorial(bool isMirror) {
		kHightlightImageControl control = (kHightlightImageControl)_controls[6];
		control.isFlipY = isMirror;
		control.Reset();
	}

	
	//========================================parse text
	public void OnStartParsing(MiniParser parser) {

	}

	public void OnStartElement(string name, IAttrList attrs) {
		if (name == "Scene") {
			// The offset centres the layout: if the scene is 1000 wide and the layout 800,
			// offset.x is _scaleOffset.x + 100.
			kSize size = kCommon.convertSize(attrs.GetValue("size"), _scale);
			offset.x = _scaleOffset.x + (_size.width - size.width) / 2.0f;
			offset.y = _scaleOffset.y + (_size.height - size.height) / 2.0f;
		}
		else if (name == "control") {
			System.Type type = System.Type.GetType(attrs.GetValue("class"));
			if (type != null) {
				string data = attrs.GetValue("data");
				kControl control;
				if (count >= 0) {
					// Each control class named in the layout needs a public (string, float,
					// Vector2) constructor for reflection to find. Controls start hidden.
					control = (kControl)System.Activator.CreateInstance(type, data, _scale, offset);
					control.hidden = true;
				}
				else {
					control = (kControl)System.Activator.CreateInstance(type, data, _scale, _scaleOffset);
				}
				addControl(control);
			}
			count++;
		}
	}
	
	public void OnEndElement(string name) {
	}
	
	public void OnChars(string ch) {
	}
	
	/// <summary>
	/// Once parsing ends, only the control at index 0 is made visible.
	/// </summary>
	public void OnEndParsing(MiniParser parser) {
		_controls[0].hidden = false;
	}
}
