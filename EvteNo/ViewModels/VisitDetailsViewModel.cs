/*
 * Holds the visit passed in as navigation data and exposes it to a details view through change
 * notifications.
 */
using EvteNo.Core.Models;
using EvteNo.Core.Services;
using EvteNo.Core.ViewModels;
using System.Threading.Tasks;

namespace EvteNo.ViewModels;

public class VisitDetailsViewModel : ViewModelBase
{
    private Visit _visit;
    public Visit Visit
    {
        get => _visit;
        set
        {
            _visit = value;
            RaisePropertyChanged(() => Visit);
        }
    }

    public VisitDetailsViewModel(IDialogService dialogService, INavigationService navigationService, EvteNo.Core.Abstractions.IUiDispatcher uiDispatcher)
        : base(dialogService, navigationService, uiDispatcher)
    {
    }

    public override Task InitializeAsync(object navigationData)
    {
        // The assignment is handed to the UI dispatcher, and the completed task is returned
        // without waiting on it.
        Ui.RunOnUi(() =>
        {
            // Navigation data that is not a Visit sets Visit to null.
            Visit = navigationData as Visit;
        });
        return Task.CompletedTask;
    }
}
