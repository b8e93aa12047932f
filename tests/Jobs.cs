/*
 * Drives the game without a window under xUnit. Each test's constructor sends console output into
 * a buffer and restarts the menu through Host.Start. The tests then press, click and wait through
 * Host and assert on scene objects or on printed lines such as open: and sound:. Helpers turn menu
 * colliders into screen points, enter the game, fill the high-score table and drop an enemy before
 * the guns. Scene objects, Input and PlayerPrefs are static, and PlayerPrefs is written to a file,
 * so each test that reads the table fills it first with Table(true).
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Mission = MissionController.MissionType;

public class Jobs
{
	readonly StringWriter output = new();

	public Jobs()
	{
		Console.SetOut(output);
		Host.Start();
	}

	/// <summary>
	/// Splits all captured output on newlines and strips the prefix, so with start "sound: " a
	/// printed line "sound: laser" yields "laser".
	/// </summary>
	IEnumerable<string> Lines(string start) => output.ToString().Split('\n').Where(l => l.StartsWith(start)).Select(l => l[start.Length..]);

	static T[] All<T>() => Object.FindObjectsOfType<T>();

	static T Find<T>() => All<T>()[0];

	/// <summary>
	/// Start sits at (-2, 3, 10), which maps to about x 379, y 583.5 on the 1024 by 768 screen.
	/// </summary>
	static void Click(string item) => Host.Click(Camera.main.WorldToScreenPoint(All<Collider>().First(c => c.name == item + "Collider").transform.position));

	static MissionController Game()
	{
		Click("Start");
		// Click switches level at the end of its frame, and this extra frame gives the new scripts
		// Awake and Start.
		Application.Frame();
		return Find<MissionController>();
	}

	static string Table(bool set = false)
	{
		for (int x = 0; set && x < 10; x++)
		{
			PlayerPrefs.SetString("name" + x, "n" + x);
			PlayerPrefs.SetInt("points" + x, 100 - 10 * x);
		}
		// Reads eleven rows, 0 to 10, so a row pushed past the tenth shows too. A missing row
		// reads as 0, from an empty name and points that do not parse.
		return string.Join(" ", Enumerable.Range(0, 11).Select(x => PlayerPrefs.GetString("name" + x) + PlayerPrefs.GetInt("points" + x)));
	}

	// an enemy right before the guns, then a shot
	static void Shoot(string enemy)
	{
		Object.Instantiate(Find<EnemySpawnController>().SpaceShips.First(s => s.name == enemy));
		Application.Frame();
		// The copy got Awake and Start in the frame above. Here it is moved to z 11.5, ahead of
		// the guns at z 9.
		Find<EnemyController>().transform.position = new Vector3(0, 0, 11.5f);
		Host.Press("Jump");
		Host.Wait(0.3f);
	}

	[Fact]
	public void MenuOpensGameAndRanking()
	{
		Click("Start");
		// The queued level is built at the end of Click's frame, so the name has changed on
		// return.
		Assert.Equal("Game", Application.loadedLevelName);
		Host.Start();
		Click("Score");
		Assert.Equal("Ranking", Application.loadedLevelName);
	}

	[Fact]
	public void MenuLinksOpenTheirAddresses()
	{
		foreach (var link in new[] { "Twitter1", "Twitter2", "Twitter3", "Soundcloud" })
		{
			Click(link);
		}
		Assert.Equal(new[] { "http://twitter.com/example_studio", "http://twitter.com/example_dev_one", "http://twitter.com/example_dev_two", "http://soundcloud.com/example-music" }, Lines("open: "));
	}

	[Fact]
	public void AxesMoveAndTiltTheShip()
	{
		Game();
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		Host.Wait(2);
		var ship = Find<PlayerController>().transform;
		// The expected corner equals the PlayerMovement bounds (4, 2.5) set in Host.Game.
		Assert.Equal((4, -2.5), (Math.Round(ship.position.x, 1), Math.Round(ship.position.y, 1)));
		var forward = ship.rotation * new Vector3(0, 0, 1);
		Assert.True(forward.x > 0.3 && forward.y < -0.3);
	}

	[Fact]
	public void ShotsTakeTurnsAndGoOnOutOfView()
	{
		Game();
		var ship = Find<PlayerController>().transform;
		foreach (var gun in new[] { "ShootRight", "ShootLeft" })
		{
			Host.Press("Fire2");
			Application.Frame();
			Assert.Equal(ship.FindChild(gun).position.x, All<BulletController>().Last().transform.position.x, 0.1);
		}
		Assert.Equal(2, Lines("sound: laser").Count());
		Host.Wait(2);
		// After 2 s at a force of 100, a bullet is about 200 units out, past the far clip plane of
		// 100.
		Assert.Empty(All<BulletController>());
	}

	[Fact]
	public void HitsFollowTheMission()
	{
		var mission = Game();
		mission.ActualMission = Mission.DestroyEnemiesBlue;
		Shoot("EnemyBlue");
		Assert.Empty(All<EnemyController>());
		Assert.Equal(Color.blue, Find<ParticleSystem>().startColor);
		Assert.Equal((10, 32, "win"), (mission.puntos, mission.tiempo, Lines("sound: ").Last()));
		// The mission's enum value picks the colour, white for 0 through yellow for 4.
		var colour = new[] { Color.white, Color.blue, Color.green, Color.red, Color.yellow }[(int)mission.ActualMission];
		Assert.All(new[] { mission.mirillaColor.renderer.material.color, mission.textTiempo.color, mission.trail.material.colors["_TintColor"] }, c => Assert.Equal(colour, c));

		mission.ActualMission = Mission.DestroyEnemiesRed;
		Shoot("EnemyBlue");
		Assert.Equal((10, 27, Mission.DestroyEnemiesRed, "lose"), (mission.puntos, mission.tiempo, mission.ActualMission, Lines("sound: ").Last()));

		for (int i = 0; i < 20; i++)
		{
			var before = mission.ActualMission;
			mission.nuevaMision();
			Assert.NotEqual(before, mission.ActualMission);
		}
	}

	[Fact]
	public void EnemiesAndAsteroidsSpawnAndHeadIn()
	{
		Game();
		Host.Wait(1.6f);
		var enemy = Find<EnemyController>().transform;
		Assert.InRange(enemy.position.z, 95, 100);
		Assert.InRange(Camera.main.WorldToScreenPoint(enemy.position).x, 0.2 * Screen.width, 0.8 * Screen.width);
		Host.Wait(1);
		Assert.True(enemy.position.z < 95);
		var rock = Find<asteroid>();
		Assert.NotEqual(Vector3.zero, rock.rigidbody.angularVelocity);
		Assert.NotEqual(new Vector3(1, 1, 1), rock.transform.localScale);
		Host.Wait(5);
		Assert.DoesNotContain(rock, All<asteroid>());
	}

	[Fact]
	public void HitsOnTheShip()
	{
		var mission = Game();
		Object.Instantiate(Find<EnemySpawnController>().SpaceShips[0]);
		Object.Instantiate(Find<AsteroidSpawnController>().asteroid_prefab);
		Application.Frame();
		Find<EnemyController>().transform.position = new Vector3(0, 2, 8);
		Find<asteroid>().transform.position = new Vector3(0, -1.5f, 8);
		Application.Frame();
		// The ship's radius 1 meets the enemy's 1.5 at distance 2 and the asteroid's 1 at 1.5,
		// while enemy and asteroid are 3.5 apart against 2.5 and never touch.
		Assert.Equal(25, mission.tiempo);
		Assert.Empty(All<EnemyController>());
		Assert.Empty(All<asteroid>());
		var body = Find<PlayerController>().rigidbody;
		Host.Wait(1);
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Host.Wait(0.1f);
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
	}

	[Fact]
	public void CountdownEndsInTheRanking()
	{
		Table(true);
		var mission = Game();
		(mission.tiempo, mission.puntos) = (1, 35);
		Host.Wait(1.1f);
		Assert.Equal(("35", "0"), (Find<UIController>().puntuacion.text, mission.textTiempo.text));
		Host.Wait(1);
		// 35 falls between the rows of 40 and 30, so the place is 7 and rows n7 to n9 move down
		// one.
		Assert.Equal(("Ranking", 7), (Application.loadedLevelName, PlayerPrefs.GetInt("You")));
		Assert.Matches("^n0100 n190 n280 n370 n460 n550 n640 [a-zA-Z]{3}35 n730 n820 n910$", Table());

		var table = Table();
		Host.Start();
		mission = Game();
		(mission.tiempo, mission.puntos) = (0, 5);
		Host.Wait(1.1f);
		Assert.Equal((table, 11), (Table(), PlayerPrefs.GetInt("You")));
	}

	[Fact]
	public void RankingShowsTheTableAndGoesBack()
	{
		Table(true);
		PlayerPrefs.SetInt("You", 2);
		Click("Score");
		Application.Frame();
		for (int x = 0; x < 10; x++)
		{
			// Each name ends in one digit, so each x picks exactly name x and points x.
			var row = All<Text>().Where(t => t.name.EndsWith("" + x));
			Assert.Equal(new[] { "n" + x, "" + (100 - 10 * x) }, row.Select(t => t.text));
			Assert.All(row, t => Assert.Equal(x == 2 ? Color.yellow : Color.white, t.color));
		}
		Host.Press("Jump");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Fire1OpensRankingAndTheAddress()
	{
		var links = new GameObject("Links");
		links.AddComponent<LoadRanking>();
		links.AddComponent<LoadURL>().url = "http://example.com";
		// This frame gives the hand-built scripts Awake and Start before Fire1 is pressed.
		Application.Frame();
		Host.Press("Fire1");
		Assert.Equal("Ranking", Application.loadedLevelName);
		Assert.Contains("http://example.com", Lines("open: "));
	}
}
