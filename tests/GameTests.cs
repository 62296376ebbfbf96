/*
 * Each test rebuilds the scenes through Program, drives them with the same input lines the console
 * accepts, and checks object state found by name, tag or component. Open resets the input and quit
 * state an earlier test may have left, loads the scene, and runs one idle frame so every Start has
 * run. The property helpers look objects up afresh on each use, because a scene load replaces
 * every object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// The order the title draws its buttons; Engine.buttons is compared to it item by item.
	/// </summary>
	static readonly string[] TitleButtons = { "スタート", "操作説明", "エンド" };

	// Loads a scene through the start's own builders and runs its first frame, input at rest.
	static void Open(string scene)
	{
		// Clearing Input.last makes a test's first L a fresh press; a quit flag left by an earlier
		// test would otherwise stop frames early.
		Input.mousePosition = new Vector3(400, 300, 0);
		Input.last = new bool[2];
		Application.quit = false;
		Program.Begin();
		// Begin always loads the title, so any other scene is loaded over it, replacing every
		// object.
		if (scene != "title") Engine.Load(scene);
		// This idle frame runs every component's Start before the test acts.
		Program.Play("");
	}

	static void Click(string xy)
	{
		// The release line lets a following click register as a new press, since a down needs the
		// button up on the previous frame.
		Program.Play(xy + " L");
		Program.Play("");
	}

	static Transform Player => GameObject.FindWithTag("plyer").transform;
	static Game_Main Main => GameObject.Find("game_main").GetComponent<Game_Main>();
	static Score_Time Score => GameObject.Find("game_main").GetComponent<Score_Time>();
	static GameObject[] Zombies => Engine.objects.Where(g => g.tag == "enemy").ToArray();
	static GameObject Front => Zombies.OrderBy(z => Distance(z)).First();
	static float Distance(GameObject zombie) => (zombie.transform.position - Player.position).magnitude;
	static int Hp(GameObject zombie) => zombie.transform.FindChild("zonbi").GetComponent<Enemy_Body>().hp;
	/// <summary>
	/// Degrees from +z toward +x; e.g. forward (1,0,0) gives 90.
	/// </summary>
	static float Yaw => MathF.Atan2(Player.forward.x, Player.forward.z) * 180 / MathF.PI;
	static bool Near(Vector3 a, Vector3 b) => (a - b).magnitude < 0.001f;

	[Fact]
	public void TitleButtonsStartThePlaySceneAndEndQuits()
	{
		Open("title");
		Assert.Equal(TitleButtons, Engine.buttons);
		// GUI y counts from the top, so mouse y 215 is GUI y 385 on the 600-high screen; the scene
		// changes at the end of this frame.
		Program.Play("400,215 L");
		Assert.Equal("chary", Engine.scene);
		Open("title");
		// Mouse y 55 is GUI y 545.
		Program.Play("400,55 L");
		Assert.True(Application.quit);
	}

	[Fact]
	public void TitleTurnsSweepsSponAndSpawnsCopiesThatGoAfterThreeSeconds()
	{
		Open("title");
		// With Open's frame, these make 180 frames, each recording spon's x.
		var xs = Enumerable.Range(0, 179).Select(i => { Program.Play(""); return GameObject.Find("spon").transform.position.x; }).ToList();
		Assert.InRange(xs.Max(), 9f, 9.31f);
		Assert.InRange(xs.Min(), -9.31f, -9f);
		// Each frame moves spon between 0.29 and 0.31 units along x.
		Assert.All(xs.Zip(xs.Skip(1), (a, b) => MathF.Abs(b - a)), step => Assert.InRange(step, 0.29f, 0.31f));
		var f = GameObject.Find("title").transform.forward;
		Assert.Equal(-18f, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 2);
		Assert.Equal(8, Engine.objects.Count(g => g.name == "chary(Clone)"));
		// The 181st frame since loading removes one copy.
		Program.Play("");
		Assert.Equal(7, Engine.objects.Count(g => g.name == "chary(Clone)"));
	}

	[Fact]
	public void PagesOpenFromTheTitleAndClosePastTheLast()
	{
		Open("title");
		var ope = GameObject.Find("title").GetComponent<Opretion_Dic>().ope;
		Click("400,135");
		Assert.Equal(new[] { "次に", "戻る" }, Engine.buttons);
		for (int page = 0; page < 4; page++)
		{
			Assert.Equal("page" + page, ope.sprite.name);
			Assert.Equal(1, ope.color.a);
			// A click at x 745 advances one page.
			Click("745,275");
		}
		Assert.Equal(0, ope.color.a);
		Assert.Equal(TitleButtons, Engine.buttons);
	}

	[Fact]
	public void PagesGoBackAndCloseBeforeTheFirst()
	{
		Open("title");
		var dic = GameObject.Find("title").GetComponent<Opretion_Dic>();
		Click("400,135");
		Click("745,275");
		// A click at x 45 goes back a page.
		Click("45,275");
		Assert.Equal("page0", dic.ope.sprite.name);
		Click("45,275");
		Assert.False(dic.act);
		Assert.Equal(TitleButtons, Engine.buttons);
	}

	[Fact]
	public void PlayerStartsOnAStartPointFacingGameMain()
	{
		Open("chary");
		Assert.Contains(Enumerable.Range(0, 4), i => Near(GameObject.Find("start_p_" + i).transform.position, Player.position));
		Assert.True(Near(Player.forward, (GameObject.Find("game_main").transform.position - Player.position).normalized));
	}

	[Fact]
	public void PlayerWalksDashesAimsAndStepsOnlyWhileTheGameRuns()
	{
		Open("chary");
		var at = Player.position;
		var right = Player.right;
		Program.Play("D *21");
		// D held for 21 frames at nomalSpeed 0.1 moves 2.1 units to the right, with two step
		// sounds.
		Assert.True(Near(Player.position, at + right * 2.1f));
		Assert.Equal(2, Engine.sounds.Count(s => s == "step"));
		Program.Play("L D *10");
		// Dashing with L adds 10 × 0.2 = 2.0, reaching 4.1.
		Assert.True(Near(Player.position, at + right * 4.1f));
		Program.Play("R D *10");
		// Aiming with R drops to setSpeed: 10 × 0.05 = 0.5, reaching 4.6.
		Assert.True(Near(Player.position, at + right * 4.6f));
		Assert.Contains("gun_set", Engine.sounds);
		Assert.True(Near(GameObject.Find("gun").transform.position, GameObject.Find("gun_act_p").transform.position));
		// With R released, the gun returns to gun_pass_p on the next frame.
		Program.Play("");
		Assert.True(Near(GameObject.Find("gun").transform.position, GameObject.Find("gun_pass_p").transform.position));
		// With game false, W moves nothing.
		Main.game = false;
		Program.Play("W *10");
		Assert.True(Near(Player.position, at + right * 4.6f));
	}

	[Fact]
	public void AimingOverridesDashSpeedAndStepInterval()
	{
		Open("chary");
		var at = Player.position;
		// 31 × 0.05 = 1.55, so the aim speed wins over the dash speed.
		Program.Play("L R D *31");
		Assert.True(Near(Player.position, at + Player.right * 1.55f));
		Assert.Equal(2, Engine.sounds.Count(s => s == "step"));
	}

	[Fact]
	public void CursorNearTheEdgesTurnsThePlayer()
	{
		Open("chary");
		// Cursor x on the 800-wide screen, paired with the yaw change expected in one frame.
		foreach (var (x, turn) in new[] { (100, -2f), (101, -1f), (200, -1f), (201, 0f), (599, 0f), (600, 1f), (699, 1f), (700, 2f) })
		{
			var yaw = Yaw;
			Program.Play(x + ",300");
			// Adding 540, taking mod 360 and subtracting 180 wraps the change into -180..180; e.g.
			// 179 to -179 gives (-358 + 540) % 360 - 180 = 2.
			Assert.Equal(turn, (Yaw - yaw + 540) % 360 - 180, 2);
		}
	}

	[Fact]
	public void AimedLeftClickFiresOneBulletAlongTheCursorRay()
	{
		Open("chary");
		Program.Play("L");
		// A left click without aiming fires nothing.
		Assert.DoesNotContain(Engine.objects, g => g.tag == "balet");
		Program.Play("R");
		Program.Play("500,350 R L");
		var bullet = Assert.Single(Engine.objects, g => g.tag == "balet");
		Program.Play("R");
		// Input.mousePosition still holds 500,350, since the later lines give no coordinates.
		var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Assert.True(Near(bullet.GetComponent<Rigidbody>().velocity, ray.direction * 100));
		// The bullet still exists 60 frames after the firing frame; the 61st removes it.
		Program.Play("R *59");
		Assert.Contains(bullet, Engine.objects);
		Program.Play("R");
		Assert.DoesNotContain(bullet, Engine.objects);
	}

	[Fact]
	public void IdleZombieDriftsThenGroansAndChasesANearPlayer()
	{
		Open("chary");
		var zombie = Front;
		var at = zombie.transform.position;
		Program.Play("");
		// One idle frame moves it 0.005 along its own forward.
		Assert.True(Near(zombie.transform.position, at + zombie.transform.forward * 0.005f));
		// The zombie starts 8 units ahead; W at 0.1 a frame closes that to 5.5, inside the 5 + 0.8
		// = 5.8 at which the spheres overlap.
		Program.Play("W *25");
		Assert.True(zombie.GetComponent<Enemy_Main>().act);
		Assert.Contains("groan", Engine.sounds);
		var distance = Distance(zombie);
		Program.Play("");
		// A chasing zombie closes 0.05, its speed, each frame.
		Assert.Equal(distance - 0.05f, Distance(zombie), 3);
	}

	[Fact]
	public void BodyHitKnocksBackAndHeadHitKillsThatZombie()
	{
		Open("chary");
		var zombie = Front;
		var others = Zombies.Where(z => z != zombie).ToList();
		Program.Play("R");
		// Mouse y 183 aims below the centre, at the body sphere rather than the head.
		Program.Play("400,183 R L");
		var distance = Distance(zombie);
		Program.Play("R *10");
		Assert.Equal(5, Hp(zombie));
		Assert.Contains("damage", Engine.sounds);
		Assert.InRange(Distance(zombie) - distance, 1.9f, 2f);
		Program.Play("400,300 R L");
		Program.Play("R *10");
		// 24 frames have run (0.4 s), so time between 64.5 and 65 means the kill added about 5 s
		// to the 60.
		Assert.Equal(1000, Score.score);
		Assert.Equal(1, Score.enemy);
		Assert.InRange(Score.time, 64.5f, 65f);
		Assert.DoesNotContain(zombie, Zombies);
		Assert.All(others, z => Assert.Equal(6, Hp(z)));
	}

	[Fact]
	public void HolderHandsOverItsZombiesAndLeavingTheAreaSpawnsAWave()
	{
		Open("chary");
		// After the first frame the holder is gone and its zombies have no parent.
		Assert.Null(GameObject.Find("enemy_pub"));
		Assert.All(Zombies, z => Assert.Null(z.transform.parent));
		// Walking backward 70 frames at 0.1 moves 7 units, from 20 to 27 out from the origin, past
		// the area's 25 plus the player's 0.8.
		Program.Play("S *70");
		Assert.Equal(21, Zombies.Length);
		Assert.Single(Zombies, z => z.GetComponent<Enemy_Main>().act);
		// Each spawn point has four zombies about 50 units from it.
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(4, Zombies.Count(z =>
			MathF.Abs((z.transform.position - GameObject.Find("enemy_spon_" + i).transform.position).magnitude - 50) < 0.5f)));
	}

	[Fact]
	public void DeathZoneRemovesAZombieAndEndsTheGameForThePlayer()
	{
		Open("chary");
		var zone = GameObject.Find("deth_zoon").transform.position;
		var zombie = Front;
		zombie.transform.position = zone;
		Program.Play("");
		Assert.DoesNotContain(zombie, Zombies);
		// Seven units from the zone and facing it, the player meets the zone once under 5.8 apart,
		// about 13 frames in at 0.1 a frame.
		Player.position = zone - new Vector3(0, 0, 7);
		Player.LookAt(zone);
		Program.Play("W *20");
		Assert.False(Main.game);
		Assert.Contains("deth", Engine.sounds);
	}

	[Fact]
	public void TimeRunsDownAndItsEndClearsTheStage()
	{
		Open("chary");
		var time = Score.time;
		// 60 frames of 1/60 s take exactly one second off.
		Program.Play("*60");
		Assert.Equal(time - 1, Score.time, 3);
		Score.time = 0.04f;
		// 0.04 s lasts until the third frame: 0.04 - 3/60 = -0.01, clamped to 0.
		Program.Play("*3");
		Assert.False(Main.game);
		Assert.Contains("cria", Engine.sounds);
		Assert.Equal("最終スコア：0", Main.text_score.text);
		// The clock stays at 0 once the game has stopped.
		Program.Play("*10");
		Assert.Equal(0, Score.time);
	}

	[Fact]
	public void ZombieReachingThePlayerShowsTheResultsAndAClickGoesToTheTitle()
	{
		Open("chary");
		Program.Play("W *200");
		var main = Main;
		Assert.False(main.game);
		Assert.Contains("deth", Engine.sounds);
		Assert.Equal("最終スコア：0", main.text_score.text);
		Assert.Equal("倒したゾンビの数：0体", main.text_enemy.text);
		Assert.Equal("rank3", main.rank_imge.sprite.name);
		Assert.All(new[] { main.back_imge, main.rank_imge, main.mouse_img }, i => Assert.Equal(1, i.color.a));
		// Over 60 frames the hint shows mouse_left for exactly 30, and each frame's sprite differs
		// from the one 30 frames later.
		var hints = Enumerable.Range(0, 60).Select(i => { Program.Play(""); return main.mouse_img.sprite.name; }).ToList();
		Assert.Equal(30, hints.Count(h => h == "mouse_left"));
		Assert.All(Enumerable.Range(0, 30), i => Assert.NotEqual(hints[i], hints[i + 30]));
		Program.Play("L");
		Assert.Equal("title", Engine.scene);
	}

	[Fact]
	public void RankFollowsTheScoreBoundaries()
	{
		Open("chary");
		// Each rank boundary, paired with the score just below it.
		foreach (var (score, rank) in new[] { (7999, "rank3"), (8000, "rank2"), (19999, "rank2"), (20000, "rank1"), (29999, "rank1"), (30000, "rank0") })
		{
			Score.score = score;
			Main.SendMessage("Game_Rizalt");
			Assert.Equal(rank, Main.rank_imge.sprite.name);
		}
	}

	[Fact]
	public void EndSoundPlaysOnlyOnce()
	{
		Open("chary");
		Engine.sounds.Clear();
		// Only the first ending plays its sound; the later Game_Over and Game_Cria add none.
		Main.SendMessage("Game_Over");
		Main.SendMessage("Game_Over");
		Main.SendMessage("Game_Cria");
		Assert.Equal(new[] { "deth" }, Engine.sounds);
	}

	[Fact]
	public void ResultImagesScaleWithTheScreen()
	{
		Open("chary");
		var image = Main.rank_imge;
		var risize = image.GetComponent<Risize>();
		Assert.True(Near(image.rectTransform.localScale, new Vector3(2 * risize.scale, 2 * risize.scale, 0)));
		Assert.True(Near(image.rectTransform.localPosition, new Vector3(2 * risize.position_x, 2 * risize.position_y, 0)));
	}

	[Fact]
	public void BikeMovesAlongZAndFasterSidewaysWhileTurning()
	{
		Open("chary");
		var bike = GameObject.Find("bike").transform;
		var at = bike.position;
		Program.Play("W D *3");
		// Three frames of W with D: 0.1 a frame along z and 0.011 along x.
		Assert.True(Near(bike.position, at + new Vector3(0.033f, 0, 0.3f)));
		Program.Play("");
		at = bike.position;
		Program.Play("S D");
		// One frame of S with D: -0.1 along z and -0.01 along x, so the sideways step takes the
		// sign of the forward motion.
		Assert.True(Near(bike.position, at + new Vector3(-0.01f, 0, -0.1f)));
	}
}
