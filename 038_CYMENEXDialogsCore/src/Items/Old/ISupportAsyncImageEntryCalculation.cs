/*
 * Lets an object get its icon through an async calculation manager, either by pixel size or by
 * view mode, scaled by scaleFactor.
 */
using System.Drawing;
using CYMENEX.Dialogs.Core.Base.Old;
using CYMENEX.Dialogs.Core.Multithreading.Old;

namespace CYMENEX.Dialogs.Core.Items.Old
{
    internal interface ISupportAsyncImageEntryCalculation
    {
        ImageEntry GetImageEntry(int imageSize, SizeF scaleFactor, ImageEntryAsyncCalculationManager manager);

        ImageEntry GetImageEntry(View.ViewMode mode, SizeF scaleFactor, ImageEntryAsyncCalculationManager manager);
    }
}
