using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clase aberta para modiicar os item list ele tem varias "interfaces" e tambem as "interfaces" dele
/// </summary>
public class StyledItem : MonoBehaviour {
	/// <summary>
	/// The base versions do nothing, and each getter returns null. Callers must handle null when a
	/// subclass does not override them.
	/// </summary>
	public virtual void Populate(object o)
	{
		
	}
	
	public virtual Selectable GetSelectable()
	{
		return null;
	}
	
	public virtual Button GetButton()
	{
		return null;
	}
	
	public virtual Text GetText()
	{
		return null;
	}
	
	public virtual RawImage GetRawImage()
	{
		return null;
	}
	
	public virtual Image GetImage()
	{
		return null;
	}
}  
