/*
 * A two-state button that draws on and off images, each with its own derived highlight. It starts
 * off, and callers flip or set the state.
 */
using UnityEngine;

public class kSwitchButtonControl : kButtonControl {

	Texture2D _offImage;
	Texture2D _offHighlight;
	bool _isOn;
	
	public kSwitchButtonControl() {
	}
	
	/// <summary>
	/// Data format is "onImage;offImage;frame;methodName". Both highlight textures are derived
	/// here.
	/// </summary>
	public kSwitchButtonControl(string data, float scale, Vector2 offset) {
		string[] args = data.Split(';');
		_image = (Texture2D)Resources.Load(args[0]);
		_offImage = (Texture2D)Resources.Load(args[1]);
		_highlight = kCommon.createHighlight(_image);
		_offHighlight = kCommon.createHighlight(_offImage);
		_frame = kCommon.convertFrame(args[2], scale, offset);
		_methodName = args[3];
		_isOn = false;
	}
	
	public bool isOn {
		get {return _isOn;}
	}
	
	public void switchState() {
		_isOn = !_isOn;
	}
	
	public void switchState(bool nIsOn) {
		_isOn = nIsOn;
	}
	
	public override void render () {
		if (_hidden)
		{
			return;
		}
		
		// Four textures are possible: on or off, each plain or highlighted depending on _state.
		if (_isOn) {
			GUI.DrawTexture(_frame, _state == kControlState.Highlighted ? _highlight : _image);
		}
		else {
			GUI.DrawTexture(_frame, _state == kControlState.Highlighted ? _offHighlight : _offImage);
		}
	}
}
