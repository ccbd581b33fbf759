/*
 * Forwards Unity pointer events on this object to caller-supplied callbacks, tracking whether the
 * pointer is held so that re-entering while pressed fires the down callback again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ADDownLoadGameTouchHandle : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    

    /// <summary>
    /// Set on pointer down and cleared only on pointer up, so it stays true after the pointer
    /// leaves while held.
    /// </summary>
    private bool isDown;

    public delegate void TouchAction();

    public TouchAction OnTouchDown;

    public TouchAction OnTouchUp;

    public TouchAction OnTouchExit;

    private void OnEnable()
    {
    }

   

    private void Init()
    {
        this.OnTouchDown = (() => { });
        this.OnTouchUp = (() => { });
        this.OnTouchExit = (() => { });
    }
    /// <summary>
    /// Handlers combine with +=, so adding the same action twice makes it run twice per event.
    /// </summary>
    public void AddOnTouchDown(TouchAction action)
    {
        this.OnTouchDown += action;
    }

    public void AddOnTouchUp(TouchAction action)
    {
        this.OnTouchUp += action;
    }

    public void AddOnTouchExit(TouchAction action)
    {
        this.OnTouchExit += action;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (this.OnTouchDown != null)
        {
            this.OnTouchDown();
        }
        this.isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.OnTouchUp != null)
        {
            this.OnTouchUp();
        }
        this.isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (this.OnTouchExit == null)
        {
            return;
        }
        this.OnTouchExit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Treats sliding back onto the object while still pressed as a fresh press.
        if (this.isDown && this.OnTouchDown != null)
        {
            this.OnTouchDown();
        }
    }

   
}
