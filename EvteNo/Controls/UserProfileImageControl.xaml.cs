/*
 * A Grid-based control exposing a profile image and a photo-update command as bindable properties,
 * so both can be bound from a page or view model; the constructor loads the control's XAML layout.
 */
using System.Windows.Input;

namespace EvteNo.Controls;

public partial class UserProfileImageControl : Grid
{
    /// <summary>
    /// Two-way binding lets an image set on the control flow back to the bound source.
    /// </summary>
    public static readonly BindableProperty ProfileImageProperty = BindableProperty.Create(
        nameof(ProfileImage),
        typeof(ImageSource),
        typeof(UserProfileImageControl),
        default(ImageSource),
        BindingMode.TwoWay);

    public static readonly BindableProperty UpdatePhotoCommandProperty = BindableProperty.Create(
        nameof(UpdatePhotoCommand),
        typeof(ICommand),
        typeof(UserProfileImageControl),
        default(ICommand),
        BindingMode.TwoWay);

    public UserProfileImageControl()
    {
        InitializeComponent();
    }

    public ImageSource ProfileImage
    {
        get => (ImageSource)GetValue(ProfileImageProperty);
        set => SetValue(ProfileImageProperty, value);
    }

    public ICommand UpdatePhotoCommand
    {
        get => (ICommand)GetValue(UpdatePhotoCommandProperty);
        set => SetValue(UpdatePhotoCommandProperty, value);
    }
}
