/*
 * An image control that cycles through a list of textures, stepping one frame each time the
 * per-frame interval has passed while it is rendered.
 */
using UnityEngine;

public class kAnimationImageControl : kControl {

	Texture[] _textures;
	float _elapsed;
	float _duration;
	int _curIndex;
	int _count;

	public kAnimationImageControl() {
	}

	/// <summary>
	/// Data format is "name1,name2,...;frame;interval". The interval is parsed with invariant
	/// culture, so it always uses a dot decimal.
	/// </summary>
	public kAnimationImageControl(string data, float scale, Vector2 offset) {
		string[] args = data.Split(';');
		string[] imageNames = args[0].Split(',');
		_count = imageNames.Length;
		_textures = new Texture[_count];
		for (int i = 0; i < _count; i++) {
			_textures[i] = (Texture)Resources.Load(imageNames[i]);
		}
		_frame = kCommon.convertFrame( args[1], scale, offset);
		_curIndex = 0;
		
		// Starting _elapsed at the full interval makes the first render advance right away. With
		// three images and 0.2 s, index 1 shows first, then 2, 0, 1 roughly every 0.2 s.
		_elapsed = _duration = float.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public override void render() {
		if (_hidden) {
			return;
		}
		
		// A zero or negative interval draws nothing, because the draw call sits inside this check.
		if (_duration > 0) {
			if (_elapsed >= _duration) {
				_elapsed = 0.0f;
				_curIndex = _curIndex + 1;
				if (_curIndex >= _count) {
					_curIndex = 0;
				}
			}
			_elapsed += Time.deltaTime;
			
			GUI.DrawTexture(_frame, _textures[_curIndex]);
			
		}
	}
}
