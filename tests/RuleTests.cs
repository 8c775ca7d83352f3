/*
 * Each test starts a game through the scene's own objects, calls GameController directly, and
 * checks the HUD texts, player hitpoints or what was printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the game scene's own objects.
public class RuleTests : Play
{
	/// <summary>
	/// Restarts the host, sends a click and runs one frame, then returns the scene's
	/// GameController; calling it again mid-test begins a fresh game.
	/// </summary>
	GameController Game()
	{
		Host.Start();
		Run("click", "1");
		return Find<GameController>("GameController");
	}

	[Fact]
	public void HeartsFollowTheTotalAndIgnoreValuesOutOfRange()
	{
		GameController game = Game();
		game.LowerHitpoints(4);
		Assert.Equal("Tank Health: ♥♥♥♥", Hud("hitpoints"));
		game.LowerHitpoints(1);
		Assert.Equal("Tank Health: ♥", Hud("hitpoints"));
		// Both 6 and -1 fall outside the accepted range, so the display keeps one heart.
		game.LowerHitpoints(6);
		game.LowerHitpoints(-1);
		Assert.Equal("Tank Health: ♥", Hud("hitpoints"));
		game.LowerHitpoints(0);
		Assert.Equal("TANK DESTROYED", Hud("hitpoints"));
	}

	[Fact]
	public void WavesAlternateAndEveryThirdMediumWaveIsHarder()
	{
		Game();
		// High hitpoints keep the player alive through all eighteen spawns.
		Find<HPandDestroyPlayer>("Player body").hp = 1000;
		string order = "";
		var seen = new System.Collections.Generic.HashSet<EnemyTrackForward>();
		Until(() =>
		{
			// seen.Add passes only tracks not met before, recording each new one's parent name
			// initial in spawn order.
			order += string.Concat(All<EnemyTrackForward>().Where(seen.Add).Select(t => t.transform.parent.name[0]));
			return order.Length == 18;
		});
		Assert.Equal("TTTMMTTTMMTTTTTMMM", order);
	}

	[Fact]
	public void ScoreIsDamagePlusBoxesPlusTime()
	{
		GameController game = Game();
		game.AddScore(12);
		game.StealBoxes(5);
		Run("250");
		game.GameOver();
		Assert.Equal("Time survived -- 3", Hud("sbTime"));
		// Twenty boxes minus five stolen leaves 15, added to 12 damage and 3 seconds.
		Assert.Equal("Your score -- " + (12 + 15 + 3), Hud("sbFinal"));
	}

	[Fact]
	public void BoxesReachingZeroEndTheGameOnce()
	{
		GameController game = Game();
		HPandDestroyPlayer body = Find<HPandDestroyPlayer>("Player body");
		game.StealBoxes(19);
		Assert.Equal("1 Boxes left", Hud("boxes"));
		game.StealBoxes(1);
		Assert.Equal("ALL BOXES STOLEN", Hud("boxes"));
		Assert.Equal("Game Over", Hud("gameOverText"));
		Assert.Equal(100, body.hp);
		// Once the game is over, later frames and thefts change neither hitpoints nor boxes, and
		// print no page.
		body.hp = 3;
		string shown = Run("1");
		game.StealBoxes(1);
		Assert.Equal(3, body.hp);
		Assert.Equal("Boxes remaining -- 0", Hud("sbBoxes"));
		Assert.DoesNotContain("page:", shown + Run("1"));

		game = Game();
		// A game already ended by zero hitpoints ignores theft.
		Find<HPandDestroyPlayer>("Player body").hp = 0;
		Run("1");
		game.StealBoxes(20);
		Assert.Equal("20 Boxes left", Hud("boxes"));
	}

	[Fact]
	public void KongregateAnswerIsParsedIntoItsFields()
	{
		Run("1", "login 42|bo|tok3");
		Assert.Equal(42, KongAPILoad.KongregateAPI.UserId);
		Assert.Equal("bo", KongAPILoad.KongregateAPI.Username);
		Assert.Equal("tok3", KongAPILoad.KongregateAPI.GameAuthToken);
		typeof(KongAPILoad.KongregateAPI).GetProperty("Connected").SetValue(null, false);
		// A login answer without its separators prints an error, and Connected reads true again.
		Assert.StartsWith("error:", Run("login bo"));
		Assert.True(KongAPILoad.KongregateAPI.Connected);
	}
}
