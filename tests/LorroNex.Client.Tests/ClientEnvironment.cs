namespace LorroNex.Client.Tests;

/// <summary>
/// Tests that point the client's data directory (LORRONEX_DATA_DIR, XDG_DATA_HOME) at a temporary
/// folder. They share process-wide environment variables, so they run one at a time.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class ClientEnvironmentCollection : ICollectionFixture<ClientEnvironment>
{
    public const string Name = "client data directory";
}

public sealed class ClientEnvironment : IDisposable
{

    private readonly List<string> _dirs = new();

    /// <summary>Points the client at a new empty data directory and returns it.</summary>
    public string NewDataDirectory()
    {
        var dir = Path.Combine(Path.GetTempPath(), "lorronex-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        _dirs.Add(dir);
        Environment.SetEnvironmentVariable("LORRONEX_DATA_DIR", dir);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "xdg"));
        return dir;
    }

    public void Dispose()
    {
        foreach (var dir in _dirs)
        {
            try { Directory.Delete(dir, recursive: true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
