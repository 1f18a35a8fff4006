/// <summary>
/// Marks an object that can be shot down; GameController keeps such objects to remove them when the
/// mission ends.
/// </summary>
public interface IShootingDown
{
}
