// Stand-in for the Unity engine's runtime services: Application (levels are the host's
// registered scene builders; platform and system language are set by the host; OpenURL and Quit
// are recorded), Time, Input (values the host sets), Debug, Resources (prefabs the host
// registered, and text assets from the game's Resources folder), Screen, SystemInfo, the
// rendering, sound and animation components the scripts touch (they keep their state; nothing is
// drawn or played), GUI buttons that the host taps, and WWW/WWWForm over real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum SystemLanguage { Chinese, English }
	public enum KeyCode { None, Escape }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "AnimationOrTween");
		public static string loadedLevelName = string.Empty;
		/// <summary>What the game opened with OpenURL, and whether it asked to quit.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; Debug.Log("Quit"); }
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup;
		internal static float unscaledDeltaTime;
		public static float timeScale = 1f;
	}

	public static class Input
	{
		public static Vector3 acceleration;
		public static bool multiTouchEnabled;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();

		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return Math.Sign(GetAxis(name)); }
		public static bool GetButton(string name) { return buttons.Contains(name); }

		internal static void Clear()
		{
			acceleration = Vector3.zero;
			axes.Clear();
			buttons.Clear();
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Host.Log(message); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static int width = 1280, height = 720;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered under the path, or a text asset of that name from
		/// the game's Resources folder beside the program; null when neither is there.</summary>
		public static Object Load(string path)
		{
			Object found;
			if (Host.prefabs.TryGetValue(path, out found)) return found;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(file);
			return asset;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; offsets.TryGetValue(property, out v); return v; }
		public Vector2 GetTextureScale(string property) { Vector2 v; scales.TryGetValue(property, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Animation : Behaviour
	{
		string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("PlayOneShot " + (clip == null ? "null" : clip.name)); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>A picture's size; the pixels are not kept (blank placeholder art).</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Reads a PNG's size from its header.</summary>
		internal static Texture2D FromPng(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
			Func<int, int> be = i => data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3];
			return new Texture2D(be(16), be(20));
		}
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>A tap the host makes this frame, in screen points.</summary>
		public static Vector2? tap;
		public static bool Button(Rect position, Texture image, GUIStyle style) { return tap.HasValue && position.Contains(tap.Value); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>A real HTTP request: GET, or POST of a form; done when isDone turns true.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		public string error;
		public byte[] bytes;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			Task<HttpResponseMessage> request = form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields));
			request.ContinueWith(async t =>
			{
				try
				{
					HttpResponseMessage response = await t;
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.GetBaseException().Message; }
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromPng(bytes); } }
	}
}
