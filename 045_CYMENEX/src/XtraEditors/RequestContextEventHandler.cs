/*
 * Handler for context requests, with args from the Design namespace.
 */
using CYMENEX.XtraEditors.Design;

namespace CYMENEX.XtraEditors
{
    public delegate void RequestContextEventHandler(object sender, RequestContextEventArgs e);
}
