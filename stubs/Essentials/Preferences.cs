// Stand-in for MAUI Essentials' Preferences, which has no implementation on plain net10.0: the
// values are kept in memory for the life of the process.
using System.Collections.Concurrent;

namespace Microsoft.Maui.Storage;

public static class Preferences
{
	static readonly ConcurrentDictionary<string, object> Values = new();

	public static string Get(string key, string defaultValue) =>
		Values.TryGetValue(key, out var value) ? (string)value : defaultValue;

	public static int Get(string key, int defaultValue) =>
		Values.TryGetValue(key, out var value) ? (int)value : defaultValue;

	public static void Set(string key, string value) => Values[key] = value;

	public static void Set(string key, int value) => Values[key] = value;

	public static void Remove(string key) => Values.TryRemove(key, out _);
}
