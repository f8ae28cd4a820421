/*
 * Singleton base for Unity components. Instance returns the cached T, or else finds one in the
 * scene, or else creates a new GameObject named after T with the component added. Awake destroys
 * any extra copy and its GameObject.
 */
using UnityEngine;

public class SingletonMonoBehavior<T>: MonoBehaviour where T: MonoBehaviour
{

    static T _Instance;
    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<T>();
                if( _Instance == null)
                    _Instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
                
            return _Instance;
        }
    }  
    

    protected virtual void Awake()
    {
        if (this != Instance)
        {
            GameObject go = this.gameObject;
            GameObject.Destroy(this);
            GameObject.Destroy(go);
            Debug.LogWarning("has instance destory "+ typeof(T).Name);
        }
    }



}
