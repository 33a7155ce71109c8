/*
 * Keeps every saved value as a string in one dictionary, loaded from a JSON file on first access
 * and written back whole by Flush. Typed getters parse the string and fall back to a default when
 * the key is absent or does not parse, and typed setters store ToString text. Changes stay in
 * memory until Flush runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// The player's saved state: values by key, kept in memory and written to
/// persistentDataPath/PlayerGameStatus.txt by Flush; the file is read on first use.
/// </summary>
public static class PlayerGameStatusSys
{
	private static Dictionary<string, string> values;

	private static Dictionary<string, string> Values
	{
		get
		{
			if (values == null)
			{
				string path = FilePath();
				// The file is read only while values is null, so later changes to the file are not
				// seen.
				values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
			return values;
		}
	}

	private static string FilePath()
	{
		return Application.persistentDataPath + "/PlayerGameStatus.txt";
	}

	public static string GetString(string key, string defaultValue = "")
	{
		string value;
		return Values.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		Values[key] = value;
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		int value;
		return int.TryParse(GetString(key), out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
		bool value;
		return bool.TryParse(GetString(key), out value) ? value : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		SetString(key, value.ToString());
	}

	public static void Flush()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		// Creates the folder first, then overwrites the whole file with every key.
		File.WriteAllText(FilePath(), JsonSerializer.Serialize(Values));
	}
}
