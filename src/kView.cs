/*
 * Builds a tree of views: each view keeps its list of children, and a child gets its parent link
 * when it is added or inserted. hitTest counts a point as inside when this view's own frame or any
 * descendant's frame contains it, so all frames must use the same coordinates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class kView
{
	protected kView _superView;
	protected List<kView> _subviews;
	protected kProtocol _delegate;
	protected Rect _frame;
	
	public kView()
	{
		_subviews = new List<kView>();
		_superView = null;
		_frame = new Rect(0,0,0,0);
	}
	public kView(Rect frame)
	{
		_subviews = new List<kView>();
		_superView = null;
		_frame = frame;
	}
	
	public List<kView> subviews
	{
		get{ return _subviews;}
	}
	
	public void addSubview(kView view)
	{
		_subviews.Add(view);
		view.setSuperView(this);
	}
	public void insertView(kView view, int index)
	{
		// An index equal to Count is refused, so this cannot append; addSubview does that.
		if(0 <= index && index < _subviews.Count)
		{
			_subviews.Insert(index, view);
			view.setSuperView(this);
		}
	}
	public kView viewAtIndex(int index)
	{
		if(0 <= index && index < _subviews.Count)
		{
			return _subviews[index];
		}
		return null;
	}
	public int indexOfView(kView view)
	{
		int index = 0;
		foreach(kView tmp in _subviews)
		{
			if(tmp == view)
			{
				return index;
			}
			index ++;
		}
		return -1;		
	}
	public void removeView(kView view)
	{
		_subviews.Remove(view);
	}
	public void removeViewAtIndex(int index)
	{
		_subviews.RemoveAt(index);
	}	
	
	public bool hitTest(Vector2 point)
	{
		foreach(kView subview in _subviews)
		{
			if(subview.hitTest(point))
			{
				return true;
			}
		}
		// Children are checked first and need not lie inside this frame.
		return _frame.Contains(point);
	}
	
	public virtual void render()
	{
	}
	
	protected void setSuperView(kView sView)
	{
		_superView = sView;
	}
	
}
