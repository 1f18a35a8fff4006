/// <summary>
/// The camera flight of a mission scene. Intro and Outro start their clip and return its length in
/// seconds; Skip ends the one playing.
/// </summary>
public interface IIntroOutro
{
	float Intro();
	float Outro();
	void Skip();
}
