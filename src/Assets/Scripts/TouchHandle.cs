/*
 * Forwards UI pointer down, up and exit events to callbacks held in static delegates. Every
 * TouchHandle instance shares the same three handler lists, and the static Add methods append to
 * them. Down and up skip invoking when their list is null, and exit checks for null explicitly.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchHandle : MonoBehaviour,  IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public delegate void TouchAction();
    private static TouchAction OnTouchDown;
    private static TouchAction OnTouchUp;
    private static TouchAction OnTouchExit;

    private void OnEnable()
    {
    }

    void Init()
    {
        // Replaces each list with an empty delegate, which drops any handlers already added.
        OnTouchDown = delegate { };
        OnTouchUp = delegate { };
        OnTouchExit = delegate { };
    }

    /// <summary>
    /// 添加按下事件
    /// </summary>
    /// <param name="action">行为</param>
    public static void AddOnTouchDown(TouchAction action)
    {
        OnTouchDown += action;
    }


    /// <summary>
    /// 添加抬起事件
    /// </summary>
    /// <param name="action">行为</param>
    public static void AddOnTouchUp(TouchAction action)
    {
        OnTouchUp += action;
    }

    /// <summary>
    /// 添加移出事件
    /// </summary>
    /// <param name="action">行为</param>
    public static void AddOnTouchExit(TouchAction action)
    {
        OnTouchExit += action;
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        OnTouchDown?.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnTouchUp?.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (OnTouchExit != null)
        {
            OnTouchExit.Invoke();
        }
    }
}
