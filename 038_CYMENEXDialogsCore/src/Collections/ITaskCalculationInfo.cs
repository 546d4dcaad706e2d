using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Provides access to state of enumeration
    /// </summary>
    public interface ITaskCalculationInfo
    {
        /// <summary>
        /// Stop enumeration
        /// </summary>
        void Cancel();
        /// <summary>
        /// Wait for enumeration is completed
        /// </summary>
        void Wait();
        /// <summary>
        /// Returns task of the enumeration.
        /// </summary>
        Task Task { get; }

    }
}
