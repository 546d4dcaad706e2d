/*
 * Declares asynchronous license status lookup, import from a file name with its content, and
 * removal.
 */
namespace LorroNex.Service.Core.Services;

using LorroNex.Service.Core.Models;

public interface ILicenseApiService
{
    Task<LicenseStatusModel> GetStatusAsync();
    Task<LicenseImportResultModel> ImportAsync(string fileName, string content);
    Task<bool> RemoveAsync();
}
