/*
 * Android effects that tint the underline and text-selection highlight of entry, date picker and
 * picker controls with the LineColorEffect colour. The generic base casts the native control when
 * attached, applies the colour at once, and applies it again whenever the element's line colour
 * property changes. The three sealed subclasses differ only in type argument, which here is
 * AppCompatEditText for each.
 */
using System.ComponentModel;
using EntryControl = AndroidX.AppCompat.Widget.AppCompatEditText;
using DatePickerControl = AndroidX.AppCompat.Widget.AppCompatEditText;
using PickerControl = AndroidX.AppCompat.Widget.AppCompatEditText;
using EvteNo.Effects;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Platform;

namespace EvteNo.Platforms.Android.Effects;

public abstract class BaseLineColorEffectDroid<TControl> : PlatformEffect
	where TControl : class
{
	protected TControl Ctrl;

	protected override void OnAttached()
	{
		Ctrl = Control as TControl;
		ApplyColor();
	}

	protected override void OnDetached()
	{
	}

	protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
	{
		base.OnElementPropertyChanged(args);

		if (args.PropertyName == LineColorEffect.LineColorProperty.PropertyName)
			ApplyColor();
	}

	protected void ApplyColor()
	{
		// Returns without changing anything when the control is not an AppCompatEditText,
		// including when Ctrl is null because the cast on attach failed.
		if (Ctrl is not EntryControl entryControl)
			return;

		var lineColor = LineColorEffect.GetLineColor(Element);
		var color = lineColor.ToPlatform();
		entryControl.BackgroundTintList = global::Android.Content.Res.ColorStateList.ValueOf(color);
		entryControl.SetHighlightColor(color);
	}
}

public sealed class EntryLineColorEffectDroid : BaseLineColorEffectDroid<EntryControl>
{
}

public sealed class DatePickerLineColorEffectDroid : BaseLineColorEffectDroid<DatePickerControl>
{
}

public sealed class PickerLineColorEffectDroid : BaseLineColorEffectDroid<PickerControl>
{
}
