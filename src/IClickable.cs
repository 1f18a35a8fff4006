/// <summary>
/// An object the Clicker taps. Clicked returns the seconds taps stay locked afterwards.
/// </summary>
public interface IClickable
{
	float Clicked();
}
