using EvteNo.Resx;

namespace EvteNo.Helpers;

/// <summary>
/// Gives the AppResources text of the key in Text, in the current AppResources.Culture.
/// </summary>
[ContentProperty(nameof(Text))]
public class TranslateExtension : IMarkupExtension
{
	public string Text { get; set; }

	public object ProvideValue(IServiceProvider serviceProvider)
	{
		if (Text is null)
			return string.Empty;

		return AppResources.ResourceManager.GetString(Text, AppResources.Culture) ?? Text;
	}
}
