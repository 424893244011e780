/*
 * A rule that checks a typed value and carries a settable validation message.
 */
namespace EvteNo.Validations.Interfaces;

public interface IValidationRule<T>
{
    string ValidationMessage { get; set; }

    bool Check(T value);
}
