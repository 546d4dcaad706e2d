/*
 * The ServerObjectType passed to the constructor keeps a public setter, so a handler can replace
 * it after the event is created.
 */
namespace Allabex.Smeta.Views.UI
{
    using Allabex.Smeta.DomainObjects;
    using System;
    using System.Diagnostics;

    public class ServerObjectsListArgs : EventArgs
    {
        [DebuggerStepThrough]
        public ServerObjectsListArgs(ServerObjectType serverObjectType)
        {
            this.ServerObjectType = serverObjectType;
        }

        public ServerObjectType ServerObjectType { get; set; }
    }
}
