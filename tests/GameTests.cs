// Tests of the game, played through the example's scenes and frames.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static state (Host, PlayerPrefs, Time, the Listener event), so the assembly
/// attribute above makes xunit run them one at a time.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// Each test gets a fresh empty prefs file, so an unlock saved by one test cannot hide the
		// lock panel in another; the win test reads this file back.
		Host.PrefsFile = Path.GetTempFileName();
		// A fixed seed makes wandering and spawning repeat the same way on every run.
		Random.InitState(1);
		// Win, lose, pause and the video all leave timeScale at 0, so it is reset before each
		// test.
		Time.timeScale = 1;
		Scenes.Register();
	}

	/// <summary>
	/// Play loads a scene and steps one frame before the test inspects it; the enemy test calls
	/// Host.Load alone so it can turn an enemy before any frame runs.
	/// </summary>
	static void Play(int scene)
	{
		Host.Load(scene);
		Host.Frame();
	}

	static T[] All<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	static GameController Game => GameObject.Find("GameController").GetComponent<GameController>();
	static PlayerHealth Player => GameObject.Find("Player").GetComponent<PlayerHealth>();
	static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Reads the number after the "Ammo: " prefix, so "Ammo: 29" gives 29; any other label text
	/// throws.
	/// </summary>
	static int Ammo => int.Parse(Label("AmmoLabel").Substring("Ammo: ".Length));
	/// <summary>
	/// GameObject.Find skips inactive objects, so this reports whether a panel or button is active.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// Aims the player at the target and holds fire for the given game time.
	/// </summary>
	static void Shoot(Component target, float seconds)
	{
		Player.transform.LookAt(target.transform);
		Scenes.Command("ClickDown");
		Host.Run(seconds);
		Scenes.Command("ClickUp");
	}

	/// <summary>
	/// Counts calls of a method named Attack on the object it is added to; the zombie test uses it
	/// to count attacks.
	/// </summary>
	class AttackCounter : MonoBehaviour
	{
		public int count;
		void Attack() => count++;
	}

	[Fact]
	public void Menu_opens_the_first_level_and_a_level_by_number()
	{
		Play(0);
		Scenes.Command("Game");
		Assert.Equal(1, Application.loadedLevel);
		Play(0);
		Scenes.Command("LoadLevel", 2);
		Assert.Equal("Level2", Host.Scenes[Application.loadedLevel].name);
	}

	[Fact]
	public void Menu_lock_panel_shows_until_level1_is_unlocked()
	{
		Play(0);
		Assert.True(Shown("PanelLevel1"));
		PlayerPrefs.SetInt("Level1", 1);
		Play(0);
		Assert.False(Shown("PanelLevel1"));
	}

	[Fact]
	public void Fire_hits_the_aimed_enemy_for_40_tints_it_and_costs_a_round_a_shot_at_most_every_tenth_second()
	{
		Play(2);
		var enemy = All<Enemy>()[1];
		var skin = enemy.GetComponentInChildren<Renderer>();
		Shoot(enemy, 0.3f);
		Assert.Equal(60, enemy.health);
		Assert.Equal(Color.red, skin.material.color);
		Assert.Equal("Ammo: 29", Label("AmmoLabel"));
		Host.Run(0.12f);
		Assert.Equal(Color.white, skin.material.color);
		Shoot(enemy, 1);
		// One second at a tenth of a second between shots gives about ten rounds; the range allows
		// for frame timing.
		Assert.InRange(29 - Ammo, 8, 11);
	}

	[Fact]
	public void Reload_refills_after_1_9_seconds_never_when_full_and_by_itself_when_empty()
	{
		Play(2);
		// Raised health keeps enemy fire from ending the level during the test.
		Player.health = 1000;
		var animator = Player.GetComponent<Animator>();
		Scenes.Command("Reload");
		// With a full magazine, Reload does not start the reload animation.
		Assert.False(animator.GetBool("Reload_b"));
		Shoot(All<Enemy>()[0], 0.4f);
		Scenes.Command("Reload");
		// After 1.8 seconds the refill has not happened; by 1.9 seconds it has.
		Host.Run(1.8f);
		Assert.True(Ammo < 30);
		Host.Run(0.1f);
		Assert.Equal(30, Ammo);
		// The switch is to the pistol. Two seconds of fire empty its 12 rounds, and reloading
		// starts with no command.
		Scenes.Command("ChangeWeapon");
		Shoot(All<Enemy>()[1], 2);
		Assert.True(animator.GetBool("Reload_b"));
		Host.Run(1.9f);
		Assert.Equal(12, Ammo);
	}

	[Fact]
	public void ChangeWeapon_selects_the_next_weapon_in_turn()
	{
		Play(2);
		var rifle = GameObject.Find("Weapon_AssultRifle01");
		Scenes.Command("ChangeWeapon");
		var pistol = GameObject.Find("Weapon_Pistol");
		Assert.False(rifle.activeInHierarchy);
		Assert.Same(pistol.GetComponent<Gun>(), Game.gun);
		Assert.Equal("Ammo: 12", Label("AmmoLabel"));
		Scenes.Command("ChangeWeapon");
		Assert.True(rifle.activeInHierarchy);
		Assert.False(pistol.activeInHierarchy);
		Assert.Same(rifle.GetComponent<Gun>(), Game.gun);
	}

	[Fact]
	public void Enemies_wander_until_they_see_the_player_then_close_to_7_and_shoot_10_a_second()
	{
		Host.Load(2);
		Player.health = 1000;
		var enemies = All<Enemy>();
		var away = enemies[0].transform;
		// Turning enemy 0 by 180 degrees puts the player behind it, outside its view angle, so it
		// keeps wandering.
		away.rotation = Quaternion.AngleAxis(180, Vector3.up) * away.rotation;
		var start = away.position;
		Host.Run(5);
		Assert.False(away.GetComponent<NPC>().follow_player);
		Assert.NotEqual(start, away.position);
		Assert.True(enemies[1].GetComponent<NPC>().follow_player);
		Assert.InRange(Vector3.Distance(enemies[1].transform.position, Player.transform.position), 6.5f, 7);
		float before = Player.health;
		Host.Run(2);
		// Only the enemies that are following shoot, so the loss over two seconds is fixed at 40.
		Assert.Equal(40, before - Player.health);
		enemies[1].ApplyDamage(100);
		enemies[2].ApplyDamage(100);
		before = Player.health;
		Host.Run(2);
		// Once the followers are dead, the unaware enemy 0 deals no damage.
		Assert.Equal(before, Player.health);
	}

	[Fact]
	public void Killing_every_enemy_counts_them_down_and_wins_the_level()
	{
		Play(2);
		Player.health = 1000;
		var enemies = All<Enemy>();
		Shoot(enemies[0], 0.65f);
		Assert.True(enemies[0].isDead);
		Assert.True(enemies[0].GetComponent<Animator>().GetBool("Death_b"));
		Host.Run(0.1f);
		Assert.Equal("Enemy Left: 3", Label("EnemyStatusText"));
		Host.Run(2);
		Assert.Null(GameObject.Find("Enemy0"));
		Assert.Equal("Enemy Left: 2", Label("EnemyStatusText"));
		Shoot(enemies[1], 0.65f);
		Shoot(enemies[2], 0.65f);
		Host.Run(2.1f);
		Assert.True(Game.youWinText.enabled);
		Assert.True(Shown("ReplayButton") && Shown("MenuButton") && Shown("NextButton"));
		Assert.Equal(0, Time.timeScale);
		// Winning saves Level1=1, the key the menu test sets to hide the lock panel.
		Assert.Contains("Level1=1", File.ReadAllText(Host.PrefsFile));
	}

	[Fact]
	public void NextLevel_Replay_and_Menu_load_their_scenes()
	{
		Play(2);
		Scenes.Command("NextLevel");
		Assert.Equal(3, Application.loadedLevel);
		var player = GameObject.Find("Player");
		Scenes.Command("Replay");
		Assert.Equal(3, Application.loadedLevel);
		// Replay reloads the same index but builds new objects, so the Player is a different
		// instance.
		Assert.NotSame(player, GameObject.Find("Player"));
		Scenes.Command("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Pause_stops_time_and_shows_its_panel_again_resumes_and_the_video_heals()
	{
		Play(1);
		Scenes.Command("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PausePanel") && Shown("BackButton") && !Shown("PauseButton"));
		Assert.True(Game.pauseText.enabled);
		Scenes.Command("Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Player.health = 40;
		// The video restores health to 100 and leaves time stopped.
		Scenes.Command("ShowRVideo");
		Assert.Equal(100, Player.health);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Health_shows_on_the_slider_warns_below_70_and_running_out_loses()
	{
		Play(1);
		var warning = GameObject.Find("HealthShadow").GetComponent<Image>();
		Assert.Equal(1, GameObject.Find("HealthSlider").GetComponent<Slider>().value);
		Assert.False(warning.enabled);
		while (Player.health >= 70) Host.Frame();
		Host.Frame();
		// The slider shows health out of 100, for example 65 gives 0.65.
		Assert.Equal(Player.health / 100, GameObject.Find("HealthSlider").GetComponent<Slider>().value);
		Assert.True(warning.enabled);
		Host.Run(10);
		Assert.True(Player.isDead);
		Assert.True(Game.youLoseText.enabled && Game.youLoseShadowText.enabled);
		Assert.True(Shown("ReplayButton") && Shown("MenuButton"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Spawner_spawns_every_3_seconds_at_the_first_point_off_screen_and_announces_it()
	{
		var announced = new System.Collections.Generic.List<GameObject>();
		// Subscribing before Play catches the first spawn. The handler is removed afterwards
		// because the static event outlives the test.
		Listener.EnemySpawnedEvent listen = announced.Add;
		Listener.OnEnemySpawned += listen;
		Play(3);
		Player.health = 1000;
		// No spawn by 2.9 seconds; exactly one by 3.1.
		Host.Run(2.9f);
		Assert.Empty(announced);
		Host.Run(0.2f);
		Listener.OnEnemySpawned -= listen;
		var zombie = Assert.Single(announced);
		Assert.Equal("Zombie(Clone)", zombie.name);
		Assert.True(zombie.transform.position.z < -10);
		Assert.NotNull(zombie.GetComponent<Enemy>());
	}

	[Fact]
	public void Zombie_halts_for_a_hit_and_attacks_once_a_second_within_its_distance()
	{
		Play(3);
		Player.health = 1000;
		GameObject zombie;
		while ((zombie = GameObject.Find("Zombie(Clone)")) == null) Host.Frame();
		zombie.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		var attacks = zombie.AddComponent<AttackCounter>();
		var movement = zombie.GetComponent<EnemyMovement>();
		Host.Run(0.3f);
		var position = zombie.transform.position;
		// After a hit the zombie stands still for at least 0.4 seconds and moves again by 0.6.
		movement.GotDamage();
		Host.Run(0.4f);
		Assert.Equal(position, zombie.transform.position);
		Host.Run(0.2f);
		Assert.NotEqual(position, zombie.transform.position);
		Assert.Equal(0, attacks.count);
		// GetDistance returns text, so it is parsed and compared to the real distance within 1
		// unit.
		Assert.Equal(Vector3.Distance(zombie.transform.position, Player.transform.position), float.Parse(movement.GetDistance()), 1);
		// A distance of 100 puts the player in range; 2.5 seconds at one attack a second gives 2
		// attacks.
		movement.DistanceForAttack = 100;
		Host.Run(2.5f);
		Assert.Equal(2, attacks.count);
	}

	[Fact]
	public void Health_takes_damage_dies_at_the_hit_that_takes_it_to_zero_and_heals_only_alive()
	{
		// Health starts at 100: 60 damage and a 10 heal leave 50, and 40 more leaves 10, still
		// alive. The final 10 reaches 0 and kills, and a later heal is ignored.
		var health = new GameObject("Someone").AddComponent<Health>();
		health.ApplyDamage(60);
		health.GetHeal(10);
		Assert.Equal(50, health.health);
		health.ApplyDamage(40);
		Assert.False(health.isDead);
		health.ApplyDamage(10);
		Assert.True(health.isDead);
		Assert.Equal(0, health.health);
		health.GetHeal(10);
		Assert.Equal(0, health.health);
	}
}
