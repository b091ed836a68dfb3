/// <summary>
/// A process-wide flag, false until some code sets isTutorial.
/// </summary>
public static class TutorialInterface
{
	public static bool isTutorial;
}
