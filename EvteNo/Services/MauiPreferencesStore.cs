/*
 * Passes string and integer settings straight through to MAUI Preferences under the given keys;
 * reads return the supplied default when the key has not been stored.
 */
using EvteNo.Core.Services;
using Microsoft.Maui.Storage;

namespace EvteNo.Services;

public class MauiPreferencesStore : IPreferencesStore
{
	public string GetString(string key, string defaultValue)
	{
		return Preferences.Get(key, defaultValue);
	}

	public void SetString(string key, string value)
	{
		Preferences.Set(key, value);
	}

	public int GetInt(string key, int defaultValue)
	{
		return Preferences.Get(key, defaultValue);
	}

	public void SetInt(string key, int value)
	{
		Preferences.Set(key, value);
	}

	public void Remove(string key)
	{
		Preferences.Remove(key);
	}
}
