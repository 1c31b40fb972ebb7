/*
 * Plays a named sound once, loading its clip from the Audio resource folder on every call, on an
 * AudioSource added to this object on first use.
 */
using UnityEngine;

//音效名称 与Assets/Resources/Audio下的文件同名
public class AudioName
{
    public const string click = "click";
    public const string clickThief = "clickThief";
    public const string catVoice = "catVoice";
}

public class AudioManager : MSingleton<AudioManager>
{
    private AudioSource mSource;

    public void PlaySound(string name)
    {
        if (mSource == null)
        {
            mSource = gameObject.AddComponent<AudioSource>();
        }
        mSource.PlayOneShot(MSingleton<ResourceManager>.Ins.Load<AudioClip>(ResType.Audio, name));
    }
}
