/*
 * Holds the controls of one screen, scales the screen's design size to the display, and turns
 * touch points into button states and handler calls. The size setter must run first, because it
 * computes the scale and offset that controls are built with and the shared touch margin. A touch
 * goes through TouchBegan, then any TouchMoved calls, then TouchEnded. The control picked at the
 * start is remembered by its index. If the touch is released inside that control's widened frame,
 * a public method on the scene named by the button is invoked by reflection.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class kScene : kProtocol
{
	protected kSceneType _type;
	protected List<kControl> _controls;
	protected int _controlIndex;
	protected Rect _controlFrame;
	protected kSize _size;
	protected float _scale;
	protected Vector2 _scaleOffset;		// width and height offset when display
	
	private const float OffsetBoundBase = 30f;
	/// <summary>
	/// Shared by every scene: each size assignment overwrites it with 30 times that scene's scale,
	/// so the most recently sized scene sets the touch margin for all.
	/// </summary>
	private static float s_OffsetBound = OffsetBoundBase;
	
	public kScene()
	{
		// A scene needs a design size to compute its scale, so the parameterless form is refused.
		throw new ArgumentException("Doesn't support this method");
	}
	public kScene(string size)
	{
		_controls = new List<kControl>();
		// Assigning through the property rather than the field runs the scaling in the setter.
		this.size = kCommon.convertSize(size);
		
	}
	public kSceneType type
	{
		get{ return _type;}
	}
	public List<kControl> controls
	{
		get{ return _controls;}
	}
	public kSize size
	{
		get{ return _size;}
		set 
		{ 
			_size = value;
			float sWidth = Screen.width;
			float sHeight = Screen.height;
			// Taking the larger ratio makes the scaled design cover the whole screen, so one axis
			// may overflow; for a 768x1280 design on a 1080x1920 screen the ratios are 1.40625 and
			// 1.5, so the scale is 1.5.
			float widthScale = sWidth / _size.width;
			float heightScale = sHeight / _size.height;
			
			_scale = Mathf.Max(widthScale , heightScale);
			
			s_OffsetBound = OffsetBoundBase * _scale;
			// The stored size becomes the on-screen size, 1152x1920 in that example.
			_size.width *= _scale;
			_size.height *= _scale;
			
			// Centres the scaled design; overflow gives a negative offset, here x = (1080 - 1152)
			// / 2 = -36 and y = 0.
			_scaleOffset.x = (sWidth  - _size.width ) / 2;
			_scaleOffset.y = (sHeight - _size.height) / 2; 
		}
	}
	public float scale
	{
		get{ return _scale;}
	}
	public Vector2 scaleOffset
	{
		get{ return _scaleOffset;}
	}
	
	public void addControl(kControl control)
	{
		
		_controls.Add(control);
	}
	public void insertView(kControl control, int index)
	{
		// An index equal to Count is refused, so this cannot append, and out-of-range calls are
		// ignored without notice.
		if(0 <= index && index < _controls.Count)
		{
			_controls.Insert(index, control);
		}
	}
	public kControl viewAtIndex(int index)
	{
		if(0 <= index && index < _controls.Count)
		{
			return _controls[index];
		}
		return null;
	}
	public int indexOfView(kControl control)
	{
		int index = 0;
		foreach(kControl tmp in _controls)
		{
			if(tmp == control)
			{
				return index;
			}
			index ++;
		}
		return -1;		
	}
	public void removeView(kControl control)
	{
		_controls.Remove(control);
	}
	public void removeViewAtIndex(int index)
	{
		// Unlike the other accessors this has no range check, so an invalid index throws from
		// List.
		_controls.RemoveAt(index);
	}
		
	public virtual bool TouchBegan(Vector2 point)
	{
		// Walks backwards because render draws in list order, so the last control is on top and
		// should win the tap; hidden controls are skipped.
		for(int i = _controls.Count-1; i >= 0; i--)
		{
			kControl ctrl = _controls[i];
			if(ctrl.hidden) continue;
			
			if(ctrl.frame.Contains(point))
			{
				_controlIndex = i;
				
				// The remembered frame is widened by the margin on every side, e.g. 45 pixels at
				// scale 1.5, so a finger that drifts slightly still counts as inside for
				// TouchMoved and TouchEnded.
				_controlFrame = ctrl.frame;
				_controlFrame.x -= s_OffsetBound;
				_controlFrame.y -= s_OffsetBound;
				_controlFrame.width += s_OffsetBound * 2f;
				_controlFrame.height += s_OffsetBound * 2f;
				
				if(ctrl is kButtonControl)
					((kButtonControl)ctrl).state = kControlState.Highlighted;
				else if(ctrl is kSwitchButtonControl)
					((kSwitchButtonControl)ctrl).state = kControlState.Highlighted;
									
				return true;
			}
		}
		// -1 marks that no control owns this touch, which makes the later phases do nothing.
		_controlIndex = -1;
		return false;
	}
	
	public virtual void TouchMoved(Vector2 point)
	{
		if(_controlIndex != -1)
		{
			kControl ctrl = _controls[_controlIndex];
			
			// Only buttons and switch buttons change state; other controls are tracked but left
			// untouched.
			if(_controlFrame.Contains(point))
			{
				if(ctrl is kButtonControl)
					((kButtonControl)ctrl).state = kControlState.Highlighted;
				else if(ctrl is kSwitchButtonControl)
					((kSwitchButtonControl)ctrl).state = kControlState.Highlighted;
			}
			else
			{
				if(ctrl is kButtonControl)
					((kButtonControl)ctrl).state = kControlState.OutOfBound;
				else if(ctrl is kSwitchButtonControl)
					((kSwitchButtonControl)ctrl).state = kControlState.OutOfBound;
			}
		}
	}
	
	public virtual void TouchEnded(Vector2 point)
	{
		if(_controlIndex != -1)
		{
			if(_controlFrame.Contains(point))
			{
				// should forward event
				ThrowTouchEvent(_controls[_controlIndex]);
			}
			// Cleared whether or not the release was inside, so each touch fires at most once.
			_controlIndex = -1;
		}
	}

	public virtual void render()
	{
		foreach(kControl control in _controls)
		{
			control.render();
		}
	}
	
	private void ThrowTouchEvent(kControl ctrl)
	{
		if(ctrl is kButtonControl)
		{
			kButtonControl btn = (kButtonControl)ctrl;
			// The highlight is reset before the handler runs, since the handler may replace the
			// whole scene.
			btn.state = kControlState.Normal;
			
			// GetMethod by name finds only public methods, so handlers must be public and take the
			// control as their single argument; a name with no match is skipped without error.
			MethodInfo methodInfo = this.GetType().GetMethod(btn.methodName);
			
			if(methodInfo != null)
                 methodInfo.Invoke(this, new object[]{ctrl});
		}
		else if(ctrl is kSwitchButtonControl)
		{
			kSwitchButtonControl btn = (kSwitchButtonControl)ctrl;
			
			btn.state = kControlState.Normal;
			
			MethodInfo methodInfo = this.GetType().GetMethod(btn.methodName);
			
			if(methodInfo != null)
                 methodInfo.Invoke(this, new object[]{ctrl});
		}
	}
}
