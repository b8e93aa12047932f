// The start: plays the Unity editor's part, builds the scenes in code and runs frames on typed commands.
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Registers the three scene builders by name. LoadLevel(0) only queues Menu, and the Frame
	/// call builds it at its end, after removing every object left from before. Axes are static, so
	/// they are cleared here so that a move made before this start does not carry over.
	/// </summary>
	public static void Start()
	{
		Application.levels = new() { ("Menu", Menu), ("Game", Game), ("Ranking", Ranking) };
		Input.axes.Clear();
		Application.LoadLevel(0);
		Application.Frame();
	}

	static void Main()
	{
		Start();
		// Reads one command per line until input ends. Axes set by move stay until the next move,
		// while keys from press and click last one frame.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A missing word throws IndexOutOfRangeException and a bad number throws
			// FormatException, and the catch below takes both. An empty line also ends there,
			// because w[0] is out of range.
			float F(int i) => float.Parse(w[i]);
			try
			{
				switch (w[0])
				{
					case "move":
						Input.axes["Horizontal"] = F(1);
						Input.axes["Vertical"] = F(2);
						break;
					case "press":
						Press(w[1]);
						break;
					case "click":
						Click(new Vector3(F(1), F(2), 0));
						break;
					case "wait":
						Wait(F(1));
						break;
					case "look":
						Look();
						break;
					default:
						throw new FormatException();
				}
			}
			catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
			{
				Console.WriteLine("unknown command: " + line);
			}
		}
	}

	public static void Press(params string[] keys)
	{
		// Frame clears Input.pressed at its end, so each key is down for exactly this one frame.
		Input.pressed.UnionWith(keys);
		Application.Frame();
	}

	public static void Click(Vector3 point)
	{
		// The mouse position stays after the click. Mouse0 and Fire1 go down in the same frame, so
		// a script reading either GetMouseButtonDown(0) or GetButtonDown("Fire1") sees the click.
		Input.mousePosition = point;
		Press("Mouse0", "Fire1");
	}

	public static void Wait(float seconds)
	{
		// Runs one frame per sixtieth of a second, matching Time.deltaTime, and a part frame
		// rounds up: 2 gives 120 frames and 1.01 gives 61.
		for (int i = 0; i < seconds * 60; i++)
		{
			Application.Frame();
		}
	}

	static void Look()
	{
		Console.WriteLine("level: " + Application.loadedLevelName);
		foreach (var t in Object.FindObjectsOfType<Text>())
		{
			Console.WriteLine($"{t.name}: {t.text} {t.color}");
		}
		foreach (var m in Object.FindObjectsOfType<MirillaColor>())
		{
			Console.WriteLine($"crosshair: {m.renderer.material.color}");
		}
		foreach (var c in Object.FindObjectsOfType<Collider>())
		{
			var p = Camera.main.WorldToScreenPoint(c.transform.position);
			Console.WriteLine($"{c.name} at {p.x:0} {p.y:0}, depth {p.z:0.#}");
		}
	}

	/// <summary>
	/// The camera stays at the origin, looking along +z. Renderers more than 100 ahead count as
	/// unseen in Application.Frame.
	/// </summary>
	static void MainCamera() => new GameObject("Main Camera").AddComponent<Camera>().farClipPlane = 100;

	static GameObject Body(string name, Vector3 position, float radius)
	{
		var o = new GameObject(name);
		o.transform.position = position;
		// With no Rigidbody, this sphere gets OnCollisionEnter only against objects that have one,
		// though Physics.Raycast still finds it.
		o.AddComponent<SphereCollider>().radius = radius;
		return o;
	}

	// a prefab: inactive, at the camera where it is not seen
	static GameObject Template<T>(string name, float radius, float force) where T : Renderer, new()
	{
		// Being inactive keeps the template out of FindObjectsOfType and every frame step, while
		// Object.Instantiate makes active copies. Frame reads the Rigidbody of each ConstantForce,
		// and the force pushes along the copy's own z axis.
		var o = Body(name, Vector3.zero, radius);
		o.AddComponent<Rigidbody>();
		o.AddComponent<T>();
		o.AddComponent<ConstantForce>().relativeForce = new Vector3(0, 0, force);
		o.SetActive(false);
		return o;
	}

	static Text Label(string name, GameObject parent)
	{
		var o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o.AddComponent<Text>();
	}

	static void Menu()
	{
		MainCamera();
		new GameObject("Menu").AddComponent<LoadLevel>();
		var items = "Start Score Twitter1 Twitter2 Twitter3 Soundcloud".Split();
		for (int i = 0; i < items.Length; i++)
		{
			// Items fall in two columns at x -2 and 2 and three rows at y 3, 0 and -3, all at
			// depth 10, so item 2 lands at (-2, 0, 10). The tests search for the Collider suffix.
			Body(items[i] + "Collider", new Vector3(i % 2 * 4 - 2, 3 - i / 2 * 3, 10), 1);
		}
	}

	static void Game()
	{
		MainCamera();
		var crosshair = new GameObject("Crosshair");
		crosshair.AddComponent<Renderer>().material.color = Color.white;
		var hud = new GameObject("HUD");
		var ui = hud.AddComponent<UIController>();
		ui.puntuacion = Label("Puntos", hud);
		ui.tiempo = Label("Tiempo", hud);
		var mission = new GameObject("MissionController").AddComponent<MissionController>();
		ui.misionController = mission;
		mission.mirillaColor = crosshair.AddComponent<MirillaColor>();
		// The mission and the HUD share one Tiempo Text.
		mission.textTiempo = ui.tiempo;
		mission.tiempo = 30;

		var explosion = new GameObject("Explosion");
		explosion.AddComponent<ParticleSystem>();
		explosion.SetActive(false);
		// The bullet is pushed 100 along its z axis, and its TrailRenderer is also handed to the
		// mission.
		var bullet = Template<TrailRenderer>("Bullet", 0.3f, 100);
		mission.trail = bullet.GetComponent<TrailRenderer>();
		var shot = bullet.AddComponent<BulletController>();
		shot.missionController = mission;
		shot.audioShoot = new[] { new AudioClip("laser") };
		shot.audioExplosion = new[] { new AudioClip("explosion") };
		shot.audioWin = new AudioClip("win");
		shot.audioLose = new AudioClip("lose");
		shot.audioSources = new[] { bullet.AddComponent<AudioSource>(), bullet.AddComponent<AudioSource>(), bullet.AddComponent<AudioSource>() };
		shot.ExplosionObject = explosion;

		// The ship has a Rigidbody but no ConstantForce, so Application.Frame never moves it. At
		// the start its guns at local (±1, 0, 1) sit at world (±1, 0, 9).
		var ship = Body("Player", new Vector3(0, 0, 8), 1);
		ship.AddComponent<Rigidbody>();
		var player = ship.AddComponent<PlayerController>();
		player.PlayerMovement = new Vector2(4, 2.5f);
		player.SmoothRotation = 20;
		player.SpeedRotation = 5;
		player.Aceleration = 5;
		ship.AddComponent<ShootController>().bullet = bullet;
		foreach (var (gun, x) in new[] { ("ShootLeft", -1), ("ShootRight", 1) })
		{
			var t = new GameObject(gun).transform;
			t.parent = ship.transform;
			t.localPosition = new Vector3(x, 0, 1);
		}

		var enemies = new GameObject("EnemySpawnController").AddComponent<EnemySpawnController>();
		enemies.TimeToSpawn = 1.5f;
		enemies.SpaceShips = new[] { "Blue", "Green", "Red", "Yellow" }.Select(colour =>
		{
			var enemy = Template<Renderer>("Enemy" + colour, 1.5f, 15);
			enemy.AddComponent<EnemyController>().missionController = mission;
			return enemy;
		}).ToArray();
		var asteroids = new GameObject("AsteroidSpawnController").AddComponent<AsteroidSpawnController>();
		asteroids.TimeToSpawn = 2.5f;
		asteroids.asteroid_prefab = Template<Renderer>("Asteroid", 1, 10);
		asteroids.asteroid_prefab.AddComponent<asteroid>();
	}

	static void Ranking()
	{
		MainCamera();
		var score = new GameObject("HighScore").AddComponent<HighScore>();
		score.names = new GameObject("Names");
		score.points = new GameObject("Points");
		for (int x = 0; x < 10; x++)
		{
			// The labels are named name0 to name9 and points0 to points9, the same strings as the
			// PlayerPrefs keys the tests write.
			Label("name" + x, score.names);
			Label("points" + x, score.points);
		}
	}
}
