using UnityEngine;

public enum OrderLayerType
{
    mostbottom,
    bottom,
    center,
    top,
    mosttop,
}

/// <summary>
/// The people layer that a character entering this BoxTigger is moved under.
/// </summary>
public class ColliderOrderData : MonoBehaviour
{
    public OrderLayerType orderLayerType;
}
