/*
 * Replays a command script through Program.Command inside Log: the cover, the garage purchase of
 * the next car, and Level1. It checks that the captured output holds the buy sound, the ingame
 * scene and a clock at 00:01, and that Car2 is now the user's car.
 */
using System;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void TheReadmeSessionReachesALevelWhoseClockCounts () {
		string screen = Log (() => {
			Load ("Cover");
			foreach (string line in new [] { "Cover.OnPlayer", "wait 2", "Garage.OnRight", "Garage.BuyCar", "Garage.Play", "wait 2.5", "Level1.OnClick", "wait 3", "screen" })
				Program.Command (line);
		});
		Assert.Contains ("Sound: Buy", screen);
		Assert.Contains ("Scene: ingame", screen);
		Assert.Contains ("gameTimeText: 00:01", screen);
		Assert.Equal ("Car2", User.nowcar);
	}
}
