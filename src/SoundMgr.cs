using UnityEngine;

/// <summary>
/// 音效管理器：从 Resources 的 Sound 目录读取音效，经本物体上的 AudioSource 播放一次。
/// </summary>
public class SoundMgr : SingletonMonoBehavior<SoundMgr>
{
    private AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();
        audioSource = Util.AddMissingComponent<AudioSource>(gameObject);
    }

    public void PlaySound(string name)
    {
        audioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }
}
