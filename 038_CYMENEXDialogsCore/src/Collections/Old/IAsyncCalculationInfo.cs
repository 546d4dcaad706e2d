using System;
using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Collections.Old
{
    /// <summary>
    /// Provides access to state of calculation
    /// </summary>
    internal interface IAsyncCalculationInfo<out T>
    {
        /// <summary>
        /// The enumeration polls this and stops once it returns true.
        /// </summary>
        Func<bool> CancelCalculationPredicate { get; }
        Task CalculationTask { get; }
        bool IsCanceled { get; }
        /// <summary>
        /// Returns whether the cancellation took effect.
        /// </summary>
        bool CancelCalculation();
        /// <summary>
        /// The result, when it was produced synchronously.
        /// </summary>
        T SyncTaskResult { get; }
    }
}
