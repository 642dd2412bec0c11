/// <summary>
/// Creates one T with new() on the first Instance read, without locking.
/// </summary>
public class Singleton<T> where T: new()
{
    private static T m_instance;
    protected Singleton() { }
    public static T Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new T();
            return m_instance;
        }
    }
}
