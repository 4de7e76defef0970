// Stand-in for the encrypted PlayerPrefs plug-in: booleans kept in PlayerPrefs, not encrypted.
using UnityEngine;

public static class CPlayerPrefs
{
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
    public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue; }
}
