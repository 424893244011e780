/*
 * Code-behind for a header view whose constructor only loads its XAML layout.
 */
namespace EvteNo.Cells;

public partial class GroupHeaderView : ContentView
{
    public GroupHeaderView()
    {
        InitializeComponent();
    }
}
