/// <summary>
/// A menu pane. Show and Hide return the seconds their animation takes.
/// </summary>
public interface IPane
{
	float Show();
	float Hide();
}
