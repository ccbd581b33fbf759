/*
 * Relays pointer down, up and exit events to registered callbacks. The delegates are static, so
 * handlers added through any instance run for pointer events on every instance.
 */
using UnityEngine; 
using UnityEngine.EventSystems; 

public class SelectSkinTouchHandle : MonoBehaviour,IPointerDownHandler,IPointerUpHandler, IPointerExitHandler 
{ 

	public delegate void TouchAction(); 

	private static TouchAction OnTouchDown; 
	private static TouchAction OnTouchUp; 
	private static  TouchAction OnTouchExit; 

	void OnEnable()
	{
	}

	private void Init() 
	{ 
		// Replaces all registered handlers with empty ones.
		OnTouchDown = () => { }; 

		OnTouchUp = () => { }; 

		OnTouchExit = () => { }; 
	} 

	public void AddOnTouchDown(TouchAction action)
	{ 
		OnTouchDown += action; 
	} 

	public void AddOnTouchUp(TouchAction action)
	{ 
		OnTouchUp += action; 
	} 

	public void AddOnTouchExit(TouchAction action)
	{ 
		OnTouchExit += action; 
	} 

	public void OnPointerDown(PointerEventData eventData)
	{ 
		// With no handler added the delegate is null, so the event is ignored.
		if (OnTouchDown == null) 
		{ 
			return; 
		} 

		OnTouchDown ();
	} 

	public void OnPointerUp(PointerEventData eventData)
	{ 
		if (OnTouchUp == null) 
		{ 
			return; 
		} 

		OnTouchUp (); 
	} 

	public void OnPointerExit (PointerEventData eventData) 
	{ 
		if (OnTouchExit == null) 
		{ 
			return; 
		} 

		OnTouchExit (); 
	} 
}
