/*
 * Builds each scene in code for the engine's BuildScene hook. Every scene gets a camera at height
 * 20 with a Mute script, an object named Kongregate with the API script, and an explosion prefab;
 * index 0 then adds the intro tank and its target, and any other index builds the game. Shells,
 * the explosion and the two enemy tanks are built as live objects and then taken out of the scene
 * by Engine.Prefab, so only their Instantiate copies run. Make creates every object at (x, 0, z)
 * in its parent's frame.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds the intro (0) and the game (1) from the scripts of src/; art is blank, colliders are spheres.
public static class Scenes
{
	public static void Build(int index)
	{
		// From y 20 the stub camera maps screen point (600, 300) to world (10, 0, 0), since (600 -
		// 400) / 20 = 10.
		var camera = Make("Main Camera", null, 0, 0, "MainCamera");
		camera.transform.position = new Vector3(0, 20, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<Mute>();
		// The test expects initAPI to name "Kongregate", and Host's login finds the answering
		// object by that name.
		Make("Kongregate").AddComponent<KongAPILoad.KongregateAPI>();
		GameObject explosion = Explosion();
		if (index == 0)
			Intro(explosion);
		else
			Game(explosion);
	}

	static void Intro(GameObject explosion)
	{
		var tank = Make("Intro tank", null, -8, 0);
		var turret = Make("Intro turret", tank.transform);
		turret.AddComponent<AudioSource>();
		var aim = turret.AddComponent<IntroTankTurret>();
		aim.speed = 180;
		aim.fireRate = 0.6f;
		aim.shell = Shell("EnemyShell", 10);
		aim.shellSpawn = Make("Shell spawn", turret.transform, 0, 1.5f).transform;

		// The target at x 4 lies straight along +x from the tank at x -8, both on z 0.
		var target = Make("Intro target", null, 4, 0, "Enemy");
		Sphere(target, 1.5f, false);
		target.AddComponent<Rigidbody>();
		var parts = target.AddComponent<PlayerParentControl>();
		parts.hp = 3;
		parts.radius = 6;
		parts.power = 800;
		parts.particle = explosion;
		for (int i = 0; i < 3; i++)
		{
			var piece = Make("Target piece", target.transform, i - 1, 0);
			// Pieces sit at local x -1, 0 and 1 with masses 1, 2 and 3, and have no collider of
			// their own.
			piece.AddComponent<Rigidbody>().mass = i + 1;
			piece.AddComponent<Joint>();
		}

		// The button has no collider or text; Host's click calls StartGame(1) on its IntroControl
		// directly.
		Make("Start button").AddComponent<IntroControl>();
	}

	static void Game(GameObject explosion)
	{
		GameObject enemyShell = Shell("EnemyShell", 8);
		var control = Make("GameController", null, 0, 0, "GameController").AddComponent<GameController>();
		control.td = Tank("TD", 8, explosion, enemyShell, false);
		control.medium = Tank("Medium", 6, explosion, enemyShell, true);
		control.spawnValues = new Vector3(6, 0, 20);
		control.tdCount = 3;
		control.mediumCount = 2;
		// startWait 2 is 100 frames at the engine's 0.02 s step, and the test expects the first
		// tank in frame 101.
		control.startWait = 2;
		control.spawnWait = 1;
		control.waveWait = 3;
		control.scoreText = Hud("scoreText");
		control.hitpoints = Hud("hitpoints");
		control.boxes = Hud("boxes");
		control.timedisplay = Hud("timedisplay");
		control.restartText = Hud("restartText");
		control.gameOverText = Hud("gameOverText");
		control.sbDamage = Hud("sbDamage");
		control.sbBoxes = Hud("sbBoxes");
		control.sbTime = Hud("sbTime");
		control.sbFinal = Hud("sbFinal");

		// The tracks drive along their up axis, so they are turned to have up point ahead (+z).
		var tracks = Make("Player tracks", Make("Player tank").transform, 0, -6);
		tracks.transform.localRotation = Quaternion.Euler(90, 0, 0);
		// Drag 3 multiplies the velocity by 1 - 3 * 0.02 = 0.94 each frame in the engine's
		// physics.
		tracks.AddComponent<Rigidbody>().drag = 3;
		tracks.AddComponent<AudioSource>();
		var left = tracks.AddComponent<LeftTrack>();
		left.speed = 15;
		left.audioclipspeed = 10;
		var right = tracks.AddComponent<RightTrack>();
		right.speed = 15;
		right.audioclipspeed = 10;
		tracks.AddComponent<PlayerBoundary>().boundary = new Boundary();

		var body = Piece("Player body", tracks.transform, 1, "Player");
		var hp = body.AddComponent<HPandDestroyPlayer>();
		hp.hp = 5;
		hp.radius = 5;
		hp.power = 500;
		hp.particle = explosion;

		var turret = Make("Player turret", tracks.transform);
		// -90 undoes the tracks' 90, so the turret's forward starts at world +z.
		turret.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		turret.AddComponent<AudioSource>();
		var gun = turret.AddComponent<TurretControl>();
		gun.speed = 360;
		gun.fireRate = 0.25f;
		gun.shell = Shell("PlayerShell", 20);
		gun.shellSpawn = Make("Shell spawn", turret.transform, 0, 1.5f).transform;

		// The trigger of radius 7 at z -12 already overlaps the player body at z -6 (radius 1)
		// from the first physics step, as 6 < 7 + 1.
		var boxes = Make("Boxes", null, 0, -12);
		Sphere(boxes, 7, true);
		boxes.AddComponent<BoxCapture>().boxsplosion = explosion;

		var arena = Make("Arena");
		// A pair counts as left once the centres are further apart than 28 plus the other radius,
		// for example 29 for a TD hull; only pairs that touched before give OnTriggerExit.
		Sphere(arena, 28, true);
		arena.AddComponent<BoundaryDestroy>();
	}

	// An enemy: the tracks push toward -z once spawned; the hull (tagged Enemy) and a medium's turret take hits.
	static GameObject Tank(string name, float speed, GameObject explosion, GameObject shell, bool medium)
	{
		var root = Make(name);
		var tracks = Make(name + " tracks", root.transform);
		tracks.transform.localRotation = Quaternion.Euler(90, 0, 0);
		tracks.AddComponent<Rigidbody>().drag = 2;
		tracks.AddComponent<AudioSource>();
		var drive = tracks.AddComponent<EnemyTrackForward>();
		drive.speed = speed;
		drive.audioclipspeed = speed / 2;

		// A medium's hull has radius 1.2 and 4 hp against a TD's radius 1 and 2 hp, and both have
		// scoreValue 1.
		var hull = Piece(name + " hull", tracks.transform, medium ? 1.2f : 1, "Enemy");
		Enemy(hull, medium ? 4 : 2, 1, explosion);
		if (medium)
		{
			hull.AddComponent<EnemyMediumControlN>();
			// Untagged, so only the hull counts as Enemy. The turret sits beside the hull under
			// the tracks, not on it.
			var turret = Piece(name + " turret", tracks.transform, 0.6f, "Untagged");
			Enemy(turret, 2, 2, explosion);
			var gun = turret.AddComponent<EnemyTrackShoot>();
			gun.speed = 90;
			gun.fireRate = 4;
			gun.shell = shell;
			gun.shellSpawn = Make("Shell spawn", turret.transform, 0, 1.5f).transform;
		}
		else
		{
			var gun = hull.AddComponent<TDShoot>();
			gun.fireRate = 1.5f;
			gun.shell = shell;
			// Two spawns 0.8 to either side of the hull centre and 1.5 ahead; the test expects
			// shells from both sides.
			gun.rightShellSpawn = Make("Right spawn", hull.transform, 0.8f, 1.5f).transform;
			gun.leftShellSpawn = Make("Left spawn", hull.transform, -0.8f, 1.5f).transform;
		}
		// Prefab takes the whole tree out of the live list, so the template's own scripts never
		// run; only its copies do.
		return Engine.Prefab(root);
	}

	static void Enemy(GameObject piece, float hp, int scoreValue, GameObject explosion)
	{
		var health = piece.AddComponent<HPandDestroy>();
		health.hp = hp;
		health.scoreValue = scoreValue;
		health.radius = 5;
		health.power = 500;
		health.particle = explosion;
	}

	// A body piece under turned tracks, turned back to face where its tank faces.
	static GameObject Piece(string name, Transform tracks, float radius, string tag)
	{
		var piece = Make(name, tracks, 0, 0, tag);
		piece.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		piece.AddComponent<Rigidbody>();
		piece.AddComponent<Joint>();
		Sphere(piece, radius, false);
		piece.AddComponent<AudioSource>();
		return piece;
	}

	static GameObject Shell(string tag, float speed)
	{
		var shell = Make(tag, null, 0, 0, tag);
		shell.AddComponent<Rigidbody>();
		Sphere(shell, 0.3f, true);
		shell.AddComponent<MoveForward>().speed = speed;
		return Engine.Prefab(shell);
	}

	static GameObject Explosion()
	{
		var explosion = Make("Explosion");
		explosion.AddComponent<Light>();
		explosion.AddComponent<ParticleDestroy>();
		explosion.AddComponent<ExplosionLighting>();
		return Engine.Prefab(explosion);
	}

	static void Sphere(GameObject owner, float radius, bool trigger)
	{
		var sphere = owner.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
	}

	static Text Hud(string name) => Make(name).AddComponent<Text>();

	static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged")
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.parent = parent;
		// y is always 0, so every object starts on the ground plane with x and z taken in the
		// parent's frame.
		made.transform.localPosition = new Vector3(x, 0, z);
		return made;
	}
}
