/*
 * UI panel base class. UIManager instantiates a panel prefab, calls OnCreat once, then calls Open
 * or Open(objs) each time the panel is shown. Subclasses override these methods, Close and
 * Release. By default Open(objs) ignores its arguments and only activates the GameObject, and
 * Release runs from Unity's OnDestroy. The lookup helpers find children by relative path under a
 * given parent or under the panel itself, and return null when the parent or child is missing.
 */
using UnityEngine;
using UnityEngine.UI;


public enum PanelRootLv
{
    None=0,
    Bottom=1,
    Middle=2,
    Top=3,
}

public abstract class BaseUIPanel :MonoBehaviour
{
    /// <summary>
    /// 当前面板初始层级
    /// </summary>
    public PanelRootLv mNowRootLv = PanelRootLv.Bottom;

    private void Awake()
    {
        
        
    }
    #region 基本操作
    /// <summary>
    /// 通过Instant方式创建，就会走该方法
    /// </summary>
    public virtual void OnCreat()
    {
       
    }
    public virtual void Open(params object[] objs)
    {
        Open();
    }
    public virtual void Open()
    {
        //显示界面
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        
    }

    void OnDestroy()
    {
        Release();
    }
    protected virtual void Release()
    {

    }
    #endregion

    #region 按钮点击事件
    /// <summary>
    /// The default click handler plays the click sound, so overrides that call base keep the sound.
    /// </summary>
    public virtual void OnEventListener(GameObject obj)
    {
        MSingleton<AudioManager>.Ins.PlaySound(AudioName.click);
    }


    /// <summary>
    /// Adds OnEventListener to every UIEventListener below parent, inactive ones included because
    /// of the true argument. Each call adds another subscription, so calling it twice on one parent
    /// makes a click run the handler twice.
    /// </summary>
    protected void InitEvent(Transform parent)
    {
        if (parent != null)
        {
            var btns = parent.GetComponentsInChildren<UIEventListener>(true);
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].onClick += OnEventListener;
            }
        }


    }

    #endregion

    #region 控件处理

    /// <summary>
    /// 获取Unity中的物体  ，找工具类
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public GameObject GetGameObject(string path, Transform parent)//指定在那里找
    {

        Transform trans =GetTransform(path, parent);
        return trans != null ? trans.gameObject : null;
    }

     public GameObject GetGameObject(string path)//直接在自己身上找
    {

        return GetGameObject(path,transform);
    }

    public Transform GetTransform(string path, Transform parent)
    {
        if (parent != null)
        {
            // Transform.Find takes a slash-separated relative path, so "A/B" goes down two levels.
            return parent.Find(path);
        }
        return null;
    }

    public Transform GetTransform(string path)
    {
        return GetTransform(path,transform);
    }

    /// <summary>
    /// 得到当前对象上的对应脚本
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <returns></returns>
    public T GetComponent<T>(string path, Transform parent) where T : Component
    {
        Transform trans = GetTransform(path,parent);
        if(trans != null)
        {
            return trans.GetComponent<T>();
        }
        return null;
    }

    public T GetComponent<T>(string path) where T : Component
    {
        return GetComponent<T>(path, transform);
    }

    /// <summary>
    /// Returns the existing T on obj, or adds a new one. obj itself must not be null.
    /// </summary>
    public T GetOrAddComponent<T>(GameObject obj) where T : Component
    {
        var t = obj.GetComponent<T>();
        if (t == null)
        {
            t = obj.AddComponent<T>();
        }

        return t;
    }
    #endregion
}
