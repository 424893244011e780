/*
 * Contract for objects exposing a settable flag that records whether they are valid.
 */
namespace EvteNo.Validations.Interfaces;

public interface IValidity
{
    bool IsValid { get; set; }
}
