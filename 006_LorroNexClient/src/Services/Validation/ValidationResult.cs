/*
 * Collects validation errors in a list. A result is valid exactly when that list is empty, and
 * AddErrors appends another result's errors.
 */
namespace LorroNex.Client.Services.Validation;

public class ValidationResult
{
    public bool IsValid => Errors.Count == 0;
    public List<ValidationError> Errors { get; } = new();

    public void AddError(string field, string message)
    {
        Errors.Add(new ValidationError(field, message));
    }

    public void AddErrors(ValidationResult result)
    {
        if (result != null)
        {
            Errors.AddRange(result.Errors);
        }
    }
}
