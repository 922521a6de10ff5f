/*
 * A text control whose font, size, colour and alignment all come from a semicolon-separated data
 * string.
 */
using UnityEngine;

public class kLabelControl : kControl {

	GUIStyle _lblStyle;
	string _text;

	public kLabelControl() {
	}
	
	public kLabelControl(string data, float scale, Vector2 offset) {
		//data have following format text;framex,y,w,h;font;fontsize;color;alignment(0~8);
		string[] args = data.Split(';');
		_text = args[0];
		_frame = kCommon.convertFrame(args[1], scale, offset);
		// The font size scales with the layout: size 24 at scale 0.5 gives 12, and any fraction is
		// truncated by the int cast.
		float size = float.Parse(args[3]) * scale;
		_lblStyle = new GUIStyle();
		_lblStyle.font = (Font)Resources.Load("Fonts/" + args[2]);
		_lblStyle.fontSize = (int)size;
		_lblStyle.normal.textColor = kCommon.convertColor(args[4]);
		// Values 0 to 8 map onto TextAnchor in order, from UpperLeft to LowerRight.
		_lblStyle.alignment = (TextAnchor)int.Parse(args[5]);
		_lblStyle.fontStyle = FontStyle.Normal;
	}

	public string text {
		get {return _text;}
		set {_text = value;}
	}

	public override void render() {
		if (_hidden)
		{
			return;
		}
		
		GUI.Label(_frame, _text, _lblStyle);
	}
}
