/*
 * Each test drives the built scenes with host command strings, such as "click" or "30 w" for
 * thirty frames holding w. It then checks the objects in the scene, positions, HUD lines and page
 * calls in the printed output. Frame counts follow from the engine's fixed 0.02 s step, so one
 * second of game time is 50 frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, through the start's scenes.
public class JobTests : Play
{
	[Fact]
	public void IntroTankFiresAtItsTarget()
	{
		// Forty frames are 0.8 s, more than the intro turret's fireRate of 0.6. With the target
		// straight along +x, a shell sent at speed 10 must show an x velocity above 9.
		Run("40");
		MoveForward[] shells = All<MoveForward>();
		Assert.NotEmpty(shells);
		Assert.All(shells, s => Assert.True(s.GetComponent<Rigidbody>().velocity.x > 9));
	}

	[Fact]
	public void IntroTargetBreaksApartAndTheTurretStops()
	{
		Transform target = GameObject.Find("Intro target").transform;
		// Two shells in one step take the last hp past zero.
		target.GetComponent<PlayerParentControl>().hp = 1;
		Until(() => All<MoveForward>().Any());
		GameObject shell = All<MoveForward>()[0].gameObject;
		// The copy starts where the first shell is, so both reach the target on the same frame.
		UnityEngine.Object.Instantiate(shell, shell.transform.position, shell.transform.rotation);
		// The test takes gravity switched on in the first piece as the sign that the target has
		// broken apart.
		Until(() => target.GetComponentsInChildren<Rigidbody>()[0].useGravity);
		Run("10");
		float[] heights = target.GetComponentsInChildren<Rigidbody>().Select(b => b.transform.position.y).ToArray();
		Assert.All(heights, y => Assert.True(y > 0));
		// All heights must differ, so no two pieces may have ended together.
		Assert.Equal(heights.Length, heights.Distinct().Count());
		Assert.Single(All<ParticleDestroy>());
		// After the 10 frames above, the target must survive 239 more and be gone after one
		// further frame, which is 250 frames or 5 s after the break was seen.
		Run("239");
		Assert.True(target != null);
		Run("1");
		Assert.True(target == null);
		// No shell may be left 150 frames later, which is how the test sees the turret stop.
		Run("150");
		Assert.Empty(All<MoveForward>());
	}

	[Fact]
	public void StartButtonLoadsTheGame()
	{
		// The game's HUD texts must be printed in the first frame after the click.
		string shown = Run("click", "1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("scoreText: 0 damage dealt", shown);
		Assert.Contains("hitpoints: Tank Health: ♥♥♥♥♥", shown);
		Assert.Contains("boxes: 20 Boxes left", shown);
	}

	[Fact]
	public void TracksDriveTheTankWithinTheBoundary()
	{
		Run("click", "30 a", "30 d");
		Transform tank = GameObject.Find("Player tracks").transform;
		// Equal frames turning left and then right must leave the tank on its start z of -6.
		Assert.Equal(-6, tank.position.z);
		Run("30 w");
		Assert.True(tank.position.z > -5);
		Assert.True(tank.GetComponent<AudioSource>().pitch > 0.5f);
		Run("150 w");
		// The tank must stop at z 13 going forward and at -13 going back, and x must stay 0
		// throughout.
		Assert.Equal(13, tank.position.z);
		Run("200 s");
		Assert.Equal(-13, tank.position.z);
		Assert.Equal(0, tank.position.x);
	}

	[Fact]
	public void TurretAimsAtTheMouseAndFiresAtItsRate()
	{
		// Screen point (600, 300) is world (10, 0, 0) under the camera at the origin, since (600 -
		// 400) / 20 = 10.
		Run("click", "20 fire mouse 600 300");
		Transform turret = GameObject.Find("Player turret").transform;
		Vector3 aim = (new Vector3(10, 0, 0) - turret.position).normalized;
		Assert.True(Vector3.Dot(turret.forward, aim) > 0.999f);
		// 20 frames are 0.4 s, and at fireRate 0.25 two shells are expected.
		Assert.Equal(2, All<MoveForward>().Length);
		Run("140");
		Assert.Single(All<MoveForward>());
	}

	[Fact]
	public void WavesBeginAfterStartWaitAndStopAtGameOver()
	{
		// startWait 2 s is 100 frames, so none of the enemy tracks may exist after 100 frames, and
		// a TD copy must exist after 101.
		Run("click", "100");
		Assert.Empty(All<EnemyTrackForward>());
		Run("1");
		Assert.Equal("TD(Clone)", All<EnemyTrackForward>().Single().transform.parent.name);
		Until(() => Hud("gameOverText") == "Game Over");
		// With no input the player loses, and 1000 frames later no enemy tracks may remain, so
		// waves must stop after game over.
		Run("1000");
		Assert.Empty(All<EnemyTrackForward>());
	}

	[Fact]
	public void EnemiesDriveAtTheBoxesAndShoot()
	{
		Run("click", "101");
		Transform td = All<TDShoot>().Single().transform;
		float start = td.position.z;
		var seen = new HashSet<MoveForward>();
		var sides = new List<float>();
		Until(() =>
		{
			// seen.Add lets each shell be judged once, when first found. A shell within 2 units of
			// the TD records its x offset, and the first must be on the left and the second on the
			// right.
			foreach (MoveForward shell in All<MoveForward>().Where(seen.Add))
				if (Vector3.Distance(shell.transform.position, td.position) < 2)
					sides.Add(shell.transform.position.x - td.position.x);
			return sides.Count == 2;
		});
		Assert.True(sides[0] < 0 && sides[1] > 0);
		Assert.True(td.position.z < start - 10);
		Until(() => All<EnemyTrackShoot>().Any());
		Run("60");
		Transform turret = All<EnemyTrackShoot>()[0].transform;
		Vector3 player = GameObject.FindWithTag("Player").transform.position;
		// A dot above 0.99 means the medium's turret points at the player within about 8 degrees.
		Assert.True(Vector3.Dot(turret.forward, (player - turret.position).normalized) > 0.99f);
	}

	[Fact]
	public void ShellsDamageAndDestroyAnEnemy()
	{
		Run("click", "101");
		HPandDestroy hull = All<HPandDestroy>().Single();
		Transform tank = hull.transform.parent;
		float player = GameObject.Find("Player turret").transform.position.z;
		// Leads the tank by the way it drives while a shell flies to it.
		Func<string> aim = () => "fire " + Mouse(hull.transform.position - new Vector3(0, 0, (hull.transform.position.z - player) / 5));
		// The returned output holds every line printed while firing at the lead point each frame,
		// until the hull's gravity turns on.
		string shown = Until(() => hull.GetComponent<Rigidbody>().useGravity, aim);
		Assert.Contains("scoreText: 1 damage dealt", shown);
		Assert.Contains("scoreText: 2 damage dealt", shown);
		Assert.Null(hull.GetComponent<Joint>());
		// Explosions that already exist are remembered, so only new ones count below.
		var bursts = new HashSet<ExplosionLighting>(All<ExplosionLighting>());
		Until(() => tank == null);
		// When the tank root goes, the hull must be more than 1 unit from it, showing the parts
		// flew apart.
		Assert.True(Vector3.Distance(hull.transform.position, tank.position) > 1);
		Assert.True(All<ExplosionLighting>().Count(e => !bursts.Contains(e)) >= 1);
	}

	[Fact]
	public void EnemyShellsTakeHeartsUntilTheTankBreaks()
	{
		Run("click");
		HPandDestroyPlayer body = Find<HPandDestroyPlayer>("Player body");
		Transform tank = body.transform.parent;
		string shown = Until(() => body.hp == 100);
		string[] hearts = { "♥♥♥♥\n", "♥♥♥\n", "♥♥\n", "♥\n", "TANK DESTROYED" };
		// Each heart line must print before the next shorter one, ending with TANK DESTROYED.
		Assert.All(hearts.Zip(hearts.Skip(1)), p => Assert.True(shown.IndexOf(p.First) < shown.IndexOf(p.Second)));
		Assert.Contains("gameOverText: Game Over", shown);
		var seen = new HashSet<ExplosionLighting>();
		int bursts = 0;
		Until(() =>
		{
			// seen.Add counts each explosion once, and only those within 0.5 of the body count; 2
			// or 3 are expected.
			bursts += All<ExplosionLighting>().Where(seen.Add).Count(e => Vector3.Distance(e.transform.position, body.transform.position) < 0.5f);
			return tank == null;
		});
		Assert.InRange(bursts, 2, 3);
	}

	[Fact]
	public void EnemiesStealTheBoxesUntilNoneAreLeft()
	{
		Run("click", "1");
		HPandDestroyPlayer body = Find<HPandDestroyPlayer>("Player body");
		// hp 1000 keeps the body alive while the boxes are taken.
		body.hp = 1000;
		string shown = Until(() => Hud("boxes") == "ALL BOXES STOLEN");
		// Every count from 19 down to 1 must have been printed.
		for (int left = 19; left > 0; left--)
			Assert.Contains("boxes: " + left + " Boxes left", shown);
		Assert.Contains(All<ExplosionLighting>(), e => Vector3.Distance(e.transform.position, GameObject.Find("Boxes").transform.position) < 8.5f);
		Assert.Equal(100, body.hp);
		Assert.Equal("Boxes remaining -- 0", Hud("sbBoxes"));
		// In 600 more frames neither box text nor page calls may be printed again.
		shown = Run("600");
		Assert.DoesNotContain("Box", shown);
		Assert.DoesNotContain("page:", shown);
	}

	[Fact]
	public void GameOverShowsTheScoreAndRRestarts()
	{
		Run("click");
		string shown = Until(() => Hud("restartText") == "press 'R' to restart");
		Assert.Equal("Game Over", Hud("gameOverText"));
		// Each score HUD's last word is parsed as an int. For example, 3, 0 and 10 must give a
		// final of 13.
		int[] score = new[] { "sbDamage", "sbBoxes", "sbTime", "sbFinal" }.Select(n => int.Parse(Hud(n).Split(' ').Last())).ToArray();
		Assert.Equal(score[0] + score[1] + score[2], score[3]);
		Assert.Contains("page: kongregate.stats.submit(Damage, " + score[0] + ")", shown);
		Assert.Contains("page: kongregate.stats.submit(Time Survived, " + score[2] + ")", shown);
		Assert.Contains("page: kongregate.stats.submit(Score, " + score[3] + ")", shown);
		shown = Run("1500");
		Assert.DoesNotContain("Box", shown);
		Assert.DoesNotContain("page:", shown);
		// One frame holding r must reload level 1 and print the boxes reset to 20.
		shown = Run("1 r");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("boxes: 20 Boxes left", shown);
		Assert.Equal("", Hud("gameOverText"));
		// That makes 1 + 159 = 160 frames after the reload.
		Run("159");
		Assert.Equal("2", Hud("timedisplay"));
	}

	[Fact]
	public void TimeCountsStepsByHundreds()
	{
		// The intro's 100 frames come before the click, and the display is read 260 frames after
		// it.
		Run("100", "click", "260");
		Assert.Equal("3", Hud("timedisplay"));
	}

	[Fact]
	public void ArenaRemovesTanksThatLeaveButNotShells()
	{
		// Screen point (400, 600) lies 15 units toward +z from under the camera, since (600 - 300)
		// / 20 = 15, so the shell flies ahead.
		Run("click", "101 mouse 400 600", "1 fire");
		Transform tank = All<EnemyTrackForward>().Single().transform;
		MoveForward shell = All<MoveForward>().Single();
		Run("120");
		// After 120 frames the shell is beyond z 29, outside the arena's radius of 28, yet it must
		// still exist.
		Assert.True(shell != null && shell.transform.position.z > 29);
		Vector3 last = tank.position;
		Until(() =>
		{
			if (tank != null)
				last = tank.position;
			return tank == null;
		});
		// The tank's last position before removal must be below z -25.
		Assert.True(last.z < -25);
	}

	[Fact]
	public void MTogglesTheSound()
	{
		// One frame holding m is one press, and the 5 frames without it must not toggle back.
		Run("1 m", "5");
		Assert.Equal(0, AudioListener.volume);
		Run("1 m");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void ExplosionLightGrowsThenShrinksAndGoes()
	{
		Until(() => All<ExplosionLighting>().Any());
		Light light = All<Light>().Single();
		var ranges = new List<float>();
		Until(() =>
		{
			if (light != null)
				ranges.Add(light.range);
			return light == null;
		});
		// The light must live about 100 frames (2 s), with its largest range near the middle, at
		// frame 48 to 51.
		Assert.InRange(ranges.Count, 99, 101);
		Assert.InRange(ranges.IndexOf(ranges.Max()), 48, 51);
	}

	[Fact]
	public void KongregateConnectsAndTakesStats()
	{
		// Connected is static and would carry over between tests, so it is reset by reflection
		// before Start rebuilds the intro.
		typeof(KongAPILoad.KongregateAPI).GetProperty("Connected").SetValue(null, false);
		Host.Start();
		bool raised = false;
		All<KongAPILoad.KongregateAPI>().Single().OnConnect += () => raised = true;
		// The first submit comes before login and must warn; after login the same submit must
		// reach the page, and a warning about connecting again must also appear.
		Run("1", "submit Score 5", "login 7|ann|tok", "submit Score 5", "click", "1");
		Assert.Contains("page: eval(if(typeof(kongregateUnitySupport) != 'undefined') {kongregateUnitySupport.initAPI('Kongregate', 'OnKongregateAPILoaded');})", Printed);
		Assert.Contains("warning: You are attempting to submit a statistic without being connected", Printed);
		Assert.True(raised && KongAPILoad.KongregateAPI.Connected);
		// The login text "7|ann|tok" must yield user id 7.
		Assert.Equal(7, KongAPILoad.KongregateAPI.UserId);
		Assert.Contains("page: kongregate.stats.submit(Score, 5)", Printed);
		Assert.Contains("warning: You are attempting to connect to Kongregate's API multiple times", Printed);
	}
}
