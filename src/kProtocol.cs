/*
 * Reports by reflection whether the concrete class exposes a public method with the given name.
 */
using UnityEngine;
using System.Reflection;

public abstract class kProtocol
{
	protected kProtocol()
	{
		
	}
	
	public virtual bool respondsToSelector(string sel)
	{
		MethodInfo methodInfo = this.GetType().GetMethod(sel);
		return (methodInfo != null);
	}
}
