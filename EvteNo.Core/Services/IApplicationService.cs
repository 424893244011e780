/*
 * Lets core code ask the platform to close the app.
 */
namespace EvteNo.Core.Services;

public interface IApplicationService
{
	void CloseApp();
}
