/*
 * Plays the Game scene past the instructions and checks the run: climbing and falling, distance
 * and camera, speed growth, pick-ups and power-ups, obstacles and energy, pause and game over,
 * recycled ground pieces and item layouts. Ahead takes an object already waiting in the scene and
 * puts it on the Player's path, so the waits that follow make the Player collide with it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static Transform Player => Play.Find("Player").transform;
	/// <summary>
	/// The bar's x scale is the energy, and it is 1 when full.
	/// </summary>
	static float Energy => Play.Find("EnergyBar").transform.localScale.x;

	/// <summary>Shows an inactive item of the first ground sprite this far ahead of the Player.</summary>
	static GameObject Ahead(string name, float distance)
	{
		// Only an inactive object is taken, so an item already showing on a ground piece is left
		// alone.
		GameObject item = Engine.Objects.First(o => o.name == name && !o.activeSelf);
		item.SetActive(true);
		item.transform.position = Player.position + new Vector3(distance, 0);
		return item;
	}

	[Fact]
	public void TheShipRisesWhileHeldFallsWhenReleasedAndSpeedsUpWithDistance()
	{
		Play.Game();
		Play.Do("off Ground", "hold", "wait 3");
		// After three seconds either way, the ship sits at y 4 or y -4, to two decimals.
		Assert.Equal(4f, Player.position.y, 2);
		Play.Do("release", "wait 3");
		Assert.Equal(-4f, Player.position.y, 2);
		Assert.Equal(Player.position.x.ToString("00000"), Play.Text("Distance"));
		Assert.InRange(Camera.main.transform.position.x, Player.position.x + 3, Player.position.x + 5);

		float start = Player.position.x;
		Play.Do("wait 1");
		float firstSecond = Player.position.x - start;
		// Moving the Player to x 3500 shows the speed there: that second covers more than 0.2
		// beyond what the first second did.
		Player.position = new Vector3(3500, 0);
		Play.Do("wait 1");
		Assert.True(Player.position.x - 3500 > firstSecond + 0.2f);
	}

	[Fact]
	public void PickUpsAddStarsAndStartOnePowerUpAtATime()
	{
		Play.Game();
		GameObject star = Ahead("Star(Clone)", 1);
		Play.Do("wait 0.3");
		Assert.False(star.activeSelf);
		Assert.Equal("00001", Play.Text("Score"));

		Ahead("ShieldPowerUp", 1);
		Play.Do("wait 0.3");
		GameObject big = Ahead("BigPowerUp", 1);
		Play.Do("wait 0.3");
		Assert.True(Play.Active("PowerUpBar") && Play.Active("Shield"));
		// The big power-up is still collected, but it starts nothing while the shield runs.
		Assert.False(big.activeSelf || Play.Active("BigPlayer"));
		Play.Do("wait 5");
		Assert.False(Play.Active("PowerUpBar") || Play.Active("Shield"));
	}

	[Fact]
	public void AnObstacleHurtsUnlessAPowerUpRunsAndABatteryGivesEnergyBack()
	{
		Play.Game();
		GameObject obstacle = Ahead("Obstacle", 3);
		float y = Player.position.y;
		Play.Do("wait 0.3");
		Assert.True(Play.Active("Injury"));
		Assert.InRange(Player.position.y, y - 0.1f, y);
		Play.Do("wait 0.3");
		Assert.False(obstacle.activeSelf || Play.Active("Injury"));
		// One hit takes about a quarter of the energy, leaving 0.73 to 0.76.
		Assert.InRange(Energy, 0.73f, 0.76f);

		float hurt = Energy;
		Ahead("Battery", 1);
		Play.Do("wait 0.3");
		Assert.Equal(hurt + 0.12f, Energy, 3);
		for (int battery = 0; battery < 2; battery++)
		{
			Ahead("Battery", 1);
			Play.Do("wait 0.3");
		}
		// Three batteries would pass 1 (0.75 + 0.12 × 3 ≈ 1.11), so the energy stops at 1.
		Assert.Equal(1f, Energy);

		Ahead("MagnetPowerUp", 1);
		Play.Do("wait 0.3");
		Ahead("Obstacle", 3);
		Play.Do("wait 0.6");
		// A hit while the magnet runs costs no energy.
		Assert.Equal(1f, Energy);
	}

	[Fact]
	public void TheRunEndsWhenTheEnergyIsGoneAndCanBePausedAndLeft()
	{
		Play.Game();
		// PausedMethod false pauses the run and true resumes it, as the positions show.
		Play.Do("click GameManager.PausedMethod false", "wait 0.5");
		float x = Player.position.x;
		Play.Do("wait 0.5");
		Assert.Equal(x, Player.position.x);
		Play.Do("click GameManager.PausedMethod true", "wait 0.5");
		Assert.True(Player.position.x > x);

		Ahead("Star(Clone)", 1);
		// Hits repeat until the lose screen shows, at most eight times.
		for (int hit = 0; hit < 8 && !Play.Active("LoseInterface"); hit++)
		{
			Ahead("Obstacle", 3);
			Play.Do("wait 0.7");
		}
		Assert.True(Play.Active("LoseInterface"));
		Assert.Equal("00001", Play.Text("EndScore"));
		// The star total in Constans is not padded, unlike EndScore.
		Assert.Equal("1", Constans.stars);
		x = Player.position.x;
		Play.Do("wait 1");
		Assert.Equal(x, Player.position.x);

		Play.Do("click GameManager.ScenesMethod Boot");
		Assert.NotNull(Play.Find("MenuManager"));
	}

	[Fact]
	public void GroundSpritesLeavingTheCameraComeBackAheadWithANewLayout()
	{
		Play.Game();
		Play.Do("wait 8");
		Assert.True(Play.Find("Background").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x > 0);
		foreach ((string name, float x) in new[] { ("Ground0", 60f), ("Ground1", 80f) })
		{
			GameObject piece = Play.Find(name);
			// After eight seconds the two pieces have each moved ahead, to x 60 and x 80.
			Assert.Equal(x, piece.transform.position.x);
			// An active star, battery, power-up or obstacle in its Items, Obstacles or Meteorites.
			Assert.Contains(Engine.Objects, o => o.activeSelf && o.tag != "Untagged" && o.transform.parent?.parent == piece.transform);
		}
	}

	[Fact]
	public void EveryLayoutFitsTheItemGrid()
	{
		var names = new[] { "lansaren", "ship", "quad", "wave", "star", "line", "cat", "hola", "one", "two", "three", "four" };
		foreach (string name in names)
		{
			int[] codes = new Shapes().GetShapes(name);
			Assert.Equal(32, codes.Length);
			Assert.All(codes, code => Assert.InRange(code, 0, 3));
		}
	}
}
