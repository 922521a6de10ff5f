/*
 * An image control that blinks on and off a fixed number of times and then hides itself. Reset
 * makes it visible again, and optional flags mirror it horizontally or vertically.
 */
using UnityEngine;

public class kHightlightImageControl : kControl {

	Texture2D _image;
	float _elapsed;
	float _duration;
	bool _display;
	int _numberDisplay;
	int _totalDisplay;
	bool _isFlipX;
	bool _isFlipY;

	public kHightlightImageControl(string data, float scale, Vector2 offset) {
		
		string[] args = data.Split(';');
		string imageName = args[0];
		_image = (Texture2D)Resources.Load(imageName);
		_frame = kCommon.convertFrame( args[1], scale, offset);
		
		// Data format is "image;frame;interval;toggles". Starting _elapsed at the interval makes
		// the first render toggle right away.
		_elapsed = _duration = float.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture);
		
		_numberDisplay = 0;
		_totalDisplay = int.Parse(args[3]);
		_display = true;
	}

	public bool isFlipX {
		get {return _isFlipX;}
		set {_isFlipX = value;}
	}
	
	public bool isFlipY {
		get {return _isFlipY;}
		set {_isFlipY = value;}
	}
	
	public override void render() {
		if (_hidden) {
			return;
		}

		if (_duration > 0) {
			if (_elapsed >= _duration) {
				_elapsed = 0.0f;
				_display = !_display;
				
				_numberDisplay = _numberDisplay + 1;
				// With toggles = 4, the image goes off, on, off and then on, at which point the
				// control hides. The image is still drawn on that last frame, since the hidden
				// check only runs at the start of render.
				if (_numberDisplay >= _totalDisplay) {
					_numberDisplay = 0;
					_hidden = true;
				}
			}
			_elapsed += Time.deltaTime;

			if (_display) {
				Rect frame = _frame;
				// Moving the origin to the far edge and negating the size makes DrawTexture draw
				// the image mirrored within the same rectangle.
				if (_isFlipX) {
					frame.x = frame.x + _frame.width;
					frame.width = - _frame.width;
				}
				if (_isFlipY) {
					frame.y = frame.y + _frame.height;
					frame.height = - _frame.height;
				}
				GUI.DrawTexture(frame, _image);
			}
		}
	}

	public void Reset() {
		_hidden = false;
	}

	
	
}
