/*
 * Loads assets by kind and name from Resources, using the kind's enum name as the folder:
 * (ResType.UI, "ChatBubble") loads "UI/ChatBubble".
 */
using UnityEngine;

/// <summary>
/// 资源类型 The folder under Assets/Resources/ that holds each kind.
/// </summary>
public enum ResType
{
    UI,
    AI,
    Effect,
    Data,
    Audio,
}

public class ResourceManager : MSingleton<ResourceManager>
{
    public T Load<T>(ResType type, string name) where T : UnityEngine.Object
    {
        return Resources.Load<T>(type + "/" + name);
    }

    /// <summary>
    /// The copy takes name as its own, without the "(Clone)" suffix that Instantiate adds, and is
    /// set active or inactive as asked.
    /// </summary>
    public GameObject LoadAndCreatGameObj(ResType type, string name, bool active, Transform parent)
    {
        GameObject go = GameObject.Instantiate(Load<GameObject>(type, name), parent);
        go.name = name;
        go.SetActive(active);
        return go;
    }
}
