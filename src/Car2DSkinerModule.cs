/// <summary>
/// The skin module the cars carry: the example skins, drawn from startIndex on.
/// </summary>
[System.Serializable]
public class Car2DSkinerModule : Car2dExampleSkinerModule
{
	public void Init(int startIndex)
	{
		Render.SetLayerDepth(BodySkin.BodySprites.root, startIndex);
	}
}
