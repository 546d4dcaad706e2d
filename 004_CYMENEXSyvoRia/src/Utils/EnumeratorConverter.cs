/*
 * Wraps a source enumerator and yields each element after passing it through a conversion
 * delegate. The conversion runs once per successful MoveNext, and the result is cached for both
 * Current properties. Dispose and Reset are passed on to the wrapped enumerator.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Utils {
	public class EnumeratorConverter<TSourceType, TTargetType> : IEnumerator<TTargetType> {
		private readonly IEnumerator<TSourceType> enumerator;
		private readonly ConvertMethod<TSourceType, TTargetType> convert;
		/// <summary>
		/// Holds the last converted element; it keeps its old value when MoveNext returns false.
		/// </summary>
		TTargetType current;
		public EnumeratorConverter(IEnumerator<TSourceType> enumerator, ConvertMethod<TSourceType, TTargetType> convert) {
			Guard.ArgumentNotNull(enumerator, "enumerator");
			Guard.ArgumentNotNull(convert, "convert");
			this.enumerator = enumerator;
			this.convert = convert;
		}
		#region IEnumerator<TTargetType> Members
		TTargetType IEnumerator<TTargetType>.Current { get { return current; } }
		void IDisposable.Dispose() {
			enumerator.Dispose();
		}
		#endregion
		#region IEnumerator Members
		object System.Collections.IEnumerator.Current { get { return current; } }
		bool System.Collections.IEnumerator.MoveNext() {
			bool moveNextSuccessful = enumerator.MoveNext();
			if (moveNextSuccessful)
				current = convert(enumerator.Current);
			return moveNextSuccessful;
		}
		void System.Collections.IEnumerator.Reset() {
			enumerator.Reset();
			// Clears the cached value so that Current returns the default until the next MoveNext.
			current = default(TTargetType);
		}
		#endregion
	}
}
