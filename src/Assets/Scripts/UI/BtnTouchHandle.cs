/*
 * Turns Unity pointer events on a UI element into three callbacks that other scripts subscribe to.
 * isDown records a press in progress, so moving back onto the element while still pressed fires
 * OnTouchDown again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnTouchHandle : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler,IPointerEnterHandler
{

    private bool isDown;
    public delegate void TouchAction();
    /// <summary>
    /// The delegates start null; += on null just stores the handler, and each call site checks for
    /// null before invoking.
    /// </summary>
    public TouchAction OnTouchDown;
    public TouchAction OnTouchUp;
    public TouchAction OnTouchExit;

    void OnEnable()
    {
        
    }

    void Init()
    {
        OnTouchDown = () => { };
        OnTouchUp= () => { };
        OnTouchExit = () => { };
    }

    /// <summary>
    /// 添加自定义触控按下事件
    /// </summary>
    /// <param name="action"></param>
    public void AddOnTouchDown(TouchAction action)
    {
        OnTouchDown += action;
    }

    /// <summary>
    /// 添加自定义触控放开事件
    /// </summary>
    /// <param name="action"></param>
    public void AddOnTouchUp(TouchAction action)
    {
        OnTouchUp += action;
    }

    /// <summary>
    /// 添加自定义离开按钮事件
    /// </summary>
    /// <param name="action"></param>
    public void AddOnTouchExit(TouchAction action)
    {
        OnTouchExit += action;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnTouchDown?.Invoke();
        // isDown is cleared only on pointer up, not on exit.
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnTouchUp?.Invoke();
        isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(OnTouchExit!=null)
            OnTouchExit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Press, drag off (exit fires), then drag back on: OnTouchDown fires a second time.
        if (isDown)
            OnTouchDown?.Invoke();
    }
}
