using System;
using System.ComponentModel;

namespace CYMENEX.SyvoRia;
/// <summary>
/// Represents the exception that is thrown during an attempt to open an encrypted workbook.
/// </summary>
public class SpreadsheetDecryptionException : Exception {
	/// <summary>
	/// Fixed at construction; Error always returns the code passed to the constructor.
	/// </summary>
	readonly SpreadsheetDecryptionError error;
	/// <summary>
	/// Initializes a new instance of the SpreadsheetDecryptionException class with the specified error code and message.
	/// </summary>
	/// <param name="error">An error code.</param>
	/// <param name="message">An error message.</param>
	public SpreadsheetDecryptionException(SpreadsheetDecryptionError error, string message) : base(message) { this.error = error; }
	/// <summary>
	/// Provides access to an object containing information about the error that occurs while attempting to decrypt a workbook.
	/// </summary>
	[Description("Provides access to an object containing information about the error that occurs while attempting to decrypt a workbook.")]
	public SpreadsheetDecryptionError Error { get { return error; } }
}
