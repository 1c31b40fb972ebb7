/*
 * Attaches click callbacks to UI objects. Get returns the object's listener and adds one on first
 * use, so repeated calls share one onClick. A click passes the object to onClick and does nothing
 * while onClick is unset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击监听 Turns a pointer click on its object into onClick.
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
