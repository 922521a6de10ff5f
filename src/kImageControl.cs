/*
 * A control that draws a single texture stretched over its frame.
 */
using UnityEngine;

public class kImageControl : kControl {

	Texture _image;
	kControlState _state;

	public kImageControl() {
	}
	
	/// <summary>
	/// Data format is "image;frame". Any fields after these are ignored.
	/// </summary>
	public kImageControl(string data, float scale, Vector2 offset) {
		string[] args = data.Split(';');
		_image = (Texture2D)Resources.Load(args[0]);
		_frame = kCommon.convertFrame( args[1], scale, offset);
	}
	
	
	public override void render () {
		if (_hidden)
		{
			return;
		}

		GUI.DrawTexture(_frame, _image);
	}
}
