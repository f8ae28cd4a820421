/*
 * Wraps Resources.Load so that each missing asset logs its type and path; callers still get null
 * and must check for it.
 */
using UnityEngine;

/// <summary>
/// 本地资源加载：UI 图片与预制体都从 Resources 读取，缺失时报错并返回 null。
/// </summary>
public class LocalAssetMgr : Singleton<LocalAssetMgr>
{
    public Sprite Load_UISprite(string folder, string name)
    {
        // Folder "Icon" and name "coin" give the path "Icon/coin".
        return Load<Sprite>(folder + "/" + name);
    }

    public GameObject Load_Prefab(string path)
    {
        return Load<GameObject>(path);
    }

    private T Load<T>(string path) where T : Object
    {
        T asset = Resources.Load<T>(path);
        if (asset == null)
        {
            Debug.LogError("error " + typeof(T).Name + " not found: " + path);
        }
        return asset;
    }
}
