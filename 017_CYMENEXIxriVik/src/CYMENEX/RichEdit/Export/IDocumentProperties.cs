/*
 * Declares resettable built-in document metadata for export: descriptive strings, creator and
 * modifier, revision number, and creation, modification and print timestamps.
 */
using System;

namespace CYMENEX.RichEdit.Export {
    public interface IDocumentProperties : IResettable {
        string Category { get; set; }
        string ContentStatus { get; set; }
        string ContentType { get; set; }
        DateTime Created { get; set; }
        string Creator { get; set; }
        string Description { get; set; }
        string Identifier { get; set; }
        string Keywords { get; set; }
        string Language { get; set; }
        string LastModifiedBy { get; set; }
        DateTime LastPrinted { get; set; }
        DateTime Modified { get; set; }
        int Revision { get; set; }
        string Subject { get; set; }
        string Title { get; set; }
        string Version { get; set; }
    }
}
