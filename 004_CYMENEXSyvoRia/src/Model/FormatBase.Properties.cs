/*
 * Declares a threaded comment's contract: author id, creation time and editable text.
 */
using System;
using System.Security.Permissions;

namespace CYMENEX.SyvoRia.Model {
    public interface IThreadedComment {
        Guid PersonId { get; }
        DateTime Created { get; }
        string Text { get; set; }
    }
}
