/*
 * Declares the COM contract of an Excel real-time-data server, matched to Excel's type by its
 * GUID. Excel calls ServerStart with an update callback, then ConnectData for each topic with its
 * strings. After the callback signals, Excel calls RefreshData, then DisconnectData for each topic
 * and ServerTerminate last; the DispIds fix the dispatch slots.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
  [ComImport]
  [TypeIdentifier]
  [Guid("EC0E6191-DB51-11D3-8F3E-00C04F3651B8")]
  public interface IRtdServer
  {
    [DispId(10)]
    int ServerStart(IRTDUpdateEvent callback);

    [DispId(11)]
    [SuppressMessage("Microsoft.Design", "CA1045")]
    object ConnectData(int topicId, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_VARIANT)] ref Array strings, ref bool newValues);

    [SuppressMessage("Microsoft.Design", "CA1045")]
    [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
    [DispId(12)]
    Array RefreshData(ref int topicCount);

    [DispId(13)]
    void DisconnectData(int topicId);

    [DispId(14)]
    int Heartbeat();

    [DispId(15)]
    void ServerTerminate();
  }
}
