// Unity's part of the game, played from the console: builds the scenes as Unity's scene files would,
// turns typed button names into the clicks that the on-screen buttons send, runs frames and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
	public static void Main()
	{
		Register();
		Host.Load(0);
		Host.Frame();
		Console.WriteLine(Screen());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Command(words[0], words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : null);
			Console.WriteLine(Screen());
		}
	}

	/// <summary>The scene list of the build settings: the menu, then the levels.</summary>
	public static void Register()
	{
		Host.Scenes.Clear();
		Host.Scenes.Add(("Menu", Menu));
		for (int i = 0; i < 3; i++)
		{
			int level = i;
			Host.Scenes.Add(("Level" + level, () => Level(level)));
		}
	}

	/// <summary>A button's click (its method name and number), `wait S` seconds of frames, or `turn D` degrees of the player's aim.</summary>
	public static void Command(string name, float? number = null)
	{
		if (name == "wait") Host.Run(number ?? 1);
		else if (name == "turn")
		{
			var aim = GameObject.Find("Player")?.transform;
			aim?.localRotation = Quaternion.AngleAxis(number ?? 0, Vector3.up) * aim.localRotation;
		}
		else
		{
			(GameObject.Find("GameController") ?? GameObject.Find("MenuController"))?.SendMessage(name, number is float n ? (int)n : null);
			// The click's frame, then the one that shows its result (a scene loaded at the end of the first).
			Host.Frame();
			Host.Frame();
		}
	}

	public static string Screen()
	{
		var shown = new List<string> { Host.Scenes[Application.loadedLevel].name };
		shown.AddRange(Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Select(t => t.text).Distinct());
		shown.AddRange(Object.FindObjectsOfType(typeof(Slider)).Cast<Slider>().Select(s => "Health " + s.value.ToString("0.00")));
		shown.AddRange(Object.FindObjectsOfType(typeof(Transform)).Select(t => t.name).Where(n => n.EndsWith("Button") || n.Contains("Panel")));
		var eye = Camera.main?.transform;
		foreach (Enemy enemy in eye == null ? new Object[0] : Object.FindObjectsOfType(typeof(Enemy)))
		{
			var to = enemy.transform.position - eye.position;
			float bearing = (Yaw(to) - Yaw(eye.forward) + 540) % 360 - 180;
			shown.Add($"{enemy.name} at {bearing:0}° {new Vector3(to.x, 0, to.z).magnitude:0.0}m{(enemy.isDead ? " dead" : "")}");
		}
		return string.Join(" | ", shown);
	}

	static float Yaw(Vector3 v) => MathF.Atan2(v.x, v.z) * 180 / MathF.PI;

	static void Menu()
	{
		var menu = new GameObject("MenuController").AddComponent<MenuController>();
		menu.PanelLevel1 = new GameObject("PanelLevel1");
		menu.PanelLevel2 = new GameObject("PanelLevel2");
	}

	static void Level(int level)
	{
		Host.Floor = new[] { new Vector3(-30, 0, -30), new Vector3(30, 0, -30), new Vector3(30, 0, 30), new Vector3(-30, 0, 30) };
		var player = new GameObject("Player", typeof(Animator), typeof(PlayerHealth)) { tag = "Player" };
		Child("Main Camera", player, new Vector3(0, 1.6f, 0), typeof(Camera)).tag = "MainCamera";
		var selector = Child("WeaponSelector", player, new Vector3(0, 1.4f, 0.3f), typeof(WeaponSelector));
		Child("Weapon_AssultRifle01", selector, Vector3.zero, typeof(Gun), typeof(AudioSource));
		var pistol = Child("Weapon_Pistol", selector, Vector3.zero, typeof(Gun), typeof(AudioSource));
		pistol.GetComponent<Gun>().MaxAmmo = 12;
		pistol.SetActive(false);

		var game = new GameObject("GameController", typeof(ShowAd)).AddComponent<GameController>();
		game.target = player;
		game.WeaponSelector = selector;
		game.youWinText = Label("YouWinText", "You win");
		game.pauseText = Label("PauseText", "Pause");
		game.pauseTextShadow = Label("PauseTextShadow", "Pause");
		game.youLoseText = Label("YouLoseText", "You lose");
		game.youLoseShadowText = Label("YouLoseShadowText", "You lose");
		game.EnemyStatusText = Label("EnemyStatusText", "", true);
		game.EnemyStatusShadowText = Label("EnemyStatusShadowText", "", true);
		game.ReplayButton = Panel("ReplayButton");
		game.MenuButton = Panel("MenuButton");
		game.PausePanel = Panel("PausePanel");
		game.BackButton = Panel("BackButton");
		game.NextButton = Panel("NextButton");
		game.PauseButton = Panel("PauseButton", true);
		new GameObject("AmmoLabel", typeof(Text), typeof(MyAmmo));
		var widget = new GameObject("HealthWidget").AddComponent<HealthWidget>();
		widget.hp_bar = new GameObject("HealthSlider").AddComponent<Slider>();
		widget.shadow = new GameObject("HealthShadow").AddComponent<Image>();
		widget.Live_icon = new GameObject("Live_icon", typeof(RectTransform), typeof(Animator));

		for (int i = 0; i < 3; i++) Soldier("Enemy" + i, new Vector3(i * 6 - 6, 0, 24), player).AddComponent<Enemy>();
		if (level < 2) return;
		var zombie = Soldier("Zombie", Vector3.zero, null);
		zombie.AddComponent<EnemyMovement>().DistanceForAttack = 10;
		zombie.AddComponent<Listener>();
		zombie.AddComponent<Animation>().clip = new AnimationClip { length = 0.5f };
		Host.Prefab(zombie);
		var spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
		spawner.EnemyPrefab = new[] { zombie };
		spawner.Points = new List<GameObject>();
		Child("PointInView", spawner.gameObject, new Vector3(0, 0, 15), typeof(Point));
		Child("PointBehind", spawner.gameObject, new Vector3(0, 0, -15), typeof(Point));
	}

	/// <summary>A soldier's hierarchy as Enemy.Init indexes it: child 0 holds the body (0) and, at child 10, five levels down, the head.</summary>
	static GameObject Soldier(string name, Vector3 position, GameObject player)
	{
		var soldier = new GameObject(name, typeof(Animator), typeof(AudioSource));
		soldier.transform.position = position;
		var model = Child("Model", soldier, Vector3.zero);
		Child("Body", model, Vector3.up, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		Child("Skin", model, Vector3.zero, typeof(Renderer));
		for (int i = 2; i < 10; i++) Child("Bone" + i, model, Vector3.zero);
		var bone = Child("Spine", model, Vector3.up);
		for (int i = 0; i < 5; i++) bone = Child(i < 4 ? "Neck" + i : "Head", bone, new Vector3(0, i < 4 ? 0 : 0.7f, 0));
		Child("Weapon_AssultRifle02", Child("SimpleMilitary_Weapons", soldier, Vector3.zero), Vector3.zero);
		if (player != null) soldier.transform.LookAt(player.transform);
		return soldier;
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition, params Type[] components)
	{
		var child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static Text Label(string name, string text, bool enabled = false)
	{
		var label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		label.enabled = enabled;
		return label;
	}

	static GameObject Panel(string name, bool active = false)
	{
		var panel = new GameObject(name);
		panel.SetActive(active);
		return panel;
	}
}
