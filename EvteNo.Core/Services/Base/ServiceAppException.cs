namespace EvteNo.Core.Services.Base;

/// <summary>
/// A failed answer of the EvteNo API; Message is shown to the user.
/// </summary>
public class ServiceAppException : Exception
{
	public ServiceAppException(string message)
		: base(message)
	{
	}
}
