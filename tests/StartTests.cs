using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void NewPlayerFadesIntoComix ()
	{
		Load ("MainPreloader", 300);
		Assert.Equal ("Comix", Application.loadedLevelName);
	}
}
