/*
 * Pairs a dotted field path with a message; a null argument is stored as an empty string.
 */
namespace LorroNex.Client.Services.Validation;

public class ValidationError
{
    public string Field { get; }
    public string Message { get; }

    public ValidationError(string field, string message)
    {
        Field = field ?? string.Empty;
        Message = message ?? string.Empty;
    }
}
