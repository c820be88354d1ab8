// The host's part: the scenes Boot, Game and Scanner, built in code as Unity's scene files would
// load them, every serialized field set before the first Awake.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Layer index given to every obstacle and meteorite in Hazards; the player's whatIsObstacle
	/// mask is this bit, 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int ObstacleLayer = 8;
	/// <summary>
	/// The order here fixes the order of the menu's players list and of every list built by
	/// Sprites, so index i means the same character in each; for example, index 1 is the Coco
	/// object, the "Coco" sprite and the "BigCoco" sprite.
	/// </summary>
	static readonly string[] characters = { "Bongo", "Coco", "Yoko", "Yoya", "Zac", "Zafir", "Arti", "Creati", "Kipi", "Kiki", "Igor", "Agnes" };

	/// <summary>
	/// Must run before Engine.Load, which looks up these builders by name and clears the previous
	/// scene's objects first.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Boot", Boot);
		Engine.AddScene("Game", Game);
		Engine.AddScene("Scanner", Scanner);
	}

	static void Boot()
	{
		Camera(0);
		Sound();
		GameObject menu = Obj("MenuManager", null);
		GameObject description = Obj("Description", menu, typeof(RectTransform), typeof(Image), typeof(Animator));
		// RightInterfaz starts inactive, so the two ranking buttons made under it are inactive in
		// hierarchy until it is shown.
		GameObject right = Off(Obj("RightInterfaz", Obj("RightPanel", menu, typeof(RectTransform), typeof(Animator)), typeof(RectTransform)));
		Text nickname = UI<Text>("Nickname", menu);
		nickname.gameObject.SetActive(false);
		var players = new List<GameObject>();
		foreach (string name in characters)
		{
			GameObject character = Obj(name, menu, typeof(RectTransform), typeof(Image));
			Obj("Lock", character, typeof(RectTransform));
			// Constans.selectPlayer is read when the scene is built, so a selection made later is
			// shown only after Boot is loaded again.
			Obj("Selected", character, typeof(RectTransform)).SetActive(name == Constans.selectPlayer);
			players.Add(character);
		}
		// Each name must match a field of MenuManager exactly; values are stored as given, so
		// players and the sprite lists keep the order of characters.
		Set(menu.AddComponent<MenuManager>(),
			"starsUI", Label("Stars", menu, "00000"),
			"contentDescription", description.GetComponent<Image>(),
			"buttonPlayer", UI<Text>("PlayerButton", menu),
			"rightInterfaz", right,
			"buttonLogin", Obj("ButtonLogin", menu, typeof(RectTransform)),
			"buttonRankingLogin", Off(Obj("ButtonRankingLogin", right, typeof(RectTransform))),
			"buttonRankingGuest", Off(Obj("ButtonRankingGuest", right, typeof(RectTransform))),
			"buttonNewUser", Obj("ButtonNewUser", menu, typeof(RectTransform)),
			"nickname", nickname,
			"volumeMusic", Label("VolumeMusic", menu, "10"),
			"volumeSound", Label("VolumeSound", menu, "10"),
			"musicSlider", UI<Slider>("SliderVolumeMusic", menu),
			"effectsSlider", UI<Slider>("SliderVolumeEffects", menu),
			"players", players,
			"playersDescription", Sprites(""),
			"playersDescriptionDisabled", Sprites(""),
			"instructionsInterfazPopup", Off(Obj("InstructionsPopup", menu, typeof(RectTransform))));

		GameObject login = Obj("LoginPanel", null, typeof(RectTransform));
		// Login and Forgot each get their own URLLoader on the panel itself, and both panels start
		// hidden, so Engine.Frame gives their scripts Awake only once they are shown.
		Set(login.AddComponent<Login>(), "nicknameField", UI<InputField>("NicknameField", login), "passField", UI<InputField>("PassField", login),
			"message", UI<Text>("LoginMessage", login), "loader", login.AddComponent<URLLoader>());
		login.SetActive(false);
		GameObject forgot = Obj("ForgotPanel", null, typeof(RectTransform));
		Set(forgot.AddComponent<Forgot>(), "emailField", UI<InputField>("EmailField", forgot), "message", UI<Text>("ForgotMessage", forgot),
			"loader", forgot.AddComponent<URLLoader>());
		forgot.SetActive(false);
	}

	/// <summary>
	/// The camera shows 17.8 × 10 units; Floor and Ceiling keep the ship between y -4 and 4. Three
	/// ground sprites 20 wide each hold a 4 × 8 item grid (rows y 3 to -3, columns x -7 to 7, as
	/// Shapes lays them out) and obstacles in the middle rows. A hit drains a quarter of the energy.
	/// </summary>
	static void Game()
	{
		Camera(5);
		Sound();
		GameObject manager = Obj("GameManager", null);
		// PowerUpPivot sits under the inactive PowerUpBar, so the transform handed to the player
		// is inactive in hierarchy until the bar is switched on.
		GameObject pivot = Obj("PowerUpPivot", Off(Obj("PowerUpBar", manager, typeof(RectTransform))), typeof(RectTransform));
		GameObject lose = Obj("LoseInterface", manager, typeof(RectTransform));
		Set(manager.AddComponent<GameManager>(), "loseInterfaz", lose, "scoreUI", Label("Score", manager, "00000"),
			"distanceUI", Label("Distance", manager, "00000"), "endScoreUI", UI<Text>("EndScore", lose),
			"pivotEnergyBar", Obj("EnergyBar", manager, typeof(RectTransform)).transform);
		// Hidden only after EndScore is made under it, so the end score label exists as a child of
		// the lose panel from the start.
		lose.SetActive(false);

		GameObject player = Obj("Player", null, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator), typeof(Collider2D));
		// The LayerMask value is 256 through its implicit conversion from int; players and
		// bigPlayers are separate lists in the same character order.
		Set(player.AddComponent<PlayerController>(),
			"moveSpeed", 5f, "smoothCameraParameter", 5f, "limitDifficulty", 15f, "jumpForce", 25f, "distRayCastInjuries", 3f,
			"speedEnergyBarDecrease", 0.25f, "speedPowerUpBarDecrease", 0.2f,
			"propellerShip", Obj("Propeller", player), "brakeShip", Obj("Brake", player), "injurie", Off(Obj("Injury", player)),
			"bigPlayer", Off(Obj("BigPlayer", player, typeof(SpriteRenderer))), "shieldPlayer", Off(Obj("Shield", player)),
			"magnetPlayer", Off(Obj("Magnet", player)), "pivotPowerUpBar", pivot.transform,
			"whatIsObstacle", (LayerMask)(1 << ObstacleLayer), "players", Sprites(""), "bigPlayers", Sprites("Big"));
		// Each wall is 1 unit high with its center at y -5 or 5, so its inner edge lies at y -4.5
		// or 4.5; its width of 1e6 reaches 500000 units on either side of x 0.
		foreach ((string name, float y) in new[] { ("Floor", -5f), ("Ceiling", 5f) })
		{
			GameObject wall = Obj(name, null, typeof(Collider2D));
			wall.transform.position = new Vector3(0, y);
			wall.GetComponent<Collider2D>().size = new Vector2(1e6f, 1);
		}

		Set(Obj("Background", null, typeof(Renderer)).AddComponent<ParallaxManager>(),
			"typeParallax", ParallaxManager.TypeOfParallax.OffsetParallax, "scrollSpeed", 0.1f);
		GameObject ground = Obj("Ground", null);
		var pieces = new List<SpriteRenderer>();
		// The three pieces stand at x 0, 20 and 40, one sprite width apart, and each gets its own
		// items and hazards as children.
		for (int i = 0; i < 3; i++)
		{
			SpriteRenderer piece = Obj("Ground" + i, ground, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			piece.sprite = new Sprite("Ground", 20, 10);
			piece.transform.position = new Vector3(20 * i, 0);
			Items(piece.gameObject);
			// Two 1 × 2.5 obstacles share four slots, and three 1 × 1 meteorites share five, so
			// each controller holds more slots than objects.
			Hazards<ObstaclesController>(piece.gameObject, "Obstacles", "Obstacle", 2, new Vector2(1, 2.5f), new Vector3(-4, 0), new Vector3(4, 0), new Vector3(-4, 1), new Vector3(4, -1));
			Hazards<MeteoriteController>(piece.gameObject, "Meteorites", "Meteorite", 3, new Vector2(1, 1), new Vector3(-6, 2), new Vector3(-2, -2), new Vector3(2, 3), new Vector3(6, -4), new Vector3(0, 0));
			pieces.Add(piece);
		}
		// The same three pieces are handed to the ground's ParallaxManager, which scrolls by
		// position, unlike the background's offset scrolling.
		Set(ground.AddComponent<ParallaxManager>(), "typeParallax", ParallaxManager.TypeOfParallax.PositionParallax, "scrollSpeed", 1f,
			"speedParallax", 1f, "sprites", pieces);

		GameObject update = Obj("UpdateScore", null);
		Set(update.AddComponent<UpdateScore>(), "loader", update.AddComponent<URLLoader>());
	}

	/// <summary>
	/// ContinuousDemo takes public members, so they are assigned directly instead of through Set.
	/// </summary>
	static void Scanner()
	{
		Camera(0);
		ContinuousDemo demo = Obj("ContinuousDemo", null).AddComponent<ContinuousDemo>();
		demo.TextHeader = UI<Text>("TextHeader", demo.gameObject);
		demo.Image = UI<RawImage>("Image", demo.gameObject);
		((RectTransform)demo.Image.transform).sizeDelta = new Vector2(600, 600);
		demo.Audio = Obj("Audio", demo.gameObject, typeof(AudioSource)).GetComponent<AudioSource>();
	}

	/// <summary>
	/// Every template is made inactive, the star tagged Item, the battery Battery and each power-up
	/// with its own name, in the order Big, Magnet, Shield.
	/// </summary>
	static void Items(GameObject piece)
	{
		GameObject items = Obj("Items", piece);
		Set(items.AddComponent<ItemsController>(), "item", Off(Pickup("Star", "Item", items)), "battery", Off(Pickup("Battery", "Battery", items)),
			"parent", items.transform, "limitUp", 3f, "limitDown", -4f, "limitRight", 8f, "limitLeft", -7f, "increasePosition", 2f,
			"powersList", new[] { "Big", "Magnet", "Shield" }.Select(power => Off(Pickup(power + "PowerUp", power, items))).ToList());
	}

	/// <summary>
	/// The tag, the sprite name and the trigger collider are what tell pickups apart; the sprite
	/// shares the object's name.
	/// </summary>
	static GameObject Pickup(string name, string tag, GameObject parent)
	{
		GameObject pickup = Obj(name, parent, typeof(SpriteRenderer), typeof(Collider2D));
		pickup.tag = tag;
		pickup.GetComponent<SpriteRenderer>().sprite = new Sprite(name);
		pickup.GetComponent<Collider2D>().isTrigger = true;
		return pickup;
	}

	/// <summary>
	/// Every hazard is tagged Obstacle whatever its kind, and all start inactive on ObstacleLayer;
	/// the slot list is copied into a new list for the controller.
	/// </summary>
	static void Hazards<T>(GameObject piece, string name, string each, int count, Vector2 size, params Vector3[] slots) where T : Component
	{
		GameObject holder = Obj(name, piece);
		var obstacles = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			GameObject obstacle = Off(Pickup(each, "Obstacle", holder));
			obstacle.layer = ObstacleLayer;
			obstacle.GetComponent<Collider2D>().size = size;
			obstacles.Add(obstacle);
		}
		Set(holder.AddComponent<T>(), "obstaclesList", obstacles, "positionObstacles", slots.ToList());
	}

	/// <summary>
	/// The tag MainCamera is set by hand, and z -10 places the camera behind the scene's objects,
	/// which sit at z 0.
	/// </summary>
	static void Camera(float x)
	{
		GameObject camera = Obj("Main Camera", null, typeof(UnityEngine.Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(x, 0, -10);
	}

	static void Sound()
	{
		GameObject sound = Obj("SoundManager", null);
		// Four sources on one object; their index fixes the role each one gets on the next line:
		// effects, music, injury, power-up.
		AudioSource[] sources = Enumerable.Range(0, 4).Select(_ => sound.AddComponent<AudioSource>()).ToArray();
		Set(sound.AddComponent<SoundManager>(), "effectsSource", sources[0], "musicSource", sources[1], "injurieSource", sources[2],
			"powerupSource", sources[3], "sounds", new[] { "Star", "Button", "Panel", "Lose", "Battery", "Propeller" }.Select(n => new AudioClip(n)).ToList());
	}

	/// <summary>
	/// Builds a new list on each call, one sprite per character, named with the prefix followed by
	/// the character's name.
	/// </summary>
	static List<Sprite> Sprites(string prefix) => characters.Select(name => new Sprite(prefix + name)).ToList();

	static GameObject Obj(string name, GameObject parent, params Type[] types)
	{
		var created = new GameObject(name, types);
		// A null parent leaves the object at the root of the scene.
		created.transform.parent = parent?.transform;
		return created;
	}

	/// <summary>
	/// Returns the same object so it can be hidden inline where it is created.
	/// </summary>
	static GameObject Off(GameObject target)
	{
		target.SetActive(false);
		return target;
	}

	/// <summary>
	/// Adds a RectTransform along with T, as a UI element needs.
	/// </summary>
	static T UI<T>(string name, GameObject parent) where T : Component => Obj(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = UI<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>Sets a script's fields, private ones too, from name and value pairs.</summary>
	static void Set(Component script, params object[] pairs)
	{
		// The pairs alternate name and value; an odd count makes pairs[i + 1] throw
		// IndexOutOfRangeException.
		for (int i = 0; i < pairs.Length; i += 2)
		{
			// A name that is not a field of the script's own type gives null from GetField, and
			// the SetValue call then throws a NullReferenceException.
			script.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, pairs[i + 1]);
		}
	}
}
