/*
 * Exception type built from a message, optionally wrapping the inner exception that caused it.
 */
using System;

namespace CYMENEX.XtraScheduler {
	#region MappingException
	public class MappingException : Exception {
		public MappingException(String message) : base(message) {
		}
		/// <summary>
		/// Internal, so only code in this assembly can chain an inner exception.
		/// </summary>
		internal MappingException(String message, Exception innerException) : base(message, innerException) { 
		}
	}
	#endregion
}
