/// <summary>
/// Lazily built, one instance per type. Destroy drops the instance, so the next Instance() builds
/// a new one.
/// </summary>
public class ISingleton<T> where T : class, new()
{
	private static T _instance;

	public static T Instance()
	{
		if (_instance == null)
		{
			_instance = new T();
		}
		return _instance;
	}

	public static void Destroy()
	{
		_instance = null;
	}
}
