using System;
using CYMENEX.Dialogs.Core.Base.Helpers;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    /// <summary>
    /// Provides value of defined type representing result of passed function avluation
    /// </summary>
    /// <typeparam name="TValue">The type of returning value</typeparam>
    internal sealed class AlwaysCalculatedValueProvider<TValue> : IValueProvider
    {
        private readonly Func<TValue> calcFunc;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlwaysCalculatedValueProvider{TValue}"/> class. 
        /// </summary>
        /// <param name="calcFunc">Function delegate to calculate the value</param>
        public AlwaysCalculatedValueProvider(Func<TValue> calcFunc)
        {
            // The delegate is stored as given. A null delegate fails only when GetValue is called.
            this.calcFunc = calcFunc;
        }

        /// <summary>
        /// Calculates the value by invoking the function delegate
        /// </summary>
        /// <returns>The calculated value</returns>
        public Object GetValue() => this.calcFunc();
    }
}
