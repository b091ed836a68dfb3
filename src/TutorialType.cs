/// <summary>
/// The race tutorial's hints (RaceManager.ShowTutorial).
/// </summary>
public enum TutorialType
{
	Rotate,
	Turbo,
	Rocket
}
