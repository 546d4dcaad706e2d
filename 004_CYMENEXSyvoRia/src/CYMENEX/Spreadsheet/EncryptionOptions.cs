/*
 * Holds the encryption type and the password used for document encryption.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public interface EncryptionOptions {
		EncryptionType Type { get; set; }
		string Password { get; set; }
	}
}
