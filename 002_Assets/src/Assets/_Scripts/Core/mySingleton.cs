/// <summary>
/// Lazy singleton for the plain-class managers: reached as both mySingleton&lt;X&gt;.Instance and X.Instance.
/// </summary>
public class mySingleton<T> where T : class, new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            // Made on first access with the parameterless constructor, then kept for the rest of
            // the program.
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}
