namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Turns a service error code into the localized text <c>ApiError_&lt;code&gt;</c> and the hint
/// <c>ApiError_&lt;code&gt;_Hint</c> when the string table has them; otherwise the service's
/// own message stands.
/// </summary>
public static class ApiErrorLocalizer
{
    public static (string Translated, string? Hint) Translate(string? errorCode, string? message)
    {
        if (string.IsNullOrWhiteSpace(errorCode))
            return (message ?? string.Empty, null);

        var key = "ApiError_" + errorCode.Trim();
        var translated = Lookup(key) ?? message ?? string.Empty;
        return (translated, Lookup(key + "_Hint"));
    }

    private static string? Lookup(string key)
    {
        var text = LocalizationService.Instance.T(key);
        return string.IsNullOrEmpty(text) || text == key ? null : text;
    }
}
