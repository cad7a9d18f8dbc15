/*
 * Drives the game through the stub engine by loading the scene and stepping fixed 0.02 s frames
 * with chosen keys, then checks positions, labels and what the scene holds. Each test starts with
 * Load, which re-registers and reloads the scene, clearing objects, pending destroys and
 * coroutines left by earlier tests. Time.time and Score's fields are not reset by a load, so tests
 * measure times from their own start and set Score's fields themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class: the engine's state is static.
public class GameTests
{
	/// <summary>
	/// Returns the first object in the scene list with that name, or null if there is none.
	/// Originals keep their names, and copies end in "(Clone)".
	/// </summary>
	static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);

	static void Load()
	{
		Score.IsWin = true;
		SceneManager.Register("Game", Game.Build);
		SceneManager.LoadScene("Game");
		Play(0.02f);
	}

	/// <summary>
	/// The frame count is rounded, so Play(1) runs 50 frames and Play(0.02f) runs one, with the
	/// keys held on every frame.
	/// </summary>
	static void Play(float seconds, params string[] keys)
	{
		Input.keys = new(keys);
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Engine.Frame(0.02f);
	}

	[Fact]
	public void MissileFliesTurnsAndQuits()
	{
		Load();
		Transform missile = Find("Missile").transform;
		float x = missile.position.x;
		Play(1);
		Assert.Equal(x + 15, missile.position.x, 3);
		Play(0.02f, "right");
		Vector3 right = missile.forward;
		Play(0.04f, "left");
		// One frame of "right" tips forward below the x axis and two of "left" bring it above.
		// Near-zero z shows the turn stays in the (x, y) plane.
		Assert.True(right.y < 0 && missile.forward.y > 0 && MathF.Abs(right.z) + MathF.Abs(missile.forward.z) < 1e-4);
		Play(0.02f, "escape");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void HitScoresAndBreaksTheAsteroid()
	{
		Score.score = 0;
		Load();
		Score.IsWin = false;
		Transform missile = Find("Missile").transform;
		// The asteroid starts 6 units ahead, beyond the 1 + 3 sum of radii, so the two first touch
		// while the missile flies.
		GameObject asteroid = GameObject.Instantiate(Find("Asteroid"), missile.position + missile.forward * 6, Quaternion.identity);
		Play(0.5f);
		Assert.Equal(asteroid.transform.position, Find("AsteroidParts(Clone)").transform.position);
		Text text = Find("Score").GetComponent<Text>();
		Play(0.02f, "p");
		Assert.Equal("Punkty 0", text.text);
		Play(0.02f);
		Assert.Equal("Punkty 1", text.text);
	}

	[Fact]
	public void WavesComeFromBothSidesAndQuicken()
	{
		Load();
		Find("Earth").SetActive(false);
		Find("Missile").SetActive(false);
		// Asteroids spawned on one another would break unseen.
		Find("Asteroid").GetComponent<Collider>().radius = 0;
		List<float> times = new() { Time.time };
		// Runs up to 2000 frames (40 s) until seven times are kept: the start plus six spawns.
		// Renaming each clone makes the next Find see only a new one.
		for (int i = 0; i < 2000 && times.Count < 7; i++, Play(0.02f))
			if (Find("Asteroid(Clone)") is GameObject a)
			{
				a.name = "";
				times.Add(Time.time);
				float v = a.GetComponent<Rigidbody>().velocity.x, x = a.transform.position.x;
				Assert.True(v == 10 ? x >= -100 && x <= -81 : v == -10 && x >= 80 && x <= 99);
				Assert.InRange(a.transform.position.y, -45, 44);
			}
		for (int i = 0; i < 6; i++)
			Assert.Equal(i < 5 ? 5 : 4, times[i + 1] - times[i], 0.03);
	}

	[Fact]
	public void AsteroidReachingEarthEndsAndRestartsTheGame()
	{
		Load();
		Score.score = 3;
		// At distance 17 the asteroid is inside 15 + 3, so it touches the Earth on the first
		// frame.
		GameObject.Instantiate(Find("Asteroid"), new Vector3(0, 17, 0), Quaternion.identity);
		Play(0.02f);
		Assert.Equal(new Vector3(0, 0, 0), Find("Explosion(Clone)").transform.position);
		Assert.True(Find("Game over").activeSelf);
		Text counter = Find("Counter").GetComponent<Text>();
		List<string> shown = new();
		// Each pass steps a frame and also sleeps 20 ms of wall time, until an object named Earth
		// exists again or 400 passes are done. Only changes of the counter's text are recorded.
		for (int i = 0; i < 400 && Find("Earth") == null; i++, Thread.Sleep(20), Play(0.02f))
			if (shown.LastOrDefault() != counter.text)
				shown.Add(counter.text);
		Assert.Equal(new[] { "5", "4", "3", "2", "1", "GO" }, shown);
		Play(0.02f);
		Assert.False(Find("Game over").activeSelf);
		Assert.Equal(0, Score.score);
	}

	[Fact]
	public void SpaceBreaksDemoAsteroidsInTurnAndIShowsTheChonker()
	{
		Load();
		ExampleFracture demo = Find("Fracture demo").GetComponent<ExampleFracture>();
		Play(0.1f, "space");
		Assert.Equal(new[] { false, true }, demo.asteroids.Take(2).Select(Engine.scene.Contains));
		// Presses alternate with released frames because GetKeyDown needs the key not held on the
		// frame before.
		for (int i = 0; i < 3; i++, Play(0.02f, "space"))
			Play(0.02f);
		Assert.Equal(3, Engine.scene.Count(o => o.name == "AsteroidParts(Clone)"));
		Play(0.02f, "i");
		Assert.True(demo.chonker.activeSelf);
	}

	[Fact]
	public void SpinTurnsAboutUpAndEasesDirection()
	{
		Load();
		SpinFree spin = GameObject.Instantiate(Find("AsteroidParts")).GetComponent<SpinFree>();
		// sin(π/18) is sin 10°, so a forward.x of this value means a 10° turn in one second.
		float sin10 = MathF.Sin(MathF.PI / 18);
		Play(1);
		Assert.Equal(sin10, spin.transform.forward.x, 3);
		spin.clockwise = false;
		spin.spinParent = true;
		spin.transform.parent = new GameObject("Parent").transform;
		Play(1);
		Assert.Equal(sin10, spin.transform.forward.x, 3);
		Assert.Equal(-sin10, spin.transform.parent.forward.x, 3);
		spin.direction = 0;
		Play(0.5f);
		Assert.Equal(0.5, spin.direction, 0.03);
		Play(1);
		Assert.InRange(spin.direction, 1, 1.02);
	}
}
