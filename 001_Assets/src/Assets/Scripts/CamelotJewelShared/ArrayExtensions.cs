// Extension methods for arrays.
public static class ArrayExtensions
{
	// True when the array is null or has no elements.
	public static bool IsNullOrEmpty<T>(this T[] aArray)
	{
		return aArray == null || aArray.Length == 0;
	}
}
