/*
 * Runs the built program as its own dotnet process and types commands into standard input. It then
 * checks the printed output: the menu at start, the mission text after loading, and messages for
 * an unknown object and an unknown method.
 */
using System.Diagnostics;
using Xunit;

// The start, as a new user runs it: typed commands in, what the screen shows out.
public class PlayerTests {

	[Fact]
	public void PlayerStartsInTheMenuLoadsTheLevelAndSaysWhatItDoesNotKnow(){
		// The assembly path is quoted so a path with spaces stays one argument.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Scenes).Assembly.Location + "\"");
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		Process player = Process.Start(start);
		player.StandardInput.Write("show\nload LoadingScene 1\nwait 1\nshow\nbogus Fire\nUIHandler Nope\nshow\n");
		// Closing input ends the command list, which lets the program finish and exit with code 0.
		player.StandardInput.Close();
		string output = player.StandardOutput.ReadToEnd();
		player.WaitForExit();
		Assert.Contains("scene MenuScene, time scale 1", output);
		Assert.Contains("txt_Name \"Hunter\"", output);
		Assert.Contains("Coins \"0\"", output);
		Assert.Contains("UpdateMoregamesCount \"3\"", output);
		Assert.Contains("_Targetmission \"Mission: 1\"", output);
		Assert.Contains("_TargetText \"Shoot down the 2 targets\"", output);
		Assert.Contains("    freebulletspopup\n", output);
		Assert.Contains("\nno object bogus\nno method Nope on UIHandler\nscene LoadingScene", output);
		Assert.Equal(0, player.ExitCode);
	}
}
