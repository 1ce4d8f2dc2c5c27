using Xunit;

public class SmokeTests : App
{
	[Fact]
	public void NewAccountReachesTheMainScene()
	{
		SignUp("joe@shop.com");
		Assert.Equal(Scenes.Main, UnityEngine.Application.loadedLevelName);
	}
}
