/*
 * An image control that shows one texture chosen by index from a list of names. It draws nothing
 * until an index is set.
 */
using UnityEngine;

public class kSelectionImageControl : kImageControl {

	string[] _textures;
	Texture2D _curTexture;
	
	public kSelectionImageControl() {
	}
	
	public kSelectionImageControl(string data, float scale, Vector2 offset) {
		if (_hidden)
		{
			return;
		}
		
		string[] args = data.Split(';');
		_textures = args[0].Split(',');
		_frame = kCommon.convertFrame( args[1], scale, offset);
	}
	
	/// <summary>
	/// Each call loads the named texture again. With names "a,b,c", setIndex(2) loads "c", and an
	/// index outside the list throws IndexOutOfRangeException.
	/// </summary>
	public void setIndex(int index) {
		_curTexture = (Texture2D)Resources.Load(_textures[index]);
	}
	
	public override void render () {
		if (_curTexture != null && !_hidden)
		{
			GUI.DrawTexture(_frame, _curTexture);
		}

	}
}
