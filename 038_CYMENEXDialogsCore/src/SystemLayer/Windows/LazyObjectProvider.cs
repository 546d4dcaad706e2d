using System;
using CYMENEX.Dialogs.Core.Base.Helpers;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    /// <summary>
    /// Provides lazy value that will be initialized only 1 time
    /// </summary>
    /// <typeparam name="TValue">The type of value</typeparam>
    internal sealed class LazyObjectProvider<TValue> : IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LazyObjectProvider{TValue}"/> class. 
        /// </summary>
        /// <param name="factory">Delegate to create new instance of value</param>
        public LazyObjectProvider(Func<TValue> factory)
            : this(new Lazy<TValue>(factory))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LazyObjectProvider{TValue}"/> class. 
        /// </summary>
        /// <param name="lazy">Instance of <see cref="Lazy{T}"/></param>
        public LazyObjectProvider(Lazy<TValue> lazy)
        {
            // The Lazy instance may be shared by other holders. The value is computed only once
            // across all of them.
            this.lazy = lazy;
        }
        #region IValueProvider
        /// <summary>
        /// Returns a lazy value
        /// </summary>
        /// <returns>The lazy value</returns>
        public Object GetValue() => this.lazy.Value;
        #endregion

        /// <summary>
        /// The <see cref="Lazy{T}"/>
        /// </summary>
        private readonly Lazy<TValue> lazy;
    }
}
