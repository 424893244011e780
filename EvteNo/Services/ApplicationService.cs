/*
 * Closes the app by asking the current MAUI application to quit, when there is one.
 */
using EvteNo.Core.Services;

namespace EvteNo.Services;

public class ApplicationService : IApplicationService
{
	public void CloseApp()
	{
		Application.Current?.Quit();
	}
}
