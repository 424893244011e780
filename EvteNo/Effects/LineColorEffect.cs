namespace EvteNo.Effects;

/// <summary>
/// Colours the underline of an entry or picker; the Android effect reads LineColor.
/// </summary>
public class LineColorEffect : RoutingEffect
{
	public static readonly BindableProperty LineColorProperty =
		BindableProperty.CreateAttached("LineColor", typeof(Color), typeof(LineColorEffect), null);

	public static Color GetLineColor(BindableObject view) => (Color)view.GetValue(LineColorProperty);
}
