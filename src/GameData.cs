/*
 * Keeps the save as an in-memory string dictionary, loaded lazily on first access from
 * GameData.txt, or from the NewPlayerSave resource when that file is absent. Getters give 0 or an
 * empty string for a key that is missing or won't parse. Setters change only memory until Flush
 * rewrites the whole file, one key=value line each, in invariant culture.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// 玩家存档：键值保存在内存中，Flush 时写入 persistentDataPath 下的一个文件。
/// 还没有存档时，读 Resources/NewPlayerSave（新玩家的存档）。每行 "键=值"。
/// </summary>
public static class GameData
{
	const string FileName = "GameData.txt";
	static Dictionary<string, string> values;
	static string loadedFrom;

	static string SavePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

	static Dictionary<string, string> Values
	{
		get
		{
			// The dictionary is reloaded whenever persistentDataPath has changed since the last
			// load, and unflushed changes are then dropped.
			if (values == null || loadedFrom != SavePath)
				Load();
			return values;
		}
	}

	static void Load()
	{
		loadedFrom = SavePath;
		values = new Dictionary<string, string>();
		string text;
		if (File.Exists(loadedFrom))
			text = File.ReadAllText(loadedFrom, Encoding.UTF8);
		else
		{
			TextAsset newPlayer = Resources.Load("NewPlayerSave", typeof(TextAsset)) as TextAsset;
			text = newPlayer != null ? newPlayer.text : "";
		}
		foreach (string line in text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			// An eq of 0 or less skips lines with no '=' or an empty key; the value is everything
			// after the first '=', so "a=b=c" stores "b=c" under "a".
			if (eq > 0)
				values[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
		}
	}

	public static bool HasKey(string key)
	{
		return Values.ContainsKey(key);
	}

	public static int GetInt(string key)
	{
		string v;
		if (!Values.TryGetValue(key, out v))
			return 0;
		int i;
		if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		// Falls back to the float reading truncated toward zero, so "2.7" gives 2 and text that
		// won't parse gives 0.
		return (int)GetFloat(key);
	}

	public static float GetFloat(string key)
	{
		string v;
		float f;
		if (Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return 0f;
	}

	public static string GetString(string key)
	{
		string v;
		return Values.TryGetValue(key, out v) ? v : "";
	}

	public static void SetInt(string key, int value)
	{
		Values[key] = value.ToString(CultureInfo.InvariantCulture);
	}

	public static void SetFloat(string key, float value)
	{
		Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
	}

	public static void SetString(string key, string value)
	{
		// Newlines become spaces because each entry must stay on one line to load back.
		Values[key] = (value ?? "").Replace("\n", " ");
	}

	public static void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}

	public static void Flush()
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> kv in Values)
			sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
		// Writes to the path the data was loaded from, which the Values access above has just set.
		Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
		File.WriteAllText(loadedFrom, sb.ToString(), Encoding.UTF8);
	}
}
