/// <summary>
/// Holds the single progress object, created (and loaded) on first access.
/// </summary>
public class ProgressBase<T> where T : class, new()
{
	static T p_instance;

	public static T instance
	{
		get
		{
			if (p_instance == null)
				p_instance = new T();
			return p_instance;
		}
	}
}
