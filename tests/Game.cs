// The tests' one helper: a fresh engine and game state for each test, frames stepped with no
// script error, and objects built through the example's Scenes helpers.
using System.Reflection;
using UnityEngine;
using Xunit;

public abstract class GameTest
{
	/// <summary>The game's servers for every test: the settings point at it.</summary>
	protected static readonly GameServer server = new GameServer();

	static GameTest()
	{
		System.Environment.SetEnvironmentVariable("UPDATE_URL", server.url + "update.xml");
		System.Environment.SetEnvironmentVariable("ORDER_URL", server.url + "order");
		System.Environment.SetEnvironmentVariable("RECOMMEND_URL", server.url + "recommend/");
		System.Environment.SetEnvironmentVariable("RECOMMEND_LINK", "market://details?id=promoted");
	}

	protected GameTest()
	{
		Host.Reset();
		Host.echo = false;
		NewProcess();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "aot-tests", System.Guid.NewGuid().ToString());
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.English;
		Application.openedURLs.Clear();
		Application.quitRequested = false;
		AndroidJavaObject.calls.Clear();
		AudioListener.volume = 1f;
		lock (server.received) server.received.Clear();
		server.files.Clear();
		Localization.language = "English";
		UnityEngine.Random.seed = 1;
	}

	static Dictionary<FieldInfo, object> initial;

	/// <summary>
	/// The game's statics start over, as in a new process: each takes a copy of the value it had
	/// when the game's types were first initialised.
	/// </summary>
	protected static void NewProcess()
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (System.Type t in typeof(GameDataManger).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, Copy(field.Value));
	}

	static object Copy(object value)
	{
		if (value is System.Array) return ((System.Array)value).Clone();
		if (value is System.Collections.ICollection) return System.Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	protected static void Step(int frames = 1, float dt = 0.02f)
	{
		for (int i = 0; i < frames; i++) Host.Step(dt);
		Assert.Empty(Host.errors);
	}

	/// <summary>A paid purchase's record reaches the order server before the test goes on.</summary>
	protected static void OrderRecorded()
	{
		Assert.True(Host.StepUntil(() => { lock (server.received) return server.received.Any(r => r.path == "/order"); }));
	}

	protected static GameObject Obj(string name, GameObject parent = null, params System.Type[] components)
	{
		return Scenes.Obj(name, parent, components);
	}

	protected static UILabel Label(string name, GameObject parent) { return Scenes.Label(name, parent); }
}
