/// <summary>
/// Gender values starting at 1, so Female is 2 and 0 is unnamed.
/// </summary>
public enum FB_Gender
{
	Male = 1,
	Female,
}
