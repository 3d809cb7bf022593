/// <summary>
/// Gives a fresh empty value when there is nothing to load.
/// </summary>
public static class ItemFactory<T> where T : new()
{
	public static T GetNewItem()
	{
		return new T();
	}
}
