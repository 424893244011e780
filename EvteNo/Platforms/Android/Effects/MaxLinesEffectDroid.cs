/*
 * Android effect that limits a text view to the line count from NumberOfLinesEffect and ends
 * cut-off text with an ellipsis. It updates the limit whenever that property changes.
 */
using System.ComponentModel;
using Android.Text;
using EvteNo.Effects;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using AppCompatTextView = AndroidX.AppCompat.Widget.AppCompatTextView;

namespace EvteNo.Platforms.Android.Effects;

public sealed class MaxLinesEffectDroid : PlatformEffect
{
	protected override void OnAttached()
	{
		if (Control is AppCompatTextView tv)
		{
			var maxLines = NumberOfLinesEffect.GetNumberOfLines(Element);
			tv.SetMaxLines(maxLines);
			tv.Ellipsize = TextUtils.TruncateAt.End;
		}
	}

	protected override void OnDetached() { }

	protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
	{
		base.OnElementPropertyChanged(args);

		if (args.PropertyName == NumberOfLinesEffect.NumberOfLinesProperty.PropertyName)
		{
			if (Control is AppCompatTextView tv)
			{
				// Only the line limit is set again here; the end ellipsis set on attach stays in
				// place.
				var maxLines = NumberOfLinesEffect.GetNumberOfLines(Element);
				tv.SetMaxLines(maxLines);
			}
		}
	}
}
