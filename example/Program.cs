// The start: plays the host's part of a run as the engine would. It creates the first scene's
// "Init" object, which loads the main menu; takes the player's first touch on the splash screen;
// and claims the daily bonus, printing what the screens show.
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
		Host.Build(delegate { Scenes.Init(); });
		Host.Step();
		Host.Step();
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", language: " + Localization.language);
		Console.WriteLine("Gold: " + Label("UI Root/Currency/Amount"));

		Console.WriteLine("Touch the screen.");
		GameObject.Find("Splash").SendMessage("GameStart");
		for (int i = 0; i < 60; i++) Host.Step();

		GameObject calendar = GameObject.Find("DailyBonusUI");
		if (calendar.transform.localScale == Vector3.one)
		{
			DailyBonus bonus = calendar.GetComponentInChildren<DailyBonus>();
			Console.WriteLine("Daily bonus: " + string.Join(", ", bonus.dayItems.Select(d =>
				d.transform.FindChild("Label").GetComponent<UILabel>().text + " " + d.GetComponent<DailyBonusItem>().amountLabel.text
				+ (d.transform.FindChild("Mark").gameObject.activeSelf ? " (claimed)" : ""))));
			bonus.RetrieveBonus();
			Host.Step();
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
