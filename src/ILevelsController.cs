/// <summary>
/// What the level gallery's view reports back (LevelGalleryModel).
/// </summary>
public interface ILevelsController
{
	void OnLevelClick(int pack, int level);
}
