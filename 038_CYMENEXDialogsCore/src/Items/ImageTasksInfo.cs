/*
 * Delegates for image work: one starts a task that runs calc on a state, the other receives an
 * object and an image entry.
 */
using System;
using System.Threading.Tasks;
using CYMENEX.Dialogs.Core.Base;

namespace CYMENEX.Dialogs.Core.Items
{
    internal delegate void ImageTaskCallback(object in1, IImageEntry in2);

    internal delegate Task<IImageEntry> CreateImageTask(Func<object, IImageEntry> calc, object state);
}
