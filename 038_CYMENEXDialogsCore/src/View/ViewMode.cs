/*
 * Layouts for displaying items. Each member has its own fixed value, and the values are not
 * sequential.
 */
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.View
{
    public enum ViewMode
    {
        Details = 104,
        Tiles = 206,
        List = 403,
        Content = 508,
        SmallIcon = 312,
        MediumIcon = 321,
        LargeIcon = 331,
        ExtraLargeIcon = 341
    }
}
