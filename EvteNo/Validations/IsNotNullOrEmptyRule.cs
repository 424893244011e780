/*
 * Fails on null and, for strings, on empty or whitespace-only text; every other non-null value,
 * including zero or an empty collection, passes.
 */
using EvteNo.Validations.Interfaces;

namespace EvteNo.Validations;

public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
{
	public string ValidationMessage { get; set; } = "Field is required";

	public bool Check(T value)
	{
		if (value == null)
		{
			return false;
		}

		if (value is string stringValue)
		{
			return !string.IsNullOrWhiteSpace(stringValue);
		}
		return true;
	}
}
