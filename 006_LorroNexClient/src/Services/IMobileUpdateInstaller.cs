namespace LorroNex.Client.Services;

/// <summary>
/// Mobile update installer contract.
///
/// Each platform (Android, iOS, HarmonyOS/OHOS) implements this contract natively,
/// using the upgrade path the platform allows.
/// </summary>
public interface IMobileUpdateInstaller
{
    /// <summary>
    /// Install the downloaded and verified mobile package <paramref name="packagePath"/>.
    /// </summary>
    /// <param name="packagePath">Absolute path of the verified package (APK on Android, IPA on iOS, HAP on HarmonyOS/OHOS).</param>
    /// <param name="targetVersion">The target version, passed along to the platform installer.</param>
    /// <param name="cancellationToken">Honours caller cancellation.</param>
    /// <returns>
    /// <c>true</c> - the install was handed off; <br />
    /// <c>false</c> - the install attempt could not be initiated.
    /// </returns>
    Task<bool> InstallAsync(string packagePath, string targetVersion,
        CancellationToken cancellationToken = default);
}
