/// <summary>
/// The level gallery's cells (GalleryCanvasView). Packs and levels are 1-based.
/// </summary>
public interface ILevelsView
{
	void Init(ILevelsController controller);
	void AutoScroll(int pack, int level);
	void SetActiveLevel(int pack, int level);
	void SetLevelState(int pack, int level, bool isLocked, bool isComplete, bool star, bool mission);
	void OnLevelClick(int pack, int level);
}
