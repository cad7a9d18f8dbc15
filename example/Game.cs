// Does the editor's part: builds the scene "Game" and plays it in real time, one frame's keys a line.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Build creates every object of the scene and wires their references. The copies it makes take the
/// asteroid while it is still active, and the loop at the end then switches the originals off.
/// </summary>
public static class Game
{
	public static void Build()
	{
		GameObject parts = new GameObject("AsteroidParts");
		parts.AddComponent<AsteroidParts>();
		parts.AddComponent<SpinFree>().spin = true;
		GameObject asteroid = new GameObject("Asteroid");
		asteroid.AddComponent<Rigidbody>();
		asteroid.AddComponent<Collider>().radius = 3;
		asteroid.AddComponent<Fracture>().fractured = parts;
		// The field points at the asteroid's own object. Instantiate redirects such
		// self-references, so each copy's Rock refers to that copy.
		asteroid.AddComponent<Rock>().asteroid = asteroid;
		GameObject explosion = new GameObject("Explosion");
		new GameObject("Spawner").AddComponent<DeployAsteroid>().asteroid = asteroid;
		Earth earth = new GameObject("Earth").AddComponent<Earth>();
		earth.gameObject.AddComponent<Collider>().radius = 15;
		earth.explodion = explosion;
		earth.gameover = Label("Game over", "GAME OVER");
		earth.gameoverCounter = Label("Counter", "");
		Label("Score", "Punkty 0").gameObject.AddComponent<Score>();
		GameObject missile = new GameObject("Missile");
		missile.AddComponent<Collider>();
		missile.AddComponent<CruiseMissile>();
		missile.transform.position = new Vector3(-60, -30, 0);
		// Flies along +X; its local X axis is the screen's normal, so it turns within (x, y).
		missile.transform.rotation = Quaternion.Euler(0, 90, 180);
		ExampleFracture demo = new GameObject("Fracture demo").AddComponent<ExampleFracture>();
		demo.asteroids = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The copies sit at x = -20, 0 and 20 at z = 30, and are made before the prefab is
			// deactivated.
			demo.asteroids[i] = GameObject.Instantiate(asteroid, new Vector3(20 * i - 20, 0, 30), Quaternion.identity);
			demo.asteroids[i].name = "Demo asteroid";
		}
		demo.chonker = new GameObject("Chonker");
		// Prefabs stay inactive: only their copies play.
		foreach (GameObject inactive in new[] { parts, asteroid, explosion, demo.chonker })
			inactive.SetActive(false);
	}

	/// <summary>
	/// Label makes an object that holds only a Text and returns that Text, so callers reach the
	/// object through its gameObject.
	/// </summary>
	static Text Label(string name, string text)
	{
		Text label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Main()
	{
		SceneManager.Register("Game", Build);
		SceneManager.LoadScene("Game");
		ConcurrentQueue<string> lines = new();
		// The reader is a background thread, so it cannot keep the process alive once the loop
		// ends, and it stops when ReadLine gives null at the end of input.
		new Thread(() => { for (string line; (line = Console.ReadLine()) != null;) lines.Enqueue(line); }) { IsBackground = true }.Start();
		long start = Environment.TickCount64;
		// The sleep is the milliseconds by which the game clock runs ahead of the wall clock. For
		// example, at Time.time 0.2 with 150 ms elapsed, it sleeps 50 ms; when the game is behind,
		// it sleeps 0.
		for (float shown = 0; Application.isPlaying; Thread.Sleep(Math.Max(0, (int)(start - Environment.TickCount64 + Time.time * 1000))))
		{
			// At most one input line is taken per frame. With no line the key set is {""}, and
			// "right space" gives {"right", "space"}.
			lines.TryDequeue(out string keys);
			Input.keys = new((keys ?? "").Split(' '));
			Engine.Frame(0.02f);
			// shown starts at 0, so the first frame prints. After that, a line prints about every
			// 0.5 s of game time, which is roughly 25 frames.
			if (Time.time < shown)
				continue;
			shown += 0.5f;
			// Each active object shows its Text if it has one; otherwise it shows its name and
			// position.
			Console.WriteLine($"{Time.time:F2}s " + string.Join(" | ", Engine.scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Text>()?.text ?? o.name + " " + o.transform.position)));
		}
	}
}
