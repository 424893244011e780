using System.Globalization;
using EvteNo.Core.Helpers;
using EvteNo.Resx;

namespace EvteNo.Helpers;

public static class LanguageHelper
{
	public static List<CustomLanguage> GetLanguages() => new()
	{
		new CustomLanguage { Id = "es", Name = "Español" },
		new CustomLanguage { Id = "en", Name = "English" }
	};

	/// <summary>
	/// Texts read from AppResources after this call come in the language, and it is remembered
	/// for the next start.
	/// </summary>
	public static void SetLanguage(string id)
	{
		AppResources.Culture = new CultureInfo(id);
		Settings.LanguageId = id;
	}
}
