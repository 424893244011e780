namespace EvteNo.Effects;

/// <summary>
/// Caps the lines a label shows; the Android effect reads NumberOfLines.
/// </summary>
public class NumberOfLinesEffect : RoutingEffect
{
	public static readonly BindableProperty NumberOfLinesProperty =
		BindableProperty.CreateAttached("NumberOfLines", typeof(int), typeof(NumberOfLinesEffect), 1);

	public static int GetNumberOfLines(BindableObject view) => (int)view.GetValue(NumberOfLinesProperty);
}
