/*
 * Ins returns the cached instance, else the first scene object of type T, else a new GameObject
 * named after T carrying a new T. OnApplicationQuit clears the cache. Init marks the object to
 * survive scene loads and runs only when a subclass calls it.
 */
using UnityEngine;

public class MSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T ins;
    private static readonly object syncRoot = new object();
    public static T Ins
    {
        //读取单例
        get
        {
            if (ins == null)
            {
                T obj = FindObjectOfType<T>();
                if (obj == null)
                {
                    lock (syncRoot)
                    {
                        var go = new GameObject();
                        go.name = typeof(T).Name;
                        ins = go.AddComponent<T>();
                    }
                }
                else
                {
                    ins = obj;
                }
            }
            return ins;
        }
    }

    //应用退出时清空单例
    public void OnApplicationQuit()
    {
        ins = null;
    }

    //切换场景时不销毁
    public virtual void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

}
