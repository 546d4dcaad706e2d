/*
 * Event argument type carrying no data; the static Default instance lets callers reuse one object
 * instead of creating new ones.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.Utils.Frames
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class PropertyGridExEventHandlerAddedEventArgs : EventArgs
  {
    public PropertyGridExEventHandlerAddedEventArgs()
    {
    }

    public static readonly PropertyGridExEventHandlerAddedEventArgs Default = new PropertyGridExEventHandlerAddedEventArgs();
  }
}
