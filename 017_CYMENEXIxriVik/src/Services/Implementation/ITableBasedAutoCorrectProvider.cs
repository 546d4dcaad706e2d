/*
 * Declares a provider whose table of autocorrect replacement entries can be read and replaced.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    public interface ITableBasedAutoCorrectProvider
    {
        AutoCorrectReplaceInfoCollection ReplaceTable { get; set; }
    }
}
