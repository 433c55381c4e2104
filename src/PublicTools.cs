/// <summary>
/// Treats two floats as equal when they differ by less than 0.0001, so 0.30001 equals 0.3.
/// </summary>
public static class PublicTools
{
	public static bool isFloatEqual(float a, float b)
	{
		return System.Math.Abs(a - b) < 0.0001f;
	}
}
