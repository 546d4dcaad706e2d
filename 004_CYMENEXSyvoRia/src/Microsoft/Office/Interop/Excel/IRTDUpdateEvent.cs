/*
 * Declares the callback a real-time-data server uses to tell Excel that new data is ready, to set
 * the heartbeat interval, or to disconnect.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
  [ComImport]
  [Guid("A43788C1-D91B-11D3-8F39-00C04F3651B8")]
  [TypeIdentifier]
  public interface IRTDUpdateEvent
  {
    [DispId(10)]
    void UpdateNotify();

    [DispId(11)]
    int HeartbeatInterval { get; set; }

    [DispId(12)]
    void Disconnect();
  }
}
