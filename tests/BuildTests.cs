using Xunit;

public class BuildTests {

	[Fact]
	public void MenuSceneStartsWithGunOne(){
		Game.Start();
		Game.Wait(0.1f);
		Assert.Equal("Hunter", Game.Text("txt_Name"));
	}
}
