// The host's part of Unity: builds each scene's objects in code, as the scene file would hold them,
// runs the frames and passes typed clicks on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
	// args: players (2 to 4), dominoes dealt to each, who plays first (winner or double), direction (cw or ccw), game type (draw or block)
	public static Image Start(string[] args)
	{
		// Each Host.Frame stands for half a second. The logo, which gains 0.2 alpha per second in
		// the tests, is therefore full after ten frames.
		Time.deltaTime = 0.5f;
		Host.scenes["MainMenu"] = () => MainMenu(args);
		Host.scenes["Game"] = GameScene;
		// Kept objects are dropped too, so each call (every test makes one) starts from an empty
		// scene.
		Host.objects.Clear();
		// AddComponent runs any Awake of the manager at once, before the ids below are set. The
		// ads load only on the first Host.Frame, as the tests' output shows.
		GoogleMobileAdsManager ads = new GameObject("GoogleMobileAdsManager").AddComponent<GoogleMobileAdsManager>();
		ads.bannerId = "banner-id";
		ads.interId = "interstitial-id";
		LoadingScreen screen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		screen.logo = new GameObject("Logo").AddComponent<Image>();
		return screen.logo;
	}

	static void MainMenu(string[] args)
	{
		Console.WriteLine("Scene MainMenu");
		// Setup's Awake calls DontDestroyOnLoad, so it outlives the LoadScene below and every
		// later reload of Game.
		Setup setup = new GameObject("Setup").AddComponent<Setup>();
		setup.playerNo = int.Parse(args[0]);
		setup.dominoStartNo = int.Parse(args[1]);
		setup.f2p = args[2];
		setup.direction = args[3];
		setup.gameType = args[4];
		// The menu's play button
		SceneManager.LoadScene("Game");
	}

	static void GameScene()
	{
		Console.WriteLine("Scene Game");
		// Game comes first because CPU and UIControl find it by name in their Awake, which runs
		// inside AddComponent.
		Game game = new GameObject("Game").AddComponent<Game>();
		// Prefabs stay out of Host.objects, so Find, tags and frames never reach them. Their
		// components' Awake runs only on Instantiate's clones.
		game.playerDomino = Prefab<PlayerDomino>("playerDomino", "Untagged");
		game.cpuDomino = Prefab<PlayerDomino>("cpuDomino", "Untagged");
		game.emptyDomino = Prefab<Domino>("emptyDomino", "empty");
		game.dominoPrefab = Prefab<Domino>("dominoPrefab", "domino");
		game.dominoPrefab.AddComponent<NumberPart>();
		game.dominoPrefab.AddComponent<NumberPart>();
		game.P1DH = Holder("P1DH", 0, -8);
		game.P2DH = Holder("P2DH", -8, 0);
		game.P3DH = Holder("P3DH", 8, 0);
		game.P4DH = Holder("P4DH", 0, 8);
		// These are all 28 names "ij" with i ≤ j. For example, i=0 gives 00 to 06 (7 names), i=1
		// gives 11 to 16 (6), down to 66 (1), and 7+6+…+1 = 28. Domino.OnMouseDown finds a texture
		// by a name's index here.
		game.allDominoes = Enumerable.Range(0, 7).SelectMany(i => Enumerable.Range(i, 7 - i).Select(j => "" + i + j)).ToArray();
		game.usedDominoes = new bool[28];
		game.dominoTexture = game.allDominoes.Select(dn => new Texture { name = dn }).ToArray();
		game.playTexture = game.dominoTexture;
		new GameObject("CPU").AddComponent<CPU>();

		UIControl ui = new GameObject("CanvasGame").AddComponent<UIControl>();
		ui.drawButton = UIButton("DrawButton", ui.DrawDomino, null);
		ui.passButton = UIButton("PassButton", ui.PassTurn, null);
		UIButton("PauseButton", ui.PauseGame, null);
		ui.scoresPanel = new GameObject("ScoresPanel");
		ui.winnerText = new GameObject("WinnerText").AddComponent<Text>();
		ui.scoresText = new GameObject("ScoresText").AddComponent<Text>();
		ui.winnerText.transform.SetParent(ui.scoresPanel.transform);
		ui.scoresText.transform.SetParent(ui.scoresPanel.transform);
		UIButton("NextRoundButton", ui.NextRound, ui.scoresPanel.transform);
		ui.scoresPanel.SetActive(false);
	}

	static GameObject Prefab<T>(string name, string tag) where T : Component, new()
	{
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		go.AddComponent<Renderer>();
		go.AddComponent<T>();
		return go;
	}

	static Transform Holder(string name, float x, float z)
	{
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, 0, z);
		return t;
	}

	static GameObject UIButton(string name, Action click, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Button>().onClick.AddListener(click);
		go.transform.SetParent(parent);
		return go;
	}

	// The active objects, as Play lists them
	public static GameObject[] Shown()
	{
		// Objects come in Host.objects order, which is creation order, leaving out any under an
		// inactive parent. Main's printed index points into this array.
		return Host.objects.Where(go => go.activeInHierarchy).ToArray();
	}

	// A click as Unity's input passes it on: a UI button's click, else OnMouseDown
	public static void Click(GameObject go)
	{
		// A UI button takes the click before OnMouseDown. An object with neither changes nothing,
		// but a frame still runs.
		Button button = go.GetComponent<Button>();
		if (button != null)
		{
			button.onClick.Invoke();
		}
		else
		{
			go.SendMessage("OnMouseDown");
		}
		Host.Frame();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Image logo = Scenes.Start(args.Length == 5 ? args : new string[] {"4", "7", "double", "cw", "draw"});
		Host.Frame();
		while (Host.objects.Contains(logo.gameObject))
		{
			Console.WriteLine("Logo alpha " + logo.color.a.ToString("F1"));
			Host.Frame();
		}
		// The scene loads inside an Update, after that frame's Start pass, so this frame runs the
		// game scene's Start and first Update.
		Host.Frame();
		while (true)
		{
			GameObject[] shown = Scenes.Shown();
			for (int i=0; i<shown.Length; i++)
			{
				GameObject go = shown[i];
				Vector3 e = go.transform.rotation.eulerAngles;
				string line = i + " " + go.name + " [" + go.tag + "] at " + go.transform.position + " turned " + e;
				// Only dominoes carry a Renderer, and only x and z decide which face shows. For
				// example, (0, 180, 0) sums to 0 and prints the texture, while (0, 0, 180) prints
				// back.
				Renderer r = go.GetComponent<Renderer>();
				if (r != null)
				{
					// A face-down domino shows its back
					line += " texture " + ((e.x + e.z) % 360 == 0 ? r.material.mainTexture?.name : "back");
				}
				Text t = go.GetComponent<Text>();
				if (t != null)
				{
					line += " text \"" + t.text + "\"";
				}
				Console.WriteLine(line);
			}
			Console.Write("Index to click, empty line for a frame, quit to end: ");
			string input = Console.ReadLine();
			if (input == null || input == "quit")
			{
				return;
			}
			if (int.TryParse(input, out int index) && index >= 0 && index < shown.Length)
			{
				Scenes.Click(shown[index]);
			}
			else
			{
				Host.Frame();
			}
		}
	}
}
