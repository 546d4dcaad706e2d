/*
 * Preview panel adapter that also creates handlers and exposes their drawing surface.
 */
using System;
using CYMENEX.Dialogs.Core.Preview;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public interface IPreviewPanelAdapter : IBaseViewAdapter, IDisposable, IPreviewHandlerFactory
    {
        IShellPreviewSurface Surface { get; }
    }
}
