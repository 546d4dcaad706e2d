/*
 * Tracks USER objects created in this process by routing a set of user32 create and release
 * functions through UserHook wrappers, and records a stack trace for every handle those functions
 * return. Install empties Collector and installs nine groups of hooks. Each hook method removes
 * its own hook, calls through Invoke, records or forgets the handle in Collector, and then
 * reinstalls itself. A create call appends a UserData entry keyed by the returned handle, while a
 * release call drops every entry for that handle. Uninstall takes all hooks down and then drops
 * window handles that GetClassName no longer accepts, so Collector ends up holding the handles
 * whose release was never seen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Allabex.DiagnosticTools.Win.UserGdiMonitor
{
    /// <summary>
    /// All state here is static and process-wide, so there is one set of hooks and one Collector
    /// shared by every caller of Install and Uninstall.
    /// </summary>
    public static class UserHookTool
    {
        /// <summary>
        /// Each hooked function has a pair of fields: the WinApiHook that is installed, uninstalled
        /// and invoked, and the delegate passed to its UserHook constructor. Keeping the delegate
        /// in a static field keeps it reachable while the pair exists. The group Uninstall methods,
        /// except the icon group, set both fields back to null.
        /// </summary>
        private static WinApiHook _createAcceleratorTableAHook;
        private static CreateAcceleratorTableAFunction _delegateCreateAcceleratorTableA;

        private static WinApiHook _createAcceleratorTableWHook;
        private static CreateAcceleratorTableWFunction _delegateCreateAcceleratorTableW;

        private static WinApiHook _destroyAcceleratorTableHook;
        private static DestroyAcceleratorTableFunction _delegateDestroyAcceleratorTable;

        private static WinApiHook _createCaretHook;
        private static CreateCaretFunction _delegateCreateCaret;

        private static WinApiHook _destroyCaretHook;
        private static DestroyCaretFunction _delegateDestroyCaret;

        private static WinApiHook _createCursorHook;
        private static CreateCursorFunction _delegateCreateCursor;

        private static WinApiHook _loadCursorWHook;
        private static LoadCursorWFunction _delegateLoadCursorW;

        private static WinApiHook _loadCursorAHook;
        private static LoadCursorAFunction _delegateLoadCursorA;

        private static WinApiHook _loadImageWHook;
        private static LoadImageWFunction _delegateLoadImageW;

        private static WinApiHook _loadImageAHook;
        private static LoadImageAFunction _delegateLoadImageA;

        private static WinApiHook _destroyCursorHook;
        private static DestroyCursorFunction _delegateDestroyCursor;

        private static WinApiHook _ddeConnectHook;
        private static DdeConnectFunction _delegateDdeConnect;

        private static WinApiHook _ddeConnectListHook;
        private static DdeConnectListFunction _delegateDdeConnectList;

        private static WinApiHook _ddeDisconnectHook;
        private static DdeDisconnectFunction _delegateDdeDisconnect;

        private static WinApiHook _ddeDisconnectListHook;
        private static DdeDisconnectListFunction _delegateDdeDisconnectList;

        private static WinApiHook _setWindowsHookExAHook;
        private static SetWindowsHookExAFunction _delegateSetWindowsHookExA;

        private static WinApiHook _setWindowsHookExWHook;
        private static SetWindowsHookExWFunction _delegateSetWindowsHookExW;

        private static WinApiHook _unhookWindowsHookExHook;
        private static UnhookWindowsHookExFunction _delegateUnhookWindowsHookEx;

        private static WinApiHook _createIconIndirectHook;
        private static CreateIconIndirectFunction _delegateCreateIconIndirect;

        private static WinApiHook _loadIconWHook;
        private static LoadIconWFunction _delegateLoadIconW;

        private static WinApiHook _loadIconAHook;
        private static LoadIconAFunction _delegateLoadIconA;

        private static WinApiHook _createMenuHook;
        private static CreateMenuFunction _delegateCreateMenu;

        private static WinApiHook _createPopupMenuHook;
        private static CreatePopupMenuFunction _delegateCreatePopupMenu;

        private static WinApiHook _loadMenuWHook;
        private static LoadMenuWFunction _delegateLoadMenuW;

        private static WinApiHook _loadMenuAHook;
        private static LoadMenuAFunction _delegateLoadMenuA;

        private static WinApiHook _loadMenuIndirectAHook;
        private static LoadMenuIndirectAFunction _delegateLoadMenuIndirectA;

        private static WinApiHook _loadMenuIndirectWHook;
        private static LoadMenuIndirectWFunction _delegateLoadMenuIndirectW;

        private static WinApiHook _destroyMenuHook;
        private static DestroyMenuFunction _delegateDestroyMenu;

        private static WinApiHook _createWindowExWHook;
        private static CreateWindowExWFunction _delegateCreateWindowExW;

        private static WinApiHook _createWindowExAHook;
        private static CreateWindowExAFunction _delegateCreateWindowExA;

        private static WinApiHook _createDialogParamWHook;
        private static CreateDialogParamWFunction _delegateCreateDialogParamW;

        private static WinApiHook _createDialogParamAHook;
        private static CreateDialogParamAFunction _delegateCreateDialogParamA;

        private static WinApiHook _createDialogIndirectParamWHook;
        private static CreateDialogIndirectParamWFunction _delegateCreateDialogIndirectParamW;

        private static WinApiHook _createDialogIndirectParamAHook;
        private static CreateDialogIndirectParamAFunction _delegateCreateDialogIndirectParamA;

        private static WinApiHook _createMdiWindowWHook;
        private static CreateMdiWindowWFunction _delegateCreateMdiWindowW;

        private static WinApiHook _createMdiWindowAHook;
        private static CreateMdiWindowAFunction _delegateCreateMdiWindowA;

        private static WinApiHook _beginDeferWindowPosHook;
        private static BeginDeferWindowPosFunction _delegateBeginDeferWindowPos;

        private static WinApiHook _endDeferWindowPosHook;
        private static EndDeferWindowFunction _delegateEndDeferWindow;

        /// <summary>
        /// Maps each recorded handle to every UserData entry pushed for it, in call order. A handle
        /// returned more than once collects one entry per call, and so does IntPtr.Zero from failed
        /// creations. FinallyChecking replaces the whole dictionary, so a reference read before
        /// Uninstall keeps pointing at the unfiltered one.
        /// </summary>
        public static Dictionary<IntPtr, List<UserData>> Collector { get; private set; }

        /// <summary>
        /// Runs once, before the class is first used, so Collector is never null, even before
        /// Install.
        /// </summary>
        static UserHookTool()
        {
            Installed = false;
            Collector = new Dictionary<IntPtr, List<UserData>>();
        }

        /// <summary>
        /// Set to true only after all nine groups have installed. If any group throws, the flag
        /// keeps its previous value.
        /// </summary>
        public static bool Installed { get; private set; }

        /// <summary>
        /// Clears earlier results, then installs the groups in a fixed order. Each group method
        /// builds new UserHook objects and overwrites its fields, so calling Install again replaces
        /// the hook objects held in those fields.
        /// </summary>
        public static void Install()
        {
            // Clear runs before any hook is in place, so it cannot discard an entry recorded by
            // this Install.
            Clear();

            AcceleratorTableHooksInstall();
            CaretHooksInstall();
            CursorHooksInstall();
            DdeHooksInstall();
            HookHooksInstall();
            IconHooksInstall();
            MenuHooksInstall();
            WindowHooksInstall();
            WindowPositionHooksInstall();

            Installed = true;
        }
        /// <summary>
        /// Install must have run first. Every group method calls Uninstall on its fields, and those
        /// fields are null before Install. For all groups but the icon group they are also null
        /// after a previous Uninstall, which raises NullReferenceException. The hooks come down
        /// before FinallyChecking, so Collector is filtered only after the last hook has been
        /// removed.
        /// </summary>
        public static void Uninstall()
        {
            AcceleratorTableHooksUninstall();
            CaretHooksUninstall();
            CursorHooksUninstall();
            DdeHooksUninstall();
            HookHooksUninstall();
            IconHooksUninstall();
            MenuHooksUninstall();
            WindowHooksUninstall();
            WindowPositionHooksUninstall();
            // Drops window handles that no longer exist, and the result replaces Collector.
            FinallyChecking();

            Installed = false;
        }
        /// <summary>
        /// Empties the dictionary in place, so a reference to Collector taken earlier also sees it
        /// emptied. FinallyChecking differs: it swaps in a new dictionary.
        /// </summary>
        private static void Clear()
        {
            Collector.Clear();
        }
        /// <summary>
        /// A handle counts as a live window when GetClassName copies at least one character of its
        /// class name. For a handle that is not an existing window the call returns 0 and the check
        /// fails. The copied text itself is discarded.
        /// </summary>
        private static bool IsValid(IntPtr ptr)
        {
            // The buffer capacity is larger than the count passed to GetClassName, so the copied
            // name fits in the StringBuilder.
            var lpClassName = new StringBuilder(String.Empty, 1005);
            return GetClassName(ptr, lpClassName, 1002) > 0;
        }
        /// <summary>
        /// Builds a new collector that keeps the handles IsValid accepts and every handle with a
        /// non-window entry, which GetClassName cannot check, with all of their
        /// entries in the original order. The old dictionary is replaced rather than edited,
        /// because removing keys while enumerating it would throw.
        /// </summary>
        private static void FinallyChecking()
        {
            var actualCollector = new Dictionary<IntPtr, List<UserData>>();
            // An empty Collector skips the loop and is replaced by an empty dictionary.
            if (Collector.Count > 0)
            {
                foreach (var ptr in Collector.Keys)
                {
                    // IsValid runs first for every key, so GetClassName is called even for menu,
                    // cursor and other handles that are not windows; Exists then keeps those keys
                    // anyway. Example: a handle whose GetClassName returns 0 and which has only
                    // Window entries is dropped. The same handle with one Menu entry is kept with
                    // all its entries, the Window ones included.
                    if (IsValid(ptr) || Collector[ptr].Exists(d => d.Type != UserObjectType.Window))
                    {
                        // Entries are copied one by one into fresh lists, so the lists in the new
                        // dictionary are separate objects from the old ones.
                        foreach (var item in Collector[ptr])
                        {
                            if (actualCollector.ContainsKey(ptr))
                                actualCollector[ptr].Add(item);
                            else
                                actualCollector.Add(ptr, new List<UserData>() { item });
                        }
                    }
                }
            }
            Collector = actualCollector;
        }

        //AcceleratorTableHooks
        private static IntPtr CreateAcceleratorTableAHook(IntPtr lpaccl, int cEntries)
        {
            // Every hook method follows this pattern. It takes its own hook down, then runs the
            // call through Invoke with the original arguments boxed in the delegate's parameter
            // order. It records the handle and puts the hook back. If Invoke or the cast throws,
            // Install is never reached and the exception leaves this method.
            _createAcceleratorTableAHook.Uninstall();
            // The unboxing cast throws InvalidCastException if Invoke returns anything other than
            // a boxed IntPtr, and NullReferenceException if it returns null.
            var result = (IntPtr)_createAcceleratorTableAHook.Invoke(new object[] { lpaccl, cEntries });
            // The handle is recorded even when creation fails. A zero result adds an entry under
            // IntPtr.Zero.
            PushPointerInfo(result, UserObjectType.AcceleratorTable);
            _createAcceleratorTableAHook.Install();
            return result;
        }
        /// <summary>
        /// Same steps as the A variant. Both record AcceleratorTable, so Collector cannot tell
        /// entries from the two apart.
        /// </summary>
        private static IntPtr CreateAcceleratorTableWHook(IntPtr lpaccl, int cEntries)
        {
            _createAcceleratorTableWHook.Uninstall();
            var result = (IntPtr)_createAcceleratorTableWHook.Invoke(new object[] { lpaccl, cEntries });
            PushPointerInfo(result, UserObjectType.AcceleratorTable);
            _createAcceleratorTableWHook.Install();
            return result;
        }
        private static bool DestroyAcceleratorTableHook(IntPtr hAccel)
        {
            _destroyAcceleratorTableHook.Uninstall();
            var result = (bool)_destroyAcceleratorTableHook.Invoke(new object[] { hAccel });
            // The entry list is removed whatever the call returns, so a failed destroy still
            // erases the handle's record. A handle that was never recorded is ignored.
            PopPointerInfo(hAccel);
            _destroyAcceleratorTableHook.Install();
            return result;
        }

        /// <summary>
        /// Builds and installs the three accelerator hooks. The delegate field is set before the
        /// UserHook is built from it, so the field holds the same delegate instance the hook
        /// received.
        /// </summary>
        private static void AcceleratorTableHooksInstall()
        {
            _delegateCreateAcceleratorTableA = CreateAcceleratorTableAHook;
            _createAcceleratorTableAHook = new UserHook("CreateAcceleratorTableA", _delegateCreateAcceleratorTableA);
            _createAcceleratorTableAHook.Install();

            _delegateCreateAcceleratorTableW = CreateAcceleratorTableWHook;
            _createAcceleratorTableWHook = new UserHook("CreateAcceleratorTableW", _delegateCreateAcceleratorTableW);
            _createAcceleratorTableWHook.Install();

            _delegateDestroyAcceleratorTable = DestroyAcceleratorTableHook;
            _destroyAcceleratorTableHook = new UserHook("DestroyAcceleratorTable", _delegateDestroyAcceleratorTable);
            _destroyAcceleratorTableHook.Install();
        }
        /// <summary>
        /// Uninstalls all three hooks first, then clears the fields. After this the group's hook
        /// methods must not run, because they dereference these fields.
        /// </summary>
        private static void AcceleratorTableHooksUninstall()
        {
            _createAcceleratorTableAHook.Uninstall();
            _createAcceleratorTableWHook.Uninstall();
            _destroyAcceleratorTableHook.Uninstall();
            _delegateCreateAcceleratorTableA = null;
            _createAcceleratorTableAHook = null;
            _delegateCreateAcceleratorTableW = null;
            _createAcceleratorTableWHook = null;
            _delegateDestroyAcceleratorTable = null;
            _destroyAcceleratorTableHook = null;
        }

        //CaretHooks
        private static bool CreateCaretHook(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight)
        {
            _createCaretHook.Uninstall();
            var result = (bool)_createCaretHook.Invoke(new object[] { hWnd, hBitmap, nWidth, nHeight });
            // CreateCaret returns only a bool, so every caret shares one fixed key instead of a
            // handle, and the entry is pushed whatever the result. Example: two CreateCaret calls
            // add two Caret entries under that key, and one DestroyCaret removes both.
            PushPointerInfo(new IntPtr(7777777), UserObjectType.Caret);
            _createCaretHook.Install();
            return result;
        }
        private static bool DestroyCaretHook()
        {
            _destroyCaretHook.Uninstall();
            // DestroyCaret takes no arguments, so Invoke gets an empty array.
            var result = (bool)_destroyCaretHook.Invoke(Array.Empty<object>());
            // Uses the same constant key as CreateCaretHook and clears it whatever the call
            // returns.
            PopPointerInfo(new IntPtr(7777777));
            _destroyCaretHook.Install();
            return result;
        }

        /// <summary>
        /// Installs CreateCaret and DestroyCaret. The pairing works only because both hook methods
        /// use the same constant key.
        /// </summary>
        private static void CaretHooksInstall()
        {
            _delegateCreateCaret = CreateCaretHook;
            _createCaretHook = new UserHook("CreateCaret", _delegateCreateCaret);
            _createCaretHook.Install();

            _delegateDestroyCaret = DestroyCaretHook;
            _destroyCaretHook = new UserHook("DestroyCaret", _delegateDestroyCaret);
            _destroyCaretHook.Install();
        }
        private static void CaretHooksUninstall()
        {
            _createCaretHook.Uninstall();
            _destroyCaretHook.Uninstall();
            _delegateCreateCaret = null;
            _createCaretHook = null;
            _delegateDestroyCaret = null;
            _destroyCaretHook = null;
        }

        //CursorHooks
        private static IntPtr CreateCursorHook(IntPtr hInst, int xHotSpot, int yHotSpot, int nWidth, int nHeight, IntPtr pvAndPlane, IntPtr pvXorPlane)
        {
            _createCursorHook.Uninstall();
            IntPtr result = (IntPtr)_createCursorHook.Invoke(new object[] { hInst, xHotSpot, yHotSpot, nWidth, nHeight, pvAndPlane, pvXorPlane });
            // Recorded as Cursor, the type every create and load hook in this group uses.
            PushPointerInfo(result, UserObjectType.Cursor);
            _createCursorHook.Install();
            return result;
        }
        /// <summary>
        /// The name arrives as an IntPtr and is forwarded unchanged, so string pointers and integer
        /// resource identifiers both reach Invoke as given.
        /// </summary>
        private static IntPtr LoadCursorWHook(IntPtr hInstance, IntPtr lpCursorName)
        {
            _loadCursorWHook.Uninstall();
            IntPtr result = (IntPtr)_loadCursorWHook.Invoke(new object[] { hInstance, lpCursorName });
            PushPointerInfo(result, UserObjectType.Cursor);
            _loadCursorWHook.Install();
            return result;
        }
        /// <summary>
        /// Same steps as LoadCursorWHook. A handle loaded twice, or through both variants, collects
        /// one entry per call, and a single DestroyCursor removes them all.
        /// </summary>
        private static IntPtr LoadCursorAHook(IntPtr hInstance, IntPtr lpCursorName)
        {
            _loadCursorAHook.Uninstall();
            IntPtr result = (IntPtr)_loadCursorAHook.Invoke(new object[] { hInstance, lpCursorName });
            PushPointerInfo(result, UserObjectType.Cursor);
            _loadCursorAHook.Install();
            return result;
        }
        private static IntPtr LoadImageWHook(IntPtr hinst, IntPtr lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad)
        {
            _loadImageWHook.Uninstall();
            IntPtr result = (IntPtr)_loadImageWHook.Invoke(new object[] { hinst, lpszName, uType, cxDesired, cyDesired, fuLoad });
            // Every image is recorded as Cursor whatever uType requests, so bitmaps and icons
            // loaded this way also appear under Cursor in Collector.
            PushPointerInfo(result, UserObjectType.Cursor);
            _loadImageWHook.Install();
            return result;
        }
        /// <summary>
        /// The A variant takes the name as a string while the W variant takes an IntPtr. Either
        /// value is passed to Invoke as given.
        /// </summary>
        private static IntPtr LoadImageAHook(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad)
        {
            _loadImageAHook.Uninstall();
            IntPtr result = (IntPtr)_loadImageAHook.Invoke(new object[] { hinst, lpszName, uType, cxDesired, cyDesired, fuLoad });
            PushPointerInfo(result, UserObjectType.Cursor);
            _loadImageAHook.Install();
            return result;
        }
        private static int DestroyCursorHook(IntPtr hCursor)
        {
            // This is the only hook in the cursor group wrapped in try/catch. If Uninstall,
            // Invoke, the cast or the pop throws, the exception is swallowed and 0 is returned.
            // Every step after the failing one, Install included, is skipped, so the hook can stay
            // removed.
            int result = 0;
            try
            {
                _destroyCursorHook.Uninstall();
                // Cast to int, matching the int return type of DestroyCursorFunction rather than
                // bool.
                result = (int)_destroyCursorHook.Invoke(new object[] { hCursor });
                PopPointerInfo(hCursor);
                _destroyCursorHook.Install();
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Installs six hooks. Five create or load paths push Cursor entries, and DestroyCursor
        /// pops them.
        /// </summary>
        private static void CursorHooksInstall()
        {
            _delegateCreateCursor = CreateCursorHook;
            _createCursorHook = new UserHook("CreateCursor", _delegateCreateCursor);
            _createCursorHook.Install();

            _delegateLoadCursorW = LoadCursorWHook;
            _loadCursorWHook = new UserHook("LoadCursorW", _delegateLoadCursorW);
            _loadCursorWHook.Install();

            _delegateLoadCursorA = LoadCursorAHook;
            _loadCursorAHook = new UserHook("LoadCursorA", _delegateLoadCursorA);
            _loadCursorAHook.Install();

            _delegateLoadImageW = LoadImageWHook;
            _loadImageWHook = new UserHook("LoadImageW", _delegateLoadImageW);
            _loadImageWHook.Install();

            _delegateLoadImageA = LoadImageAHook;
            _loadImageAHook = new UserHook("LoadImageA", _delegateLoadImageA);
            _loadImageAHook.Install();

            _delegateDestroyCursor = DestroyCursorHook;
            _destroyCursorHook = new UserHook("DestroyCursor", _delegateDestroyCursor);
            _destroyCursorHook.Install();
        }
        private static void CursorHooksUninstall()
        {
            _createCursorHook.Uninstall();
            _loadCursorWHook.Uninstall();
            _loadCursorAHook.Uninstall();
            _loadImageWHook.Uninstall();
            _loadImageAHook.Uninstall();
            _destroyCursorHook.Uninstall();
            _delegateCreateCursor = null;
            _createCursorHook = null;
            _delegateLoadCursorW = null;
            _loadCursorWHook = null;
            _delegateLoadCursorA = null;
            _loadCursorAHook = null;
            _delegateLoadImageW = null;
            _loadImageWHook = null;
            _delegateLoadImageA = null;
            _loadImageAHook = null;
            _delegateDestroyCursor = null;
            _destroyCursorHook = null;
        }

        //DdeHooks
        private static IntPtr DdeConnectHook(UInt32 idInst, IntPtr hszService, IntPtr hszTopic, IntPtr pCc)
        {
            _ddeConnectHook.Uninstall();
            var result = (IntPtr)_ddeConnectHook.Invoke(new object[] { idInst, hszService, hszTopic, pCc });
            // The returned conversation handle becomes the key, and DdeDisconnectHook removes it.
            PushPointerInfo(result, UserObjectType.Dde);
            _ddeConnectHook.Install();
            return result;
        }
        private static IntPtr DdeConnectListHook(UInt32 idInst, IntPtr hszService, IntPtr hszTopic, IntPtr hConvList, IntPtr pCc)
        {
            _ddeConnectListHook.Uninstall();
            var result = (IntPtr)_ddeConnectListHook.Invoke(new object[] { idInst, hszService, hszTopic, hConvList, pCc });
            // Only the returned list handle is recorded, not the conversations inside it. If the
            // list passed in hConvList comes back as the result, it gains another entry under the
            // same key.
            PushPointerInfo(result, UserObjectType.Dde);
            _ddeConnectListHook.Install();
            return result;
        }
        private static bool DdeDisconnectHook(IntPtr hConv)
        {
            _ddeDisconnectHook.Uninstall();
            var result = (bool)_ddeDisconnectHook.Invoke(new object[] { hConv });
            // Removes only the key equal to hConv. Conversations obtained through DdeConnectList
            // were never recorded on their own, so disconnecting one of them normally finds
            // nothing to remove.
            PopPointerInfo(hConv);
            _ddeDisconnectHook.Install();
            return result;
        }
        private static bool DdeDisconnectListHook(IntPtr hConvList)
        {
            _ddeDisconnectListHook.Uninstall();
            var result = (bool)_ddeDisconnectListHook.Invoke(new object[] { hConvList });
            // Removes all entries of the list handle, whatever the call returns.
            PopPointerInfo(hConvList);
            _ddeDisconnectListHook.Install();
            return result;
        }

        /// <summary>
        /// Installs the connect and disconnect hooks for single conversations and for conversation
        /// lists.
        /// </summary>
        private static void DdeHooksInstall()
        {
            _delegateDdeConnect = DdeConnectHook;
            _ddeConnectHook = new UserHook("DdeConnect", _delegateDdeConnect);
            _ddeConnectHook.Install();

            _delegateDdeConnectList = DdeConnectListHook;
            _ddeConnectListHook = new UserHook("DdeConnectList", _delegateDdeConnectList);
            _ddeConnectListHook.Install();

            _delegateDdeDisconnect = DdeDisconnectHook;
            _ddeDisconnectHook = new UserHook("DdeDisconnect", _delegateDdeDisconnect);
            _ddeDisconnectHook.Install();

            _delegateDdeDisconnectList = DdeDisconnectListHook;
            _ddeDisconnectListHook = new UserHook("DdeDisconnectList", _delegateDdeDisconnectList);
            _ddeDisconnectListHook.Install();
        }
        private static void DdeHooksUninstall()
        {
            _ddeConnectHook.Uninstall();
            _ddeConnectListHook.Uninstall();
            _ddeDisconnectHook.Uninstall();
            _ddeDisconnectListHook.Uninstall();
            _delegateDdeConnect = null;
            _ddeConnectHook = null;
            _delegateDdeConnectList = null;
            _ddeConnectListHook = null;
            _delegateDdeDisconnect = null;
            _ddeDisconnectHook = null;
            _delegateDdeDisconnectList = null;
            _ddeDisconnectListHook = null;
        }

        //HookHooks
        private static IntPtr SetWindowsHookExAHook(int idHook, IntPtr lpfn, IntPtr hMod, uint dwThreadId)
        {
            _setWindowsHookExAHook.Uninstall();
            var result = (IntPtr)_setWindowsHookExAHook.Invoke(new object[] { idHook, lpfn, hMod, dwThreadId });
            // Records the returned hook handle as Hook. The A and W variants share the same
            // parameters and the same keys in Collector.
            PushPointerInfo(result, UserObjectType.Hook);
            _setWindowsHookExAHook.Install();
            return result;
        }
        private static IntPtr SetWindowsHookExWHook(int idHook, IntPtr lpfn, IntPtr hMod, uint dwThreadId)
        {
            _setWindowsHookExWHook.Uninstall();
            var result = (IntPtr)_setWindowsHookExWHook.Invoke(new object[] { idHook, lpfn, hMod, dwThreadId });
            PushPointerInfo(result, UserObjectType.Hook);
            _setWindowsHookExWHook.Install();
            return result;
        }
        private static bool UnhookWindowsHookExHook(IntPtr hhk)
        {
            _unhookWindowsHookExHook.Uninstall();
            var result = (bool)_unhookWindowsHookExHook.Invoke(new object[] { hhk });
            // Pops hhk whatever the unhook call returns.
            PopPointerInfo(hhk);
            _unhookWindowsHookExHook.Install();
            return result;
        }

        /// <summary>
        /// Installs both SetWindowsHookEx variants and UnhookWindowsHookEx.
        /// </summary>
        private static void HookHooksInstall()
        {
            _delegateSetWindowsHookExA = SetWindowsHookExAHook;
            _setWindowsHookExAHook = new UserHook("SetWindowsHookExA", _delegateSetWindowsHookExA);
            _setWindowsHookExAHook.Install();

            _delegateSetWindowsHookExW = SetWindowsHookExWHook;
            _setWindowsHookExWHook = new UserHook("SetWindowsHookExW", _delegateSetWindowsHookExW);
            _setWindowsHookExWHook.Install();

            _delegateUnhookWindowsHookEx = UnhookWindowsHookExHook;
            _unhookWindowsHookExHook = new UserHook("UnhookWindowsHookEx", _delegateUnhookWindowsHookEx);
            _unhookWindowsHookExHook.Install();
        }
        private static void HookHooksUninstall()
        {
            _setWindowsHookExAHook.Uninstall();
            _setWindowsHookExWHook.Uninstall();
            _unhookWindowsHookExHook.Uninstall();
            _delegateSetWindowsHookExA = null;
            _setWindowsHookExAHook = null;
            _delegateSetWindowsHookExW = null;
            _setWindowsHookExWHook = null;
            _delegateUnhookWindowsHookEx = null;
            _unhookWindowsHookExHook = null;
        }

        //IconHooks
        private static IntPtr CreateIconIndirectHook(IntPtr piconinfo)
        {
            _createIconIndirectHook.Uninstall();
            var result = (IntPtr)_createIconIndirectHook.Invoke(new object[] { piconinfo });
            // No method here removes an icon entry. Icon entries therefore leave Collector only
            // through Clear on the next Install. FinallyChecking keeps them because they are not
            // Window entries.
            PushPointerInfo(result, UserObjectType.Icon);
            _createIconIndirectHook.Install();
            return result;
        }
        /// <summary>
        /// The W variant takes the name as a uint, so only integer identifiers fit its signature.
        /// The A variant below takes a string.
        /// </summary>
        private static IntPtr LoadIconWHook(IntPtr hInstance, uint lpIconName)
        {
            _loadIconWHook.Uninstall();
            var result = (IntPtr)_loadIconWHook.Invoke(new object[] { hInstance, lpIconName });
            PushPointerInfo(result, UserObjectType.Icon);
            _loadIconWHook.Install();
            return result;
        }
        private static IntPtr LoadIconAHook(IntPtr hInstance, string lpIconName)
        {
            _loadIconAHook.Uninstall();
            var result = (IntPtr)_loadIconAHook.Invoke(new object[] { hInstance, lpIconName });
            PushPointerInfo(result, UserObjectType.Icon);
            _loadIconAHook.Install();
            return result;
        }

        /// <summary>
        /// Installs CreateIconIndirect, LoadIconA and LoadIconW. This is the only group with no
        /// release hook.
        /// </summary>
        private static void IconHooksInstall()
        {
            _delegateCreateIconIndirect = CreateIconIndirectHook;
            _createIconIndirectHook = new UserHook("CreateIconIndirect", _delegateCreateIconIndirect);
            _createIconIndirectHook.Install();

            _delegateLoadIconA = LoadIconAHook;
            _loadIconAHook = new UserHook("LoadIconA", _delegateLoadIconA);
            _loadIconAHook.Install();

            _delegateLoadIconW = LoadIconWHook;
            _loadIconWHook = new UserHook("LoadIconW", _delegateLoadIconW);
            _loadIconWHook.Install();
        }
        /// <summary>
        /// Only uninstalls the three icon hooks. Its fields keep their references until the next
        /// IconHooksInstall overwrites them.
        /// </summary>
        private static void IconHooksUninstall()
        {
            _createIconIndirectHook.Uninstall();
            _loadIconAHook.Uninstall();
            _loadIconWHook.Uninstall();
        }

        //MenuHooks
        private static IntPtr CreateMenuHook()
        {
            _createMenuHook.Uninstall();
            // CreateMenu takes no arguments, so Invoke receives an empty array. The new menu
            // handle is recorded as Menu.
            var result = (IntPtr)_createMenuHook.Invoke(Array.Empty<object>());
            PushPointerInfo(result, UserObjectType.Menu);
            _createMenuHook.Install();
            return result;
        }
        private static IntPtr CreatePopupMenuHook()
        {
            _createPopupMenuHook.Uninstall();
            var result = (IntPtr)_createPopupMenuHook.Invoke(Array.Empty<object>());
            PushPointerInfo(result, UserObjectType.Menu);
            _createPopupMenuHook.Install();
            return result;
        }
        /// <summary>
        /// Both LoadMenu variants type the menu name as int, so only integer identifiers can pass
        /// through these signatures.
        /// </summary>
        private static IntPtr LoadMenuWHook(IntPtr hInstance, int lpMenuName)
        {
            _loadMenuWHook.Uninstall();
            var result = (IntPtr)_loadMenuWHook.Invoke(new object[] { hInstance, lpMenuName });
            PushPointerInfo(result, UserObjectType.Menu);
            _loadMenuWHook.Install();
            return result;
        }
        private static IntPtr LoadMenuAHook(IntPtr hInstance, int lpMenuName)
        {
            _loadMenuAHook.Uninstall();
            var result = (IntPtr)_loadMenuAHook.Invoke(new object[] { hInstance, lpMenuName });
            PushPointerInfo(result, UserObjectType.Menu);
            _loadMenuAHook.Install();
            return result;
        }
        private static IntPtr LoadMenuIndirectAHook(IntPtr lpMenuTemplate)
        {
            _loadMenuIndirectAHook.Uninstall();
            // Menus built from a template pointer are recorded like any other menu, and
            // DestroyMenuHook removes them.
            var result = (IntPtr)_loadMenuIndirectAHook.Invoke(new object[] { lpMenuTemplate });
            PushPointerInfo(result, UserObjectType.Menu);
            _loadMenuIndirectAHook.Install();
            return result;
        }
        private static IntPtr LoadMenuIndirectWHook(IntPtr lpMenuTemplate)
        {
            _loadMenuIndirectWHook.Uninstall();
            var result = (IntPtr)_loadMenuIndirectWHook.Invoke(new object[] { lpMenuTemplate });
            PushPointerInfo(result, UserObjectType.Menu);
            _loadMenuIndirectWHook.Install();
            return result;
        }
        private static bool DestroyMenuHook(IntPtr hMenu)
        {
            _destroyMenuHook.Uninstall();
            var result = (bool)_destroyMenuHook.Invoke(new object[] { hMenu });
            // Removes every entry for hMenu, whichever of the six menu creation hooks pushed it,
            // and whatever the destroy returns.
            PopPointerInfo(hMenu);
            _destroyMenuHook.Install();
            return result;
        }

        /// <summary>
        /// Installs the six menu creation hooks and DestroyMenu.
        /// </summary>
        private static void MenuHooksInstall()
        {
            _delegateCreateMenu = CreateMenuHook;
            _createMenuHook = new UserHook("CreateMenu", _delegateCreateMenu);
            _createMenuHook.Install();

            _delegateCreatePopupMenu = CreatePopupMenuHook;
            _createPopupMenuHook = new UserHook("CreatePopupMenu", _delegateCreatePopupMenu);
            _createPopupMenuHook.Install();

            _delegateLoadMenuW = LoadMenuWHook;
            _loadMenuWHook = new UserHook("LoadMenuW", _delegateLoadMenuW);
            _loadMenuWHook.Install();

            _delegateLoadMenuA = LoadMenuAHook;
            _loadMenuAHook = new UserHook("LoadMenuA", _delegateLoadMenuA);
            _loadMenuAHook.Install();

            _delegateLoadMenuIndirectW = LoadMenuIndirectWHook;
            _loadMenuIndirectWHook = new UserHook("LoadMenuIndirectW", _delegateLoadMenuIndirectW);
            _loadMenuIndirectWHook.Install();

            _delegateLoadMenuIndirectA = LoadMenuIndirectAHook;
            _loadMenuIndirectAHook = new UserHook("LoadMenuIndirectA", _delegateLoadMenuIndirectA);
            _loadMenuIndirectAHook.Install();

            _delegateDestroyMenu = DestroyMenuHook;
            _destroyMenuHook = new UserHook("DestroyMenu", _delegateDestroyMenu);
            _destroyMenuHook.Install();
        }
        private static void MenuHooksUninstall()
        {
            _createMenuHook.Uninstall();
            _createPopupMenuHook.Uninstall();
            _loadMenuWHook.Uninstall();
            _loadMenuAHook.Uninstall();
            _loadMenuIndirectAHook.Uninstall();
            _loadMenuIndirectWHook.Uninstall();
            _destroyMenuHook.Uninstall();
            _delegateCreateMenu = null;
            _createMenuHook = null;
            _delegateCreatePopupMenu = null;
            _createPopupMenuHook = null;
            _delegateLoadMenuW = null;
            _loadMenuWHook = null;
            _delegateLoadMenuA = null;
            _loadMenuAHook = null;
            _delegateLoadMenuIndirectW = null;
            _loadMenuIndirectWHook = null;
            _delegateLoadMenuIndirectA = null;
            _loadMenuIndirectAHook = null;
            _delegateDestroyMenu = null;
            _destroyMenuHook = null;
        }

        //WindowHooks
        private static IntPtr CreateWindowExWHook(WindowStylesEx dwExStyle, IntPtr lpClassName, string lpWindowName, WindowStyles dwStyle, int x, int y, int nWidth, int nHeight, int hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam)
        {
            // This is the only window hook that swallows exceptions. It returns IntPtr.Zero if the
            // failure came before the handle was assigned, and the handle if it came after Invoke.
            // Install is skipped whenever an earlier step threw.
            IntPtr result = IntPtr.Zero;
            try
            {
                _createWindowExWHook.Uninstall();
                result = (IntPtr)_createWindowExWHook.Invoke(new object[] { dwExStyle, lpClassName, lpWindowName, dwStyle, x, y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam });
                // No method here destroys windows. A window's entries stay until Uninstall, when
                // FinallyChecking drops handles that GetClassName rejects.
                PushPointerInfo(result, UserObjectType.Window);
                _createWindowExWHook.Install();
            }
            catch { }
            return result;
        }
        /// <summary>
        /// Here the class name is a string, while the W variant takes an IntPtr, which lets class
        /// atoms as well as string pointers pass through that hook unchanged.
        /// </summary>
        private static IntPtr CreateWindowExAHook(WindowStylesEx dwExStyle, string lpClassName, string lpWindowName, WindowStyles dwStyle, int x, int y, int nWidth, int nHeight, int hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam)
        {
            _createWindowExAHook.Uninstall();
            var result = (IntPtr)_createWindowExAHook.Invoke(new object[] { dwExStyle, lpClassName, lpWindowName, dwStyle, x, y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam });
            PushPointerInfo(result, UserObjectType.Window);
            _createWindowExAHook.Install();
            return result;
        }
        private static IntPtr CreateDialogParamWHook(IntPtr hInstance, string lpTemplateName, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr dwInitParam)
        {
            _createDialogParamWHook.Uninstall();
            var result = (IntPtr)_createDialogParamWHook.Invoke(new object[] { hInstance, lpTemplateName, hWndParent, lpDialogFunc, dwInitParam });
            // Dialog windows are recorded as Window and go through the same GetClassName check at
            // Uninstall.
            PushPointerInfo(result, UserObjectType.Window);
            _createDialogParamWHook.Install();
            return result;
        }
        private static IntPtr CreateDialogParamAHook(IntPtr hInstance, string lpTemplateName, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr dwInitParam)
        {
            _createDialogParamAHook.Uninstall();
            var result = (IntPtr)_createDialogParamAHook.Invoke(new object[] { hInstance, lpTemplateName, hWndParent, lpDialogFunc, dwInitParam });
            PushPointerInfo(result, UserObjectType.Window);
            _createDialogParamAHook.Install();
            return result;
        }
        private static IntPtr CreateDialogIndirectParamWHook(IntPtr hInstance, IntPtr lpTemplate, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr lParamInit)
        {
            _createDialogIndirectParamWHook.Uninstall();
            var result = (IntPtr)_createDialogIndirectParamWHook.Invoke(new object[] { hInstance, lpTemplate, hWndParent, lpDialogFunc, lParamInit });
            PushPointerInfo(result, UserObjectType.Window);
            _createDialogIndirectParamWHook.Install();
            return result;
        }
        private static IntPtr CreateDialogIndirectParamAHook(IntPtr hInstance, IntPtr lpTemplate, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr lParamInit)
        {
            _createDialogIndirectParamAHook.Uninstall();
            var result = (IntPtr)_createDialogIndirectParamAHook.Invoke(new object[] { hInstance, lpTemplate, hWndParent, lpDialogFunc, lParamInit });
            PushPointerInfo(result, UserObjectType.Window);
            _createDialogIndirectParamAHook.Install();
            return result;
        }
        private static IntPtr CreateMdiWindowWHook(string lpClassName, string lpWindowName, IntPtr dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hInstance, IntPtr lParam)
        {
            _createMdiWindowWHook.Uninstall();
            // MDI windows follow the same path of recording the result as Window.
            var result = (IntPtr)_createMdiWindowWHook.Invoke(new object[] { lpClassName, lpWindowName, dwStyle, x, y, nWidth, nHeight, hWndParent, hInstance, lParam });
            PushPointerInfo(result, UserObjectType.Window);
            _createMdiWindowWHook.Install();
            return result;
        }
        private static IntPtr CreateMdiWindowAHook(string lpClassName, string lpWindowName, IntPtr dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hInstance, IntPtr lParam)
        {
            _createMdiWindowAHook.Uninstall();
            var result = (IntPtr)_createMdiWindowAHook.Invoke(new object[] { lpClassName, lpWindowName, dwStyle, x, y, nWidth, nHeight, hWndParent, hInstance, lParam });
            PushPointerInfo(result, UserObjectType.Window);
            _createMdiWindowAHook.Install();
            return result;
        }

        /// <summary>
        /// Installs the eight window creation hooks: CreateWindowEx, CreateDialogParam,
        /// CreateDialogIndirectParam and CreateMDIWindow, each in W and A form.
        /// </summary>
        private static void WindowHooksInstall()
        {
            _delegateCreateWindowExW = CreateWindowExWHook;
            _createWindowExWHook = new UserHook("CreateWindowExW", _delegateCreateWindowExW);
            _createWindowExWHook.Install();

            _delegateCreateWindowExA = CreateWindowExAHook;
            _createWindowExAHook = new UserHook("CreateWindowExA", _delegateCreateWindowExA);
            _createWindowExAHook.Install();

            _delegateCreateDialogParamW = CreateDialogParamWHook;
            _createDialogParamWHook = new UserHook("CreateDialogParamW", _delegateCreateDialogParamW);
            _createDialogParamWHook.Install();

            _delegateCreateDialogParamA = CreateDialogParamAHook;
            _createDialogParamAHook = new UserHook("CreateDialogParamA", _delegateCreateDialogParamA);
            _createDialogParamAHook.Install();

            _delegateCreateDialogIndirectParamW = CreateDialogIndirectParamWHook;
            _createDialogIndirectParamWHook = new UserHook("CreateDialogIndirectParamW", _delegateCreateDialogIndirectParamW);
            _createDialogIndirectParamWHook.Install();

            _delegateCreateDialogIndirectParamA = CreateDialogIndirectParamAHook;
            _createDialogIndirectParamAHook = new UserHook("CreateDialogIndirectParamA", _delegateCreateDialogIndirectParamA);
            _createDialogIndirectParamAHook.Install();

            _delegateCreateMdiWindowW = CreateMdiWindowWHook;
            // The names passed to UserHook spell MDI in capitals, while the methods and fields use
            // Mdi.
            _createMdiWindowWHook = new UserHook("CreateMDIWindowW", _delegateCreateMdiWindowW);
            _createMdiWindowWHook.Install();

            _delegateCreateMdiWindowA = CreateMdiWindowAHook;
            _createMdiWindowAHook = new UserHook("CreateMDIWindowA", _delegateCreateMdiWindowA);
            _createMdiWindowAHook.Install();
        }
        private static void WindowHooksUninstall()
        {
            _createWindowExWHook.Uninstall();
            _createWindowExAHook.Uninstall();
            _createDialogParamWHook.Uninstall();
            _createDialogParamAHook.Uninstall();
            _createDialogIndirectParamWHook.Uninstall();
            _createDialogIndirectParamAHook.Uninstall();
            _createMdiWindowWHook.Uninstall();
            _createMdiWindowAHook.Uninstall();
            _delegateCreateWindowExW = null;
            _createWindowExWHook = null;
            _delegateCreateWindowExA = null;
            _createWindowExAHook = null;
            _delegateCreateDialogParamW = null;
            _createDialogParamWHook = null;
            _delegateCreateDialogParamA = null;
            _createDialogParamAHook = null;
            _delegateCreateDialogIndirectParamW = null;
            _createDialogIndirectParamWHook = null;
            _delegateCreateDialogIndirectParamA = null;
            _createDialogIndirectParamAHook = null;
            _delegateCreateMdiWindowW = null;
            _createMdiWindowWHook = null;
            _delegateCreateMdiWindowA = null;
            _createMdiWindowAHook = null;
        }

        //WindowPositionHooks
        private static IntPtr BeginDeferWindowPosHook(int nNumWindows)
        {
            _beginDeferWindowPosHook.Uninstall();
            var result = (IntPtr)_beginDeferWindowPosHook.Invoke(new object[] { nNumWindows });
            // The handle returned by BeginDeferWindowPos stays recorded as WindowPosition until
            // EndDeferWindowPosHook receives it.
            PushPointerInfo(result, UserObjectType.WindowPosition);
            _beginDeferWindowPosHook.Install();
            return result;
        }
        private static bool EndDeferWindowPosHook(IntPtr hMenu)
        {
            _endDeferWindowPosHook.Uninstall();
            var result = (bool)_endDeferWindowPosHook.Invoke(new object[] { hMenu });
            // hMenu holds the value passed to EndDeferWindowPos, which is the handle recorded by
            // BeginDeferWindowPosHook. Its entries are removed whatever the call returns.
            PopPointerInfo(hMenu);
            _endDeferWindowPosHook.Install();
            return result;
        }
        private static void WindowPositionHooksInstall()
        {
            _delegateBeginDeferWindowPos = BeginDeferWindowPosHook;
            _beginDeferWindowPosHook = new UserHook("BeginDeferWindowPos", _delegateBeginDeferWindowPos);
            _beginDeferWindowPosHook.Install();

            _delegateEndDeferWindow = EndDeferWindowPosHook;
            _endDeferWindowPosHook = new UserHook("EndDeferWindowPos", _delegateEndDeferWindow);
            _endDeferWindowPosHook.Install();
        }
        private static void WindowPositionHooksUninstall()
        {
            _beginDeferWindowPosHook.Uninstall();
            _endDeferWindowPosHook.Uninstall();
            _delegateBeginDeferWindowPos = null;
            _beginDeferWindowPosHook = null;
            _delegateEndDeferWindow = null;
            _endDeferWindowPosHook = null;
        }

        //Methods
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
        /// <summary>
        /// Captures the current call stack with file and line information and appends it to the
        /// handle's list, creating the list for a new handle. Frame 0 is PushPointerInfo itself and
        /// frame 1 is the hook method, so the frames after them show how the hooked call was
        /// reached.
        /// </summary>
        private static void PushPointerInfo(IntPtr ptr, UserObjectType typeObj)
        {
            var stackTrace = (new StackTrace(true)).GetFrames();
            // When GetFrames returns null nothing is recorded, not even an entry without frames.
            if (stackTrace != null)
            {
                if (Collector.ContainsKey(ptr))
                {
                    // Clone gives each entry its own array. The StackFrame objects inside it are
                    // shared with the array from GetFrames, which is not used again.
                    Collector[ptr].Add(new UserData(typeObj, (StackFrame[])stackTrace.Clone()));
                }
                else
                {
                    Collector.Add(ptr, new List<UserData>() { new UserData(typeObj, (StackFrame[])stackTrace.Clone()) });
                }
            }
        }
        /// <summary>
        /// Removes a handle with all of its entries at once, not just the latest one. Example: a
        /// handle pushed three times and popped once leaves nothing. Unknown handles are ignored,
        /// including ones recorded before a Clear.
        /// </summary>
        private static void PopPointerInfo(IntPtr ptr)
        {
            if (Collector.ContainsKey(ptr))
            {
                Collector.Remove(ptr);
            }
        }

        /// <summary>
        /// Immutable record of one creation: the object type the hook method passed and the stack
        /// frames captured at that moment.
        /// </summary>
        public class UserData
        {
            public UserObjectType Type { get; }
            public StackFrame[] Frames { get; }
            public UserData(UserObjectType type, StackFrame[] frames)
            {
                Type = type;
                Frames = frames;
            }
        }

        //Delegates
        private delegate IntPtr BeginDeferWindowPosFunction(int nNumWindows);
        /// <summary>
        /// Each delegate type gives the signature of one hook method. That method boxes its
        /// parameters into the Invoke array in the same order.
        /// </summary>
        private delegate IntPtr CreateAcceleratorTableAFunction(IntPtr lpaccl, int cEntries);
        private delegate IntPtr CreateAcceleratorTableWFunction(IntPtr lpaccl, int cEntries);
        private delegate bool CreateCaretFunction(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);
        private delegate IntPtr CreateCursorFunction(IntPtr hInst, int xHotSpot, int yHotSpot, int nWidth, int nHeight, IntPtr pvAndPlane, IntPtr pvXorPlane);
        private delegate IntPtr CreateDialogIndirectParamAFunction(IntPtr hInstance, IntPtr lpTemplate, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr lParamInit);
        private delegate IntPtr CreateDialogIndirectParamWFunction(IntPtr hInstance, IntPtr lpTemplate, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr lParamInit);
        private delegate IntPtr CreateDialogParamAFunction(IntPtr hInstance, string lpTemplateName, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr dwInitParam);
        private delegate IntPtr CreateDialogParamWFunction(IntPtr hInstance, string lpTemplateName, IntPtr hWndParent, IntPtr lpDialogFunc, IntPtr dwInitParam);
        private delegate IntPtr CreateIconIndirectFunction(IntPtr piconinfo);
        private delegate IntPtr CreateMdiWindowAFunction(string lpClassName, string lpWindowName, IntPtr dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hInstance, IntPtr lParam);
        private delegate IntPtr CreateMdiWindowWFunction(string lpClassName, string lpWindowName, IntPtr dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hInstance, IntPtr lParam);
        private delegate IntPtr CreateMenuFunction();
        private delegate IntPtr CreatePopupMenuFunction();
        private delegate IntPtr CreateWindowExAFunction(WindowStylesEx dwExStyle, string lpClassName, string lpWindowName, WindowStyles dwStyle, int x, int y, int nWidth, int nHeight, int hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
        private delegate IntPtr CreateWindowExWFunction(WindowStylesEx dwExStyle, IntPtr lpClassName, string lpWindowName, WindowStyles dwStyle, int x, int y, int nWidth, int nHeight, int hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
        private delegate IntPtr DdeConnectFunction(UInt32 idInst, IntPtr hszService, IntPtr hszTopic, IntPtr pCc);
        private delegate IntPtr DdeConnectListFunction(UInt32 idInst, IntPtr hszService, IntPtr hszTopic, IntPtr hConvList, IntPtr pCc);
        private delegate bool DdeDisconnectFunction(IntPtr hConv);
        private delegate bool DdeDisconnectListFunction(IntPtr hConvList);
        private delegate bool DestroyAcceleratorTableFunction(IntPtr hAccel);
        private delegate bool DestroyCaretFunction();
        /// <summary>
        /// DestroyCursor is typed to return int, which is why DestroyCursorHook unboxes an int.
        /// </summary>
        private delegate int DestroyCursorFunction(IntPtr hCursor);
        private delegate bool DestroyMenuFunction(IntPtr hIcon);
        private delegate bool EndDeferWindowFunction(IntPtr hIcon);
        private delegate IntPtr LoadCursorAFunction(IntPtr hInstance, IntPtr lpCursorName);
        private delegate IntPtr LoadCursorWFunction(IntPtr hInstance, IntPtr lpCursorName);
        private delegate IntPtr LoadIconAFunction(IntPtr hInstance, string lpIconName);
        private delegate IntPtr LoadIconWFunction(IntPtr hInstance, uint lpIconName);
        private delegate IntPtr LoadImageAFunction(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);
        private delegate IntPtr LoadImageWFunction(IntPtr hinst, IntPtr lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);
        private delegate IntPtr LoadMenuAFunction(IntPtr hInstance, int lpMenuName);
        private delegate IntPtr LoadMenuIndirectAFunction(IntPtr lpMenuTemplate);
        private delegate IntPtr LoadMenuIndirectWFunction(IntPtr lpMenuTemplate);
        private delegate IntPtr LoadMenuWFunction(IntPtr hInstance, int lpMenuName);
        private delegate IntPtr SetWindowsHookExAFunction(int idHook, IntPtr lpfn, IntPtr hMod, uint dwThreadId);
        private delegate IntPtr SetWindowsHookExWFunction(int idHook, IntPtr lpfn, IntPtr hMod, uint dwThreadId);
        private delegate bool UnhookWindowsHookExFunction(IntPtr hConv);

        /// <summary>
        /// Tag stored in UserData to show which group recorded a handle. FinallyChecking exempts
        /// every value except Window from the GetClassName check.
        /// </summary>
        public enum UserObjectType
        {
            AcceleratorTable = 0,
            Caret = 1,
            Cursor = 2,
            Dde = 3,
            Hook = 4,
            Icon = 5,
            Menu = 6,
            Window = 7,
            WindowPosition = 8
        }

        /// <summary>
        /// Window style flags used for the dwStyle parameter of both CreateWindowEx delegates.
        /// Several names share bits: GROUP and MINIMIZEBOX are both 0x00020000, and TABSTOP,
        /// MAXIMIZEBOX and EX_CONTROLPARENT are all 0x00010000. ToString may therefore print any of
        /// those names for such a value.
        /// </summary>
        [Flags]
        public enum WindowStyles : uint
        {
            /// <summary>
            /// OVERLAPPED, TILED and the zero EX_ members equal 0, so HasFlag with any of them is
            /// true for every value.
            /// </summary>
            OVERLAPPED = 0x00000000,
            POPUP = 0x80000000,
            CHILD = 0x40000000,
            MINIMIZE = 0x20000000,
            VISIBLE = 0x10000000,
            DISABLED = 0x08000000,
            CLIPSIBLINGS = 0x04000000,
            CLIPCHILDREN = 0x02000000,
            MAXIMIZE = 0x01000000,
            BORDER = 0x00800000,
            DLGFRAME = 0x00400000,
            VSCROLL = 0x00200000,
            HSCROLL = 0x00100000,
            SYSMENU = 0x00080000,
            THICKFRAME = 0x00040000,
            GROUP = 0x00020000,
            TABSTOP = 0x00010000,
            MINIMIZEBOX = 0x00020000,
            MAXIMIZEBOX = 0x00010000,
            /// <summary>
            /// BORDER 0x00800000 | DLGFRAME 0x00400000 = 0x00C00000.
            /// </summary>
            CAPTION = 0x00C00000,
            TILED = 0x00000000,
            ICONIC = 0x20000000,
            SIZEBOX = 0x00040000,
            /// <summary>
            /// CAPTION 0x00C00000 | SYSMENU 0x00080000 | THICKFRAME 0x00040000 | MINIMIZEBOX
            /// 0x00020000 | MAXIMIZEBOX 0x00010000 = 0x00CF0000, the value of both this member and
            /// OVERLAPPEDWINDOW.
            /// </summary>
            TILEDWINDOW = 0x00CF0000,
            OVERLAPPEDWINDOW = 0x00CF0000,
            /// <summary>
            /// POPUP 0x80000000 | BORDER 0x00800000 | SYSMENU 0x00080000 = 0x80880000.
            /// </summary>
            POPUPWINDOW = 0x80880000,
            CHILDWINDOW = 0x40000000,
            /// <summary>
            /// The EX_ members repeat extended style bits inside this enum, where they overlap
            /// ordinary style bits. For example, EX_APPWINDOW 0x00040000 equals THICKFRAME and
            /// SIZEBOX, so mixing them with style flags yields a different style.
            /// </summary>
            EX_DLGMODALFRAME = 0x00000001,
            EX_NOPARENTNOTIFY = 0x00000004,
            EX_TOPMOST = 0x00000008,
            EX_ACCEPTFILES = 0x00000010,
            EX_TRANSPARENT = 0x00000020,
            EX_MDICHILD = 0x00000040,
            EX_TOOLWINDOW = 0x00000080,
            EX_WINDOWEDGE = 0x00000100,
            EX_CLIENTEDGE = 0x00000200,
            EX_CONTEXTHELP = 0x00000400,
            EX_RIGHT = 0x00001000,
            EX_LEFT = 0x00000000,
            EX_RTLREADING = 0x00002000,
            EX_LTRREADING = 0x00000000,
            EX_LEFTSCROLLBAR = 0x00004000,
            EX_RIGHTSCROLLBAR = 0x00000000,
            EX_CONTROLPARENT = 0x00010000,
            EX_STATICEDGE = 0x00020000,
            EX_APPWINDOW = 0x00040000,
            /// <summary>
            /// WINDOWEDGE 0x00000100 | CLIENTEDGE 0x00000200 = 0x00000300.
            /// </summary>
            EX_OVERLAPPEDWINDOW = 0x00000300,
            /// <summary>
            /// WINDOWEDGE 0x00000100 | TOOLWINDOW 0x00000080 | TOPMOST 0x00000008 = 0x00000188.
            /// </summary>
            EX_PALETTEWINDOW = 0x00000188,
            EX_LAYERED = 0x00080000,
            EX_NOINHERITLAYOUT = 0x00100000,
            EX_LAYOUTRTL = 0x00400000,
            EX_COMPOSITED = 0x02000000,
            EX_NOACTIVATE = 0x08000000
        }

        /// <summary>
        /// Extended style flags for the dwExStyle parameter of both CreateWindowEx delegates. The
        /// values match the EX_ members of WindowStyles.
        /// </summary>
        [Flags]
        public enum WindowStylesEx : uint
        {
            WS_EX_ACCEPTFILES = 0x00000010,
            WS_EX_APPWINDOW = 0x00040000,
            WS_EX_CLIENTEDGE = 0x00000200,
            WS_EX_COMPOSITED = 0x02000000,
            WS_EX_CONTEXTHELP = 0x00000400,
            WS_EX_CONTROLPARENT = 0x00010000,
            WS_EX_DLGMODALFRAME = 0x00000001,
            WS_EX_LAYERED = 0x00080000,
            WS_EX_LAYOUTRTL = 0x00400000,
            /// <summary>
            /// WS_EX_LEFT, WS_EX_LTRREADING and WS_EX_RIGHTSCROLLBAR are 0, so a HasFlag test with
            /// any of them always succeeds.
            /// </summary>
            WS_EX_LEFT = 0x00000000,
            WS_EX_LEFTSCROLLBAR = 0x00004000,
            WS_EX_LTRREADING = 0x00000000,
            WS_EX_MDICHILD = 0x00000040,
            WS_EX_NOACTIVATE = 0x08000000,
            WS_EX_NOINHERITLAYOUT = 0x00100000,
            WS_EX_NOPARENTNOTIFY = 0x00000004,
            /// <summary>
            /// WS_EX_WINDOWEDGE 0x100 | WS_EX_CLIENTEDGE 0x200 = 0x300.
            /// </summary>
            WS_EX_OVERLAPPEDWINDOW = 0x00000300,
            /// <summary>
            /// WS_EX_WINDOWEDGE 0x100 | WS_EX_TOOLWINDOW 0x80 | WS_EX_TOPMOST 0x8 = 0x188.
            /// </summary>
            WS_EX_PALETTEWINDOW = 0x00000188,
            WS_EX_RIGHT = 0x00001000,
            WS_EX_RIGHTSCROLLBAR = 0x00000000,
            WS_EX_RTLREADING = 0x00002000,
            WS_EX_STATICEDGE = 0x00020000,
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_TOPMOST = 0x00000008,
            WS_EX_TRANSPARENT = 0x00000020,
            WS_EX_WINDOWEDGE = 0x00000100
        }
    }
}
