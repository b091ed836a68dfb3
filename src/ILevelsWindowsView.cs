/// <summary>
/// The level gallery's windows (GalleryCanvasViewWindows).
/// </summary>
public interface ILevelsWindowsView
{
	void Init(ILevelsController controller);
	void SetCupsStar(string cups, string stars);
	void ShowBuyPack(string price);
	void ShowCongrats();
	void ShowTurnireOpened();
}
