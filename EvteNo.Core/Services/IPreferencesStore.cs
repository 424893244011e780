/*
 * Key-value store of strings and integers, read with a default value and removable by key.
 */
namespace EvteNo.Core.Services;

public interface IPreferencesStore
{
	string GetString(string key, string defaultValue);

	void SetString(string key, string value);

	int GetInt(string key, int defaultValue);

	void SetInt(string key, int value);

	void Remove(string key);
}
