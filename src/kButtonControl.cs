/*
 * A button control that draws its normal image or a derived highlight image, depending on a state
 * that callers set. The kControlState enum gives two alias names for each of its first two values.
 */
using UnityEngine;

public enum kControlState {
	kUIControlStateNormal = 0,
	kUIControlStateHighlighted = 1,
	Normal = kUIControlStateNormal,
	Highlighted = kUIControlStateHighlighted,
	OutOfBound = 2,
};

public class kButtonControl : kControl {

	protected Texture2D _image;
	protected Texture2D _highlight;
	protected kControlState _state;
	protected string _methodName;

	public kButtonControl() {
	}

	/// <summary>
	/// Data format is "image;frame;methodName". The highlight texture is derived once from the
	/// image here, not at draw time.
	/// </summary>
	public kButtonControl(string data, float scale, Vector2 offset) {
		string[] args = data.Split(';');
		_image = (Texture2D)Resources.Load(args[0]);
		_highlight = kCommon.createHighlight(_image);
		_frame = kCommon.convertFrame(args[1], scale, offset);
		_methodName = args[2];
	}

	public kControlState state {
		get{ return _state;}
		set{_state = value;}
	}

	public string methodName {
		get {return _methodName;}
	}
	
	public override void render () {
		if (_hidden)
		{
			return;
		}
		
		// Only Highlighted selects the highlight texture, so both Normal and OutOfBound draw the
		// plain image.
		GUI.DrawTexture(_frame, _state == kControlState.Highlighted ? _highlight : _image);
	}
}
