// The start: stands for Unity's scene files and player. It builds the scenes "title" and "chary"
// with the objects, components, values and prefabs that the scene files would hold, then runs one
// line of standard input a frame (see README) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main hands control to Begin, which registers the two scene builders in Engine.scenes and loads
/// the title. It then feeds each input line to Play until input runs out or the game quits. Play
/// sets the static Input state, steps Engine.Frame the requested number of times, and returns the
/// engine's error log followed by Shown's one-line summary of visible images, texts, sounds,
/// buttons and the scene's key objects. Title and Chary make every object through Obj, Ball, Art
/// and Sound. Each prefab is assembled in the scene first and then pulled out with Engine.Prefab,
/// so only its copies ever take part in frames.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Begin();
		string line;
		// Quit is tested before the read, so once a frame calls Application.Quit no further line
		// is consumed.
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Play(line));
	}

	public static void Begin()
	{
		Engine.scenes["title"] = Title;
		Engine.scenes["chary"] = Chary;
		Engine.Load("title");
	}

	// Runs one line of input: keys W A S D and mouse buttons L R held, X,Y the mouse, *N frames.
	public static string Play(string line)
	{
		// Keys and buttons are rebuilt from each line, so anything not named is released. The
		// mouse position stays from the last line that gave one, and Input.last still holds the
		// previous frame's buttons, so an L after a line without L is a press on this line's first
		// frame only.
		int frames = 1;
		Input.keys.Clear();
		Input.buttons = new bool[2];
		foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// With several *N tokens the last wins; *0 runs no frame but still prints the state,
			// and a non-number makes int.Parse throw.
			if (token[0] == '*') frames = int.Parse(token.Substring(1));
			else if (token.Contains(','))
			{
				var xy = token.Split(',');
				Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
			}
			else if (token == "L" || token == "R") Input.buttons[token == "L" ? 0 : 1] = true;
			else Input.keys.Add(Enum.Parse<KeyCode>(token));
		}
		// Sounds gather across all frames of this line, and Shown lists each name once.
		Engine.sounds.Clear();
		for (int i = 0; i < frames && !Application.quit; i++) Engine.Frame();
		// Messages that found no receiver during these frames come first, one per line, and are
		// then dropped so they print only once.
		var shown = string.Concat(Engine.log.Select(e => "error: " + e + "\n")) + Shown();
		Engine.log.Clear();
		return shown;
	}

	static string Shown()
	{
		var parts = Engine.objects.SelectMany(g => g.components);
		// An image with alpha 0 counts as hidden; one with no sprite prints as just its scale,
		// e.g. " x1".
		var images = parts.OfType<Image>().Where(i => i.color.a > 0).Select(i => i.sprite?.name + " x" + i.rectTransform.localScale.x);
		var texts = parts.OfType<Text>().Where(t => t.text != "").Select(t => t.text);
		var shown = Engine.scene + " | buttons: " + string.Join(" ", Engine.buttons) + " | images: " + string.Join(" ", images)
			+ " | texts: " + string.Join(" ", texts) + " | sounds: " + string.Join(" ", Engine.sounds.Distinct()) + " | ";
		// Only title and chary are registered, so the other branch always reads the chary scene's
		// objects by name and tag.
		if (Engine.scene == "title")
		{
			var spon = GameObject.Find("spon").transform.position;
			// Instantiate appends (Clone) to the name, so this counts live copies of the chary
			// prefab and never the prefab itself.
			return shown + $"title facing {GameObject.Find("title").transform.forward} spon {spon} chary {Count("chary(Clone)", g => g.name)}";
		}
		var player = GameObject.FindWithTag("plyer").transform;
		var main = GameObject.Find("game_main");
		var score = main.GetComponent<Score_Time>();
		return shown + $"player {player.position} facing {player.forward} game {main.GetComponent<Game_Main>().game} score {score.score}"
			+ $" time {score.time:0.0} kills {score.enemy} zombies {Count("enemy", g => g.tag)} bullets {Count("balet", g => g.tag)}"
			+ $" bike {GameObject.Find("bike").transform.position}";
	}

	static int Count(string value, Func<GameObject, string> key) => Engine.objects.Count(g => key(g) == value);

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var obj = new GameObject(name) { tag = tag };
		obj.transform.SetParent(parent);
		obj.transform.localPosition = new Vector3(x, y, z);
		return obj;
	}

	static Collider Ball(GameObject obj, float radius, bool trigger = false)
	{
		var c = obj.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static AudioClip Sound(string name) => new AudioClip { name = name };

	static void Title()
	{
		var title = Obj("title");
		// The chary object leaves the scene at once and lives only as the Title component's
		// template.
		title.AddComponent<Title>().chary = Engine.Prefab(Obj("chary"));
		var dic = title.AddComponent<Opretion_Dic>();
		dic.ope = Obj("ope").AddComponent<Image>();
		// Alpha 0 keeps the page image out of Shown until it is opened.
		dic.ope.color = new Color(0, 0, 0, 0);
		for (int i = 0; i < 4; i++) dic.ope_img[i] = Art("page" + i);
		Obj("spon");
	}

	static void Chary()
	{
		var gm = Obj("game_main");
		var main = gm.AddComponent<Game_Main>();
		// Set before any Start runs, so the play scene begins with the game running.
		main.game = true;
		main.back_imge = Hidden("back", 0);
		main.rank_imge = Hidden(null, 40);
		main.mouse_img = Hidden(null, -100);
		main.text_score = Obj("text_score").AddComponent<Text>();
		main.text_enemy = Obj("text_enemy").AddComponent<Text>();
		for (int i = 0; i < 4; i++) main.rank[i] = Art("rank" + i);
		main.mause_left = Art("mouse_left");
		main.mause_orizin = Art("mouse");
		main.plyer_deth = Sound("deth");
		main.plyer_cria = Sound("cria");
		// Sixty seconds on the clock; at 1/60 s a frame, that is 3600 frames.
		gm.AddComponent<Score_Time>().time = 60;
		gm.AddComponent<AudioSource>();

		// The tag plyer is how Shown and the tests find the player.
		var player = Obj("plyer", null, 0, 0, 0, "plyer");
		var c = player.AddComponent<charcter>();
		c.nomalSpeed = 0.1f;
		c.dashSpeed = 0.2f;
		c.setSpeed = 0.05f;
		c.set_sound = Sound("gun_set");
		var start = player.AddComponent<Charcter_Start>();
		// Four start points, each 20 units from the origin on one axis.
		start.start_p_0 = Obj("start_p_0", null, 0, 0, -20);
		start.start_p_1 = Obj("start_p_1", null, 20, 0, 0);
		start.start_p_2 = Obj("start_p_2", null, 0, 0, 20);
		start.start_p_3 = Obj("start_p_3", null, -20, 0, 0);
		var bullet = Obj("balet", null, 0, 0, 0, "balet");
		bullet.AddComponent<balet>();
		bullet.AddComponent<Rigidbody>();
		// A trigger, so it meets things through OnTriggerEnter rather than collisions; the
		// Rigidbody is what moves it by its velocity.
		Ball(bullet, 0.35f, true);
		player.AddComponent<Shot>().balet = Engine.Prefab(bullet);
		player.AddComponent<Rigidbody>();
		Ball(player, 0.8f);
		// As a child, the camera follows the player's position and turn.
		Obj("camera", player.transform, 0, 1.8f, 0).AddComponent<Camera>();
		Obj("gun", player.transform, 0.3f, 1.4f, 0.3f);
		Obj("gun_act_p", player.transform, 0, 1.8f, 0);
		Obj("gun_pass_p", player.transform, 0.3f, 1.4f, 0.3f);
		Obj("plyer_oudio", player.transform).AddComponent<AudioSource>().clip = Sound("step");

		// The spawn area round the start points; each wave ring is 50 units round a far spawn point.
		var area = Obj("enemy_spon");
		// A trigger sphere of radius 25 round the origin, which holds all four start points at
		// distance 20.
		Ball(area, 25, true);
		var spon = area.AddComponent<Enemy_Spon>();
		spon.enemy = Engine.Prefab(Zonbi(null, 0, 0, 0));
		spon.enemy_spon_0 = Obj("enemy_spon_0", null, 60, 0, 60);
		spon.enemy_spon_1 = Obj("enemy_spon_1", null, -60, 0, 60);
		spon.enemy_spon_2 = Obj("enemy_spon_2", null, 60, 0, -60);
		spon.enemy_spon_3 = Obj("enemy_spon_3", null, -60, 0, -60);

		// One zombie 8 units ahead of each start point, facing it.
		var pub = Obj("enemy_pub");
		pub.AddComponent<Enemy_Pub>();
		for (int i = 0; i < 4; i++)
			Zonbi(pub.transform, 12 * MathF.Sin(i * MathF.PI / 2), -12 * MathF.Cos(i * MathF.PI / 2), 180 - 90 * i);

		// A solid sphere of radius 5 at (0,0,40); with the player's 0.8 they meet once their
		// centres are under 5.8 apart.
		Ball(Obj("deth_zoon", null, 0, 0, 40), 5).gameObject.AddComponent<Deth_Zoon>();
		Obj("bike", null, 30, 0, 30).AddComponent<bike>();
	}

	// A result image, hidden until the results, sized by Risize.
	static Image Hidden(string sprite, float y)
	{
		var image = Obj("image").AddComponent<Image>();
		image.sprite = sprite == null ? null : Art(sprite);
		image.color = new Color(0, 0, 0, 0);
		var risize = image.gameObject.AddComponent<Risize>();
		risize.img = image;
		risize.scale = 1;
		risize.position_y = y;
		return image;
	}

	static GameObject Zonbi(Transform parent, float x, float z, float yaw)
	{
		// Tagged enemy, the tag that Shown and the tests count.
		var zombie = Obj("enemy", parent, x, 0, z, "enemy");
		var m = zombie.AddComponent<Enemy_Main>();
		m.speed = 0.05f;
		m.zonbi_sound = Sound("groan");
		zombie.AddComponent<Rigidbody>();
		// A trigger sphere of radius 5, far wider than the solid body of 0.6 below.
		Ball(zombie, 5, true);
		var body = Obj("zonbi", zombie.transform);
		var b = body.AddComponent<Enemy_Body>();
		b.hp = 6;
		b.damege_sound = Sound("damage");
		Ball(body, 0.6f);
		// The head is a separate solid sphere 1.8 up, so a shot can strike head or body.
		Ball(Obj("hed", zombie.transform, 0, 1.8f, 0), 0.5f).gameObject.AddComponent<Enemy_Hed1>();
		Obj("zonbi_oudio", zombie.transform).AddComponent<AudioSource>();
		// Rotating after the children exist turns them too, since their positions are stored
		// relative to this object.
		zombie.transform.Rotate(new Vector3(0, yaw, 0));
		return zombie;
	}
}
