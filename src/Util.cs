using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 通用工具：组件查找与添加、文本设置、EventTrigger 监听。
/// </summary>
public static class Util
{
    /// <summary>
    /// The T already on the object, else a new one.
    /// </summary>
    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    public static T AddMissingComponent<T>(Transform trans) where T : Component
    {
        return AddMissingComponent<T>(trans.gameObject);
    }

    /// <summary>
    /// The T on the child at the path; logs an error naming the path and returns null when there is none.
    /// </summary>
    public static T GetChildControl<T>(GameObject go, string path) where T : Component
    {
        Transform child = go.transform.Find(path);
        T comp = child == null ? null : child.GetComponent<T>();
        if (comp == null)
        {
            Debug.LogError("GetChildControl " + typeof(T).Name + " not found: " + go.name + "/" + path);
        }
        return comp;
    }

    /// <summary>
    /// The RefLanguage text of the key in the current language.
    /// </summary>
    public static void SetText(Text text, string key)
    {
        text.text = RefLanguage.GetText(key);
    }

    /// <summary>
    /// The value followed by its unit, e.g. "3$/a".
    /// </summary>
    public static void SetText(Text text, object value, string unit)
    {
        text.text = value + unit;
    }

    public static void AddListener(EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> callback)
    {
        GetEntry(trigger, type).callback.AddListener(callback);
    }

    public static void RemoveListener(EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> callback)
    {
        GetEntry(trigger, type).callback.RemoveListener(callback);
    }

    /// <summary>
    /// The trigger's entry for that event, made when missing.
    /// </summary>
    private static EventTrigger.Entry GetEntry(EventTrigger trigger, EventTriggerType type)
    {
        EventTrigger.Entry entry = trigger.triggers.Find(e => e.eventID == type);
        if (entry == null)
        {
            entry = new EventTrigger.Entry();
            entry.eventID = type;
            trigger.triggers.Add(entry);
        }
        return entry;
    }
}
