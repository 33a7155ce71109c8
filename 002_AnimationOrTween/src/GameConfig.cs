using UnityEngine;

/// <summary>
/// The game's shared state between scenes, and its data tables.
/// </summary>
public class GameConfig
{
	public static SceneMode currentMode = SceneMode.Splash;
	public static int currentScene = 1;
	/// <summary>
	/// Global level number: (chapter - 1) * 8 + level; challenge levels are 1000 plus the challenge.
	/// </summary>
	public static int currentLevel = 1;
	public static int motorbikeIndex = 0;
	public static int riderOutfitIndex = 0;
	public static bool gameFirstLoad = true;
	public static bool firstTouch = false;
	public static bool isNetWork = false;

	public static int saveCost = 100;
	public static int initGold = 1000;
	public static int initFixedSave = 3;
	/// <summary>
	/// A newly opened chapter: its first level open, the other seven locked.
	/// </summary>
	public static string initSceneStatus = "1#0#0#0#0#0#0#0";
	public static int sceneCount = 6;
	public static int motoCount = 5;
	public static int outfitCount = 3;
	public static int levelPrice = 200;
	public static int initRateUICounter = 5;
	/// <summary>
	/// Seconds within which a level run earns three, two and one stars.
	/// </summary>
	public static float[] starTimes = { 30f, 45f, 60f };
	public static string rateURL = "market://details?id=com.xmoto";
	public static float maxImpactTolerance = 10f;

	public static int currentPlayerScore = 0;
	public static int currentPlayerRanking = 25000;
	public static int playerUpRanking = 0;
	public static RankingType currentRankingType = RankingType.Null;
	/// <summary>
	/// Score for three, two and one stars.
	/// </summary>
	public static int[] defaultStarForScore = { 30, 20, 10 };
	/// <summary>
	/// Rank bands: lowest rank, rank below the band, smallest and largest step. Row 0's first two
	/// columns also give a new player's starting rank.
	/// </summary>
	public static int[,] rankingData = new int[11, 4]
	{
		{ 20000, 25000, 200, 400 },
		{ 15000, 20000, 150, 300 },
		{ 10000, 15000, 100, 200 },
		{ 7000, 10000, 60, 120 },
		{ 5000, 7000, 40, 80 },
		{ 3000, 5000, 20, 40 },
		{ 2000, 3000, 10, 20 },
		{ 1500, 2000, 5, 10 },
		{ 1200, 1500, 3, 6 },
		{ 1000, 1200, 2, 4 },
		{ 1, 1000, 0, 0 },
	};
	/// <summary>
	/// Per challenge: target, low difficulty's finish bonus and entry cost, high difficulty's finish
	/// bonus and entry cost.
	/// </summary>
	public static float[,] challengeData = new float[4, 5]
	{
		{ 10, 300, 100, 800, 300 },
		{ 50, 300, 100, 800, 300 },
		{ 10, 300, 100, 800, 300 },
		{ 12, 300, 100, 800, 300 },
	};

	/// <summary>
	/// The name of the chosen bike's body under its root object.
	/// </summary>
	public static string GetMotoBodyName()
	{
		return "moto" + motorbikeIndex + "Body";
	}
}
