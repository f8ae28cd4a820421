/*
 * Gives each window type a static accessor that fetches its window from the window manager by
 * class name and caches it.
 */
using UnityEngine;

public class BaseWindowWrapper<T> : BaseWindow where T : BaseWindow  
{
    private static T instance_;
    public static T Instance
    {
        get
        {
            if (Singleton<WindowMgr>.Instance == null) return null;
            // A failed lookup, or a window that isn't a T, leaves the cache null, so the lookup
            // repeats on the next access.
            if (instance_ == null)
                instance_ = Singleton<WindowMgr>.Instance.GetWindow(typeof(T).Name) as T;
            return instance_; 
        }
    }
}
