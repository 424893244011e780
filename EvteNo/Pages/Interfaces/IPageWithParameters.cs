/*
 * Contract for pages that take a single untyped object argument through InitializeWith.
 */
namespace EvteNo.Pages.Interfaces
{
    public interface IPageWithParameters
    {
        void InitializeWith(object parameter);
    }
}
