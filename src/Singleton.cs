/// <summary>
/// Lazy singletons for plain classes: Instance builds T with its parameterless constructor on first
/// access. ISingleton is the empty base that T must derive from.
/// </summary>
public class ISingleton
{
}
/// <summary>
/// C# 单例模式
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> : ISingleton where T : ISingleton, new()
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
