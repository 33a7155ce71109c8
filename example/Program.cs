// The start: plays the host's part of a run as the engine would. It registers the game's scenes
// and levels, creates the first scene's "Init" object, which loads the main menu; takes the
// player's first touch on the splash screen; and claims the daily bonus, printing what the
// screens show.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.echo = false;
		if (args.Length > 0) Application.persistentDataPath = args[0];
		Host.RegisterScene("GameMainScene", Scenes.MainMenu);
		Host.RegisterScene("GamePlay", Scenes.GamePlay);
		for (int level = 1; level <= 8; level++) Scenes.RegisterLevel(level);
		Host.Build(delegate { Scenes.Init(); });
		Host.Step();
		Host.Step();
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", language: " + Localization.language);
		Console.WriteLine("Gold: " + Label("UI Root/Currency/Amount"));

		Console.WriteLine("Touch the screen.");
		// What the splash's button does in the scene.
		GameObject.Find("Splash").SendMessage("GameStart");
		GameObject.Find("Hompage").SendMessage("MainUIActive");
		for (int i = 0; i < 60; i++) Host.Step();
		Console.WriteLine("Chapters: " + string.Join(", ", GameObject.Find("Scenes").transform.Cast<Transform>().Select(t => t.GetComponent<SceneStatusManager>()).Select(s =>
			Localization.Get(s.name + "Name") + (s._isUnlocked ? " " + s.starCountLabel.text + " stars" : " (locked)"))));
		if (GameObject.Find("NoviceSpree").transform.localScale != Vector3.zero)
			Console.WriteLine("Novice gift: " + Label("Hompage/NoviceSpree/Center/GoldCount") + " gold, " + Label("Hompage/NoviceSpree/Center/SaveFileCount") + " saves");

		GameObject calendar = GameObject.Find("DailyBonusUI");
		if (calendar.transform.localScale == Vector3.one)
		{
			DailyBonus bonus = calendar.GetComponentInChildren<DailyBonus>();
			bonus.RetrieveBonus();
			Host.Step();
			Console.WriteLine("Daily bonus: " + string.Join(", ", bonus.dayItems.Select(d =>
				d.transform.FindChild("Label").GetComponent<UILabel>().text + " " + d.GetComponent<DailyBonusItem>().amountLabel.text
				+ (d.transform.FindChild("Mark").gameObject.activeSelf ? " (claimed)" : ""))));
			Console.WriteLine("Tip: " + Label("UI Root/TipMessage/Tip/Message"));
		}
		else
		{
			Console.WriteLine("Daily bonus: already claimed today.");
		}
		Console.WriteLine("Gold: " + Label("UI Root/Currency/Amount") + ", saves: " + GameDataManger.GetFixedSaveCnt());
		foreach (Exception e in Host.errors) Console.WriteLine("Error: " + e.Message);
	}

	static string Label(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		return GameObject.Find(parts[0]).transform.FindChild(parts[1]).GetComponent<UILabel>().text;
	}
}
