using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Allabex.DiagnosticTools.Win.UserGdiMonitor
{
    /// <summary>
    /// Класс предоставляет инструменты для установки пользовательских хуков для функций, предоставляемых библиотекой функций GDI,
    /// для получения стека вызова функции и других полезных сведений.  </summary>
    public static class GdiHookTool
    {
        /// <summary>
        /// Хук на функцию CreateFontA, которая определяет шрифт по заданным характеристикам.</summary>
        private static WinApiHook _createFontAHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateFontA.</summary>
        private static CreateFontAFunction _delegateCreateFontA;

        /// <summary>
        /// Хук на функцию CreateFontW, которая определяет шрифт по заданным характеристикам.</summary>
        private static WinApiHook _createFontWHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateFontW.</summary>
        private static CreateFontWFunction _delegateCreateFontW;

        /// <summary>
        /// Хук на функцию CreateFontIndirectA, которая определяет шрифт с заданными характеристиками.</summary>
        private static WinApiHook _createFontIndirectAHook;
        
        /// <summary>
        /// Делегат, указывающий на функцию CreateFontIndirectA.</summary>
        private static CreateFontIndirectAFunction _delegateCreateFontIndirectA;

        /// <summary>
        /// Хук на функцию CreateFontIndirectW, которая определяет шрифт с заданными характеристиками.</summary>
        private static WinApiHook _createFontIndirectWHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateFontIndirectW.</summary>
        private static CreateFontIndirectWFunction _delegateCreateFontIndirectW;

        /// <summary>
        /// Хук на функцию CreatePen, которая создает перо с заданными характеристиками.</summary>
        private static WinApiHook _createPenHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreatePen.</summary>
        private static CreatePenFunction _delegateCreatePen;
        
        /// <summary>
        /// Хук на функцию CreatePenIndirect, которая создает перо с заданными характеристиками.</summary>
        private static WinApiHook _createPenIndirectHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreatePenIndirect.</summary>
        private static CreatePenIndirectFunction _delegateCreatePenIndirect;

        /// <summary>
        /// Хук на функцию ExtCreatePen, которая создает перо с заданными характеристиками.</summary>
        private static WinApiHook _extCreatePenHook;

        /// <summary>
        /// Делегат, указывающий на функцию ExtCreatePen.</summary>
        private static ExtCreatePenFunction _delegateExtCreatePen;

        /// <summary>
        /// Хук на функцию CreateBitmap, которая создает растровое изображение исходя из заданных сведений.</summary>
        private static WinApiHook _createBitmapHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateBitmap.</summary>
        private static CreateBitmapFunction _delegateCreateBitmap;

        /// <summary>
        /// Хук на функцию CreateBitmapIndirect, которая создает растровое изображение исходя из заданных сведений
        /// с помощью структуры BITMAP.</summary>
        private static WinApiHook _createBitmapIndirectHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateBitmapIndirect.</summary>
        private static CreateBitmapIndirectFunction _delegateCreateBitmapIndirect;

        /// <summary>
        /// Хук на функцию CreateCompatibleBitmap, которая создает растровое изображение, совместимое с устройством,
        /// у которого контекст устройства заранее определен.  </summary>
        private static WinApiHook _createCompatibleBitmapHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateCompatibleBitmap.</summary>
        private static CreateCompatibleBitmapFunction _delegateCreateCompatibleBitmap;

        /// <summary>
        /// Хук на функцию CreateDiBitmap, которая создает растровое изображение, зависящее от устройства,
        /// из независимых от устройства данных.  </summary>
        private static WinApiHook _createDiBitmapHook;
        
        /// <summary>
        /// Делегат, указывающий на функцию CreateDiBitmap.</summary>
        private static CreateDiBitmapFunction _delegateCreateDiBitmap;
        
        /// <summary>
        /// Хук на функцию CreateDiscardableBitmap, которая создает растровое изображение, выбираемое на заданном контексте
        /// устройства.  </summary>
        private static WinApiHook _createDiscardableBitmapHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateDiscardableBitmap.</summary>
        private static CreateDiscardableBitmapFunction _delegateDiscardableBitmap;

        /// <summary>
        /// Хук на функцию CreateBrushIndirect, которая создает логическую кисть.  </summary>
        private static WinApiHook _createBrushIndirectHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateBrushIndirect.</summary>
        private static CreateBrushIndirectFunction _delegateCreateBrushIndirect;

        /// <summary>
        /// Хук на функцию CreateDibPatternBrush, которая создает логическую кисть,
        /// соответствующую определенному независимому от устройства битовому набору.  </summary>
        private static WinApiHook _createDibPatternBrushHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateDibPatternBrush.</summary>
        private static CreateDibPatternBrushFunction _delegateCreateDibPatternBrush;

        /// <summary>
        /// Хук на функцию CreateDibPatternBrushPt, которая использует структуру пакетируемой сущности DIB
        /// для создания кисти, соответствующей указанной структуре BITMAPINFO, содержащей независимый
        /// от устройства битовый набор.  </summary>
        private static WinApiHook _createDibPatternBrushPtHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateDibPatternBrushPt.</summary>
        private static CreateDibPatternBrushPtFunction _delegateCreateDibPatternBrushPt;

        /// <summary>
        /// Хук на функцию CreateHatchBrush, которая создает кисть, которая закрашивает полосы с прямоугольным штриховым рисунком.  </summary>
        private static WinApiHook _createHatchBrushHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateHatchBrush.</summary>
        private static CreateHatchBrushFunction _delegateCreateHatchBrush;

        /// <summary>
        /// Хук на функцию CreatePatternBrush, которая создает кисть с образцом точно указанного растрового изображения.  </summary>
        private static WinApiHook _createPatternBrushHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreatePatternBrush.</summary>
        private static CreatePatternBrushFunction _delegateCreatePatternBrush;

        /// <summary>
        /// Хук на функцию CreateSolidBrush, которая создает логическую кисть заданного сплошного цвета.  </summary>
        private static WinApiHook _createSolidBrushHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateSolidBrush.</summary>
        private static CreateSolidBrushFunction _delegateCreateSolidBrush;

        /// <summary>
        /// Хук на функцию CreateDCA, которая создает контекст устройства для выбранного устройства, используя указанное
        /// имя как ANSI 8-битную строку. </summary>
        private static WinApiHook _createDcaHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateDCA.</summary>
        private static CreateDcaFunction _delegateCreateDca;

        /// <summary>
        /// Хук на функцию CreateDCW, которая создает контекст устройства для выбранного устройства, используя указанное имя как строку Юникода. </summary>
        private static WinApiHook _createDcwHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateDCW.</summary>
        private static CreateDcwFunction _delegateCreateDcw;

        /// <summary>
        /// Хук на функцию ReleaseDC, которая освобождает контекст устройства, делая его доступным для использования другими
        /// приложениями.  </summary>
        private static WinApiHook _releaseDcHook;

        /// <summary>
        /// Делегат, указывающий на функцию ReleaseDC.</summary>
        private static ReleaseDcFunction _delegateReleaseDc;

        /// <summary>
        /// Хук на функцию CreateEnhMetaFileA, которая создает расширенный контекст устройства метафайла для записи расширенного метафайла
        /// на диск.  </summary>
        private static WinApiHook _createEnhMetaFileAHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateEnhMetaFileA.</summary>
        private static CreateEnhMetaFileAFunction _delegateCreateEnhMetaFileA;

        /// <summary>
        /// Хук на функцию CreateEnhMetaFileW, которая создает расширенный контекст устройства метафайла для записи расширенного метафайла
        /// на диск, используя строку Юникода для указания имени файла.  </summary>
        private static WinApiHook _createEnhMetaFileWHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateEnhMetaFileW.</summary>
        private static CreateEnhMetaFileWFunction _delegateCreateEnhMetaFileW;

        /// <summary>
        /// Хук на функцию DeleteEnhMetaFile, которая удаляет расширенный контекст устройства метафайла или расширенный метафайл из памяти.  </summary>
        private static WinApiHook _deleteEnhMetaFileHook;

        /// <summary>
        /// Делегат, указывающий на функцию DeleteEnhMetaFile.</summary>
        private static DeleteEnhMetaFileFunction _delegateDeleteEnhMetaFile;

        /// <summary>
        /// Хук на функцию CloseEnhMetaFile, которая закрывает контекст устройства расширенного метафайла и возвращает дескриптор,
        /// который идентифицирует расширенный метафайл. </summary>
        private static WinApiHook _closeEnhMetaFileHook;

        /// <summary>
        /// Делегат, указывающий на функцию CloseEnhMetaFile.</summary>
        private static CloseEnhMetaFileFunction _delegateCloseEnhMetaFile;

        /// <summary>
        /// Хук на функцию CreateCompatibleDC, которая создает контекст устройства в памяти, совместимый с указанным устройством.  </summary>
        private static WinApiHook _createCompatibleDCHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateCompatibleDC.</summary>
        private static CreateCompatibleDcFunction _delegateCreateCompatibleDcHook;

        /// <summary>
        /// Хук на функцию DeleteDC, которая удаляет указанный контекст устройства (DC).  </summary>
        private static WinApiHook _deleteDCHook;

        /// <summary>
        /// Делегат, указывающий на функцию DeleteDC.</summary>
        private static DeleteDCFunction _delegateDeleteDC;

        /// <summary>
        /// Хук на функцию CreateMetaFileA, которая создает контекст устройства в памяти для записи метафайла.  </summary>
        private static WinApiHook _createMetaFileAHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateMetaFileA.</summary>
        private static CreateMetaFileAFunction _delegateCreateMetaFileAHook;

        /// <summary>
        /// Хук на функцию CreateMetaFileW, которая создает контекст устройства в памяти для записи метафайла.  </summary>
        private static WinApiHook _createMetaFileWHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateMetaFileW.</summary>
        private static CreateMetaFileWFunction _delegateCreateMetaFileWHook;

        /// <summary>
        /// Хук на функцию DeleteMetaFile, которая удаляет метафайл стандартного формата Windows с диска или памяти.  </summary>
        private static WinApiHook _deleteMetaFileHook;

        /// <summary>
        /// Делегат, указывающий на функцию DeleteMetaFile.</summary>
        private static DeleteMetaFileFunction _delegateDeleteMetaFile;

        /// <summary>
        /// Хук на функцию CreatePalette, которая создает логическую палитру.  </summary>
        private static WinApiHook _createPaletteHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreatePalette.</summary>
        private static CreatePaletteFunction _delegateCreatePalette;

        /// <summary>
        /// Хук на функцию CreateEllipticRgn, которая создает эллиптическую область. </summary>
        private static WinApiHook _createEllipticRgnHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateEllipticRgn.</summary>
        private static CreateEllipticRgnFunction _delegateCreateEllipticRgn;

        /// <summary>
        /// Хук на функцию CreateEllipticRgnIndirect, которая создает эллиптическую область. </summary>
        private static WinApiHook _createEllipticRgnIndirectHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateEllipticRgnIndirect.</summary>
        private static CreateEllipticRgnIndirectFunction _delegateCreateEllipticRgnIndirect;

        /// <summary>
        /// Хук на функцию CreatePolygonRgn, которая создает Многоугольную область.  </summary>
        private static WinApiHook _createPolygonRgnHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreatePolygonRgn.</summary>
        private static CreatePolygonRgnFunction _delegateCreatePolygonRgn;

        /// <summary>
        /// Хук на функцию CreatePolyPolygonRgn, которая создает область, состоящую из ряда закрытых полигонов.  </summary>
        private static WinApiHook _createPolyPolygonRgnHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreatePolyPolygonRgn.</summary>
        private static CreatePolyPolygonRgnFunction _delegateCreatePolyPolygonRgn;

        /// <summary>
        /// Хук на функцию CreateRectRgn, которая создает прямоугольную область.  </summary>
        private static WinApiHook _createRectRgnHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateRectRgn.</summary>
        private static CreateRectRgnFunction _delegateCreateRectRgn;

        /// <summary>
        /// Хук на функцию CreateRectRgnIndirect, которая создает прямоугольную область.  </summary>
        private static WinApiHook _createRectRgnIndirectHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateRectRgnIndirect.</summary>
        private static CreateRectRgnIndirectFunction _delegateCreateRectRgnIndirect;

        /// <summary>
        /// Хук на функцию CreateRoundRectRgn, которая создает область округленного прямоугольника.  </summary>
        private static WinApiHook _createRoundRectRgnHook;

        /// <summary>
        /// Делегат, указывающий на функцию CreateRoundRectRgn.</summary>
        private static CreateRoundRectRgnFunction _delegateCreateRoundRectRgn;

        /// <summary>
        /// Хук на функцию ExtCreateRegion, которая использует матричное уравнение для создания области.  </summary>
        private static WinApiHook _extCreateRegionHook;

        /// <summary>
        /// Делегат, указывающий на функцию ExtCreateRegion.</summary>
        private static ExtCreateRegionFunction _delegateExtCreateRegion;

        /// <summary>
        /// Хук на функцию PathToRegion, которая создает область из пути, выбранного в контексте указанного устройства.  </summary>
        private static WinApiHook _pathToRegionHook;

        /// <summary>
        /// Делегат, указывающий на функцию PathToRegion.</summary>
        private static PathToRegionFunction _delegatePathToRegion;
        
        /// <summary>
        /// Хук на функцию DeleteObject, которая удаляет логическое перо, кисть, шрифт, растровое изображение, регион или
        /// палитру, освобождая все связанные с объектом системные ресурсы.  </summary>
        private static WinApiHook _deleteObjectHook;

        /// <summary>
        /// Делегат, указывающий на функцию DeleteObject.</summary>
        private static DeleteObjectFunction _delegateDeleteObject;

        /// <summary>
        /// Возвращает тип указанного GDI объекта .</summary>
        /// <param name="handle"> 
        /// Дескриптор для объекта GDI.</param>
        /// <returns>
        /// Тип указанного GDI объекта.
        /// Значением может быть:
        /// OBJ_PEN (1) Объект пера;
        /// OBJ_BRUSH (2) Объект кисти;
        /// OBJ_DC (3) Контекст устройства;
        /// OBJ_METADC (4) Контекст устройства метафайла;
        /// OBJ_PAL (5) Объект палитры;
        /// OBJ_FONT (6) Объект шрифта;
        /// OBJ_BITMAP (7) Объект растрового изображения;
        /// OBJ_REGION (8) Объект региона;
        /// OBJ_METAFILE (9) Файл метафайла;
        /// OBJ_MEMDS (10) Контекст устройства памяти;
        /// OBJ_EXTPEN (11) Объект расширенного пера;
        /// OBJ_ENHMETADC (12) Разширенный контекст устройства метафайла;
        /// OBJ_ENHMETAFILE (13) Разширенный формат метафайла.</returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetObjectType(IntPtr handle);

        /// <summary>
        /// Коллекция пар объект GDI и список стеков вызовов.</summary>
        public static Dictionary<IntPtr, List<GdiData>> Collector { get; private set; }

        /// <summary>
        /// Статический конструктор.</summary>
        static GdiHookTool()
        {
            // Monitoring starts switched off until Install is called.
            Installed = false;
            // Collector is created once here. Install clears it and FinallyChecking replaces it,
            // so it is never null.
            Collector = new Dictionary<IntPtr, List<GdiData>>();
        }

        #region Public members

        /// <summary>
        /// Возвращает признак того установлены ли хуки на GDI функции или нет.</summary>
        public static bool Installed { get; private set; }

#pragma warning disable

        /// <summary>
        /// Устанавливает хуки на GDI функции.</summary>
        public static void Install()
        {
            // Data from any earlier session is discarded, so a report only covers objects created
            // after this Install.
            Clear();
            FontHooksInstall();
            PenHooksInstall();
            BitmapHooksInstall();
            BrushHooksInstall();
            DcHooksInstall();
            EnhancedMetafileHooksInstall();
            MemoryDcHooksInstall();
            DeleteObjectHooksInstall();
            MetaFileHooksInstall();
            PaletteHooksInstall();
            RegionHooksInstall();
            // Set only after every group of hooks has been installed. If one group throws,
            // Installed stays false even though the earlier groups are already active.
            Installed = true;
        }

        /// <summary>
        /// Снимает хуки с GDI функций.</summary>
        public static void Uninstall()
        {
            // The groups are removed in the same order as they were installed.
            FontHooksUninstall();
            PenHooksUninstall();
            BitmapHooksUninstall();
            BrushHooksUninstall();
            DcHooksUninstall();
            EnhancedMetafileHooksUninstall();
            MemoryDcHooksUninstall();
            DeleteObjectHooksUninstall();
            MetaFileHooksUninstall();
            PaletteHooksUninstall();
            RegionHooksUninstall();
            // Runs after every hook has been removed so that no hook can change Collector while it
            // is being scanned and replaced.
            FinallyChecking();
            // Set last, so Installed stays true until the hooks are gone and the report has been
            // built.
            Installed = false;
        }
#pragma warning restore

        #endregion

        #region Service members

        /// <summary>
        /// Производит финальную проверку информации на сбор.</summary>
        private static void FinallyChecking()
        {
            // Builds a fresh dictionary holding only the handles that the system still reports as
            // live GDI objects. What remains after Uninstall is the set of objects created while
            // monitoring and not released, which is the leak report.
            var source = new Dictionary<IntPtr, List<GdiData>>();
            if (Collector.Count > 0)
            {
                foreach (var ptr in Collector.Keys)
                {
                    // Handles that were released without passing through a hooked release function
                    // are filtered out here, because GetObjectType returns 0 for them.
                    if (IsValid(ptr))
                    {
                        foreach (var value in Collector[ptr])
                        {
                            // Every recorded creation for a surviving handle is kept, so one
                            // handle can carry several stacks if its value was issued more than
                            // once.
                            if (source.ContainsKey(ptr))
                            {
                                source[ptr].Add(value);
                            }
                            else
                            {
                                source.Add(ptr, new List<GdiData>{ value });
                            }
                        }
                    }
                }
            }

            // Replaces the collection instead of editing it, because entries cannot be removed
            // from a dictionary while its keys are being enumerated.
            Collector = source;
        }

        /// <summary>
        /// Возвращает признак того является ли указатель GDI объектом или нет.</summary>
        /// <param name="ptr">
        /// Указатель на GDI объект.</param>
        /// <returns>
        /// Признак того является ли указатель GDI объектом или нет.</returns>
        private static bool IsValid(IntPtr ptr)
        {
            // GetObjectType returns 0 for a handle that is no longer a GDI object. Any positive
            // value, OBJ_PEN (1) through OBJ_ENHMETAFILE (13), counts as live.
            return GetObjectType(ptr) > 0;
        }

        /// <summary>
        /// Очищает хранилище данных на сбор.</summary>
        private static void Clear()
        {
            Collector.Clear();
        }
        #endregion

        #region Fonts

        #region Hooked functions signatures

        /// <summary>
        /// The delegate signatures must match the native parameter order and sizes. The hooks pass
        /// these arguments unchanged to the real function.
        /// </summary>
        private delegate IntPtr CreateFontAFunction(
            int nHeight,
            int nWidth,
            int nEscapement,
            int nOrientation,
            int fnWeight,
            uint fdwItalic,
            uint fdwUnderline,
            uint fdwStrikeOut,
            uint fdwCharSet,
            uint fdwOutputPrecision,
            uint fdwClipPrecision,
            uint fdwQuality,
            uint fdwPitchAndFamily,
            string lpszFace);

        private delegate IntPtr CreateFontWFunction(
            int nHeight,
            int nWidth,
            int nEscapement,
            int nOrientation,
            int fnWeight,
            uint fdwItalic,
            uint fdwUnderline,
            uint fdwStrikeOut,
            uint fdwCharSet,
            uint fdwOutputPrecision,
            uint fdwClipPrecision,
            uint fdwQuality,
            uint fdwPitchAndFamily,
            [MarshalAs(UnmanagedType.LPWStr)] string lpszFace);

        private delegate IntPtr CreateFontIndirectAFunction(IntPtr lplf);

        private delegate IntPtr CreateFontIndirectWFunction(Logfont lplf);

        #endregion

        #region Structures

        /// <summary>
        /// Declared as a class, so the structure is passed to the native function by reference
        /// rather than copied by value. The layout must stay field-for-field in the native order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class Logfont
        {
            private const int LfFacesize = 32;
            private int lfHeight;
            private int lfWidth;
            private int lfEscapement;
            private int lfOrientation;
            private int lfWeight;
            private byte lfItalic;
            private byte lfUnderline;
            private byte lfStrikeOut;
            private byte lfCharSet;
            private byte lfOutPrecision;
            private byte lfClipPrecision;
            private byte lfQuality;
            private byte lfPitchAndFamily;

            /// <summary>
            /// The face name is marshalled inline as a fixed buffer of LfFacesize (32) characters.
            /// The character width follows CharSet.Auto.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LfFacesize)]
            private string lfFaceName;
        }

        #endregion

        #region Static members

        private static IntPtr CreateFontAHook (
            int nHeight,
            int nWidth,
            int nEscapement,
            int nOrientation,
            int fnWeight,
            uint fdwItalic,
            uint fdwUnderline,
            uint fdwStrikeOut,
            uint fdwCharSet,
            uint fdwOutputPrecision,
            uint fdwClipPrecision,
            uint fdwQuality,
            uint fdwPitchAndFamily,
            string lpszFace)
        {
            // Every hook below follows the same order. It takes itself off, calls the real
            // function through Invoke, records or removes the handle, and puts itself back.
            // Without the uninstall, Invoke would land back in this method and recurse. Creations
            // made by other code while the hook is off are not recorded.
            _createFontAHook.Uninstall();
            var result = (IntPtr)_createFontAHook.Invoke(nHeight, nWidth, nEscapement, nOrientation, fnWeight, fdwItalic,
                fdwUnderline, fdwStrikeOut, fdwCharSet, fdwOutputPrecision, fdwClipPrecision, fdwQuality,
                fdwPitchAndFamily, lpszFace);
            // The record is made after the real call, because the handle only exists once the
            // function has returned it. The result is stored as returned, without checking it.
            PushPointerInfo(result, GdiObjectType.Font);
            // Reinstalled before returning so that the next creation call is intercepted again.
            _createFontAHook.Install();
            return result;
        }

        private static IntPtr CreateFontWHook(
            int nHeight,
            int nWidth,
            int nEscapement,
            int nOrientation,
            int fnWeight,
            uint fdwItalic,
            uint fdwUnderline,
            uint fdwStrikeOut,
            uint fdwCharSet,
            uint fdwOutputPrecision,
            uint fdwClipPrecision,
            uint fdwQuality,
            uint fdwPitchAndFamily,
            string lpszFace)
        {
            _createFontWHook.Uninstall();
            var result = (IntPtr)_createFontWHook.Invoke(nHeight, nWidth, nEscapement, nOrientation, fnWeight, fdwItalic,
                fdwUnderline, fdwStrikeOut, fdwCharSet, fdwOutputPrecision, fdwClipPrecision, fdwQuality,
                fdwPitchAndFamily, lpszFace);
            PushPointerInfo(result, GdiObjectType.Font);
            _createFontWHook.Install();
            return result;
        }

        private static IntPtr CreateFontIndirectAHook(IntPtr lplf)
        {
            _createFontIndirectAHook.Uninstall();
            var result = (IntPtr)_createFontIndirectAHook.Invoke(lplf);
            // Fonts from every creation function are recorded under the same Font kind.
            PushPointerInfo(result, GdiObjectType.Font);
            _createFontIndirectAHook.Install();
            return result;
        }

        private static IntPtr CreateFontIndirectWHook(Logfont lplf)
        {
            _createFontIndirectWHook.Uninstall();
            var result = (IntPtr)_createFontIndirectWHook.Invoke(lplf);
            PushPointerInfo(result, GdiObjectType.Font);
            _createFontIndirectWHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие определенные логические шрифты.</summary>
        private static void FontHooksInstall()
        {
            // Создает логический шрифт, который имеет определенную высоту, ширину, угол наклона строки,
            // угол наклона основания символов, толщину, характер (прямые либо курсивные) и очертания.
            _delegateCreateFontA = CreateFontAHook;
            _createFontAHook = new GdiHook("CreateFontA", _delegateCreateFontA);
            _createFontAHook.Install();

            // Создает логический шрифт, который имеет определенную высоту, ширину, угол наклона строки,
            // угол наклона основания символов, толщину, характер (прямые либо курсивные) и очертания.
            // Эта версия использует строки Unicode. 
            _delegateCreateFontW = CreateFontWHook;
            _createFontWHook = new GdiHook("CreateFontW", _delegateCreateFontW);
            _createFontWHook.Install();

            // Создает логический шрифт, который имеет определенную высоту, ширину, угол наклона строки,
            // угол наклона основания символов, толщину, характер (прямые либо курсивные) и очертания.
            _delegateCreateFontIndirectA = CreateFontIndirectAHook;
            _createFontIndirectAHook = new GdiHook("CreateFontIndirectA", _delegateCreateFontIndirectA);
            _createFontIndirectAHook.Install();

            // Создает логический шрифт, который имеет определенную высоту, ширину, угол наклона строки,
            // угол наклона основания символов, толщину, характер (прямые либо курсивные) и очертания.
            _delegateCreateFontIndirectW = CreateFontIndirectWHook;
            _createFontIndirectWHook = new GdiHook("CreateFontIndirectW", _delegateCreateFontIndirectW);
            _createFontIndirectWHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих определенные логические шрифты.</summary>
        private static void FontHooksUninstall()
        {
            _createFontAHook.Uninstall();
            _delegateCreateFontA = null;
            _createFontAHook = null;
            _createFontWHook.Uninstall();
            _delegateCreateFontW = null;
            _createFontWHook = null;
            _createFontIndirectAHook.Uninstall();
            _delegateCreateFontIndirectA = null;
            _createFontIndirectAHook = null;
            _createFontIndirectWHook.Uninstall();
            _delegateCreateFontIndirectW = null;
            _createFontIndirectWHook = null;
        }

        #endregion

        #endregion

        #region Pens

        #region Hooked functions signatures
        private delegate IntPtr CreatePenFunction(PenStyle fnPenStyle, int nWidth, uint crColor);

        private delegate IntPtr CreatePenIndirectFunction(ref LOGPEN logpen);

        private delegate IntPtr ExtCreatePenFunction(uint dwPenStyle, uint dwWidth, ref LOGBRUSH lplb,
            uint dwStyleCount, uint[] lpStyle);

        #endregion

        #region Enums

        private enum PenStyle
        {
            PS_SOLID = 0,
            PS_DASH = 1,
            PS_DOT = 2,
            PS_DASHDOT = 3,
            PS_DASHDOTDOT = 4,
            PS_NULL = 5,
            PS_INSIDEFRAME = 6,
            PS_USERSTYLE = 7,
            PS_ALTERNATE = 8,
            /// <summary>
            /// The mask values split one style word into parts. The low 4 bits hold the line style,
            /// bits 8 to 11 the end cap, bits 12 to 15 the join, and bits 16 to 19 the pen type.
            /// For example, PS_GEOMETRIC | PS_ENDCAP_FLAT | PS_DASH equals 0x00010201.
            /// </summary>
            PS_STYLE_MASK = 0x0000000F,
            /// <summary>
            /// Several members share the value 0, because the default option in each group is
            /// encoded as zero.
            /// </summary>
            PS_ENDCAP_ROUND = 0x00000000,
            PS_ENDCAP_SQUARE = 0x00000100,
            PS_ENDCAP_FLAT = 0x00000200,
            PS_ENDCAP_MASK = 0x00000F00,
            PS_JOIN_ROUND = 0x00000000,
            PS_JOIN_BEVEL = 0x00001000,
            PS_JOIN_MITER = 0x00002000,
            PS_JOIN_MASK = 0x0000F000,
            PS_COSMETIC = 0x00000000,
            PS_GEOMETRIC = 0x00010000,
            PS_TYPE_MASK = 0x000F0000
        }

        #endregion

        #region Static members

        private static IntPtr CreatePenHook(PenStyle fnPenStyle, int nWidth, uint crColor)
        {
            _createPenHook.Uninstall();
            var result = (IntPtr)_createPenHook.Invoke(fnPenStyle, nWidth, crColor);
            // Pens from all three creation functions share the Pen kind, and DeleteObject removes
            // them.
            PushPointerInfo(result, GdiObjectType.Pen);
            _createPenHook.Install();
            return result;
        }

        private static IntPtr CreatePenIndirectHook(ref LOGPEN logpen)
        {
            _createPenIndirectHook.Uninstall();
            var result = (IntPtr)_createPenIndirectHook.Invoke(logpen);
            PushPointerInfo(result, GdiObjectType.Pen);
            _createPenIndirectHook.Install();
            return result;
        }

        private static IntPtr ExtCreatePenHook(uint dwPenStyle, uint dwWidth, ref LOGBRUSH lplb,
            uint dwStyleCount, uint[] lpStyle)
        {
            _extCreatePenHook.Uninstall();
            var result = (IntPtr)_extCreatePenHook.Invoke(dwPenStyle, dwWidth, lplb, dwStyleCount, lpStyle);
            PushPointerInfo(result, GdiObjectType.Pen);
            _extCreatePenHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие пера.</summary>
        private static void PenHooksInstall()
        {
            // Создает стандартное цветное перо с заданным стилем, шириной и цветом.
            _delegateCreatePen = CreatePenHook;
            _createPenHook = new GdiHook("CreatePen", _delegateCreatePen);
            _createPenHook.Install();

            // Создает логическое косметическое перо со стилями, шириной и цветом, определенными в LOGPEN структуре.
            _delegateCreatePenIndirect = CreatePenIndirectHook;
            _createPenIndirectHook = new GdiHook("CreatePenIndirect", _delegateCreatePenIndirect);
            _createPenIndirectHook.Install();

            // Создает геометрическое перо, которое имеет указанные атрибуты обвода и шаблон обвода, определенные пользователем.
            _delegateExtCreatePen = ExtCreatePenHook;
            _extCreatePenHook = new GdiHook("ExtCreatePen", _delegateExtCreatePen);
            _extCreatePenHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих пера.</summary>
        private static void PenHooksUninstall()
        {
            _createPenHook.Uninstall();
            _delegateCreatePen = null;
            _createPenHook = null;
            _createPenIndirectHook.Uninstall();
            _delegateCreatePenIndirect = null;
            _createPenIndirectHook = null;
            _extCreatePenHook.Uninstall();
            _delegateExtCreatePen = null;
            _extCreatePenHook = null;
        }

        #endregion

        #region Structures

        private struct LOGPEN
        {
            // Pen style.
            private uint lopnStyle;

            // Pen width.
            private Point lopnWidth;

            // Pen color.
            private COLORREF lopnColor;
        }

        #endregion

        #endregion

        #region Bitmaps

        #region Hooked functions signatures
        private delegate IntPtr CreateBitmapFunction(int nWidth, int nHeight, uint cPlanes, uint cBitsPerPel,
            IntPtr lpvBits);

        private delegate IntPtr CreateBitmapIndirectFunction(IntPtr lpbm);

        private delegate IntPtr CreateCompatibleBitmapFunction(IntPtr hdc, int nWidth, int nHeight);

        private delegate IntPtr CreateDiBitmapFunction(IntPtr hdc, ref BITMAPINFOHEADER lpbmih, uint fdwInit,
            IntPtr lpbInit, ref BITMAPINFO lpbmi, uint fuUsage);

        private delegate IntPtr CreateDiscardableBitmapFunction(IntPtr hdc, int nWidth, int nHeight);

        #endregion

        #region Structures

        private struct BITMAPINFOHEADER
        {
            private uint biSize;
            private int biWidth;
            private int biHeight;
            private ushort biPlanes;
            private ushort biBitCount;
            private uint biCompression;
            private uint biSizeImage;
            private int biXPelsPerMeter;
            private int biYPelsPerMeter;
            private uint biClrUsed;
            private uint biClrImportant;

            void Init()
            {
                // biSize has to hold the structure's own size before the structure is handed to
                // the native API.
                biSize = (uint)Marshal.SizeOf(this);
            }
        }

        private struct BITMAP
        {
            private int Type;
            private int Width;
            private int Height;
            private int WidthBytes;
            private ushort Planes;
            private ushort BitsPixel;
            private IntPtr Bits;
        };

        /// <summary>
        /// Pack = 1 keeps the four bytes contiguous, so the structure occupies exactly 4 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct RGBQUAD
        {
            private byte rgbBlue;
            private byte rgbGreen;
            private byte rgbRed;
            private byte rgbReserved;
        }

        private struct BITMAPINFO
        {
            private BITMAPINFOHEADER bmiHeader;
            private RGBQUAD bmiColors;
        }
        #endregion

        #region Static members

        private static IntPtr CreateBitmapHook(int nWidth, int nHeight, uint cPlanes, uint cBitsPerPel,
            IntPtr lpvBits)
        {
            _createBitmapHook.Uninstall();
            var result = (IntPtr)_createBitmapHook.Invoke(nWidth, nHeight, cPlanes, cBitsPerPel, lpvBits);
            // Bitmaps are likewise removed from the collection through DeleteObject.
            PushPointerInfo(result, GdiObjectType.Bitmap);
            _createBitmapHook.Install();
            return result;
        }

        private static IntPtr CreateBitmapIndirectHook(IntPtr lpbm)
        {
            _createBitmapIndirectHook.Uninstall();
            var result = (IntPtr)_createBitmapIndirectHook.Invoke(lpbm);
            PushPointerInfo(result, GdiObjectType.Bitmap);
            _createBitmapIndirectHook.Install();
            return result;
        }

        private static IntPtr CreateCompatibleBitmapHook(IntPtr hdc, int nWidth, int nHeight)
        {
            _createCompatibleBitmapHook.Uninstall();
            var result = (IntPtr)_createCompatibleBitmapHook.Invoke(hdc, nWidth, nHeight);
            PushPointerInfo(result, GdiObjectType.Bitmap);
            _createCompatibleBitmapHook.Install();
            return result;
        }

        private static IntPtr CreateDiBitmapHook(IntPtr hdc, ref BITMAPINFOHEADER lpbmih, uint fdwInit,
            IntPtr lpbInit, ref BITMAPINFO lpbmi, uint fuUsage)
        {
            _createDiBitmapHook.Uninstall();
            var result = (IntPtr)_createDiBitmapHook.Invoke(hdc, lpbmih, fdwInit, lpbInit, lpbmi, fuUsage);
            PushPointerInfo(result, GdiObjectType.Bitmap);
            _createDiBitmapHook.Install();
            return result;
        }

        private static IntPtr CreateDiscardableBitmapHook(IntPtr hdc, int nWidth, int nHeight)
        {
            _createDiscardableBitmapHook.Uninstall();
            var result = (IntPtr)_createDiscardableBitmapHook.Invoke(hdc, nWidth, nHeight);
            PushPointerInfo(result, GdiObjectType.Bitmap);
            _createDiscardableBitmapHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие битовые наборы.</summary>
        private static void BitmapHooksInstall()
        {
            // Пользовательский вызов, который создает растровое изображение, заданное определенной шириной, высотой
            // и битом в формате структуры цвета.
            _delegateCreateBitmap = CreateBitmapHook;
            _createBitmapHook = new GdiHook("CreateBitmap", _delegateCreateBitmap);
            _createBitmapHook.Install();

            // Функция CreateBitmapIndirect создает растровое изображение исходя из BITMAP структуры.
            _delegateCreateBitmapIndirect = CreateBitmapIndirectHook;
            _createBitmapIndirectHook = new GdiHook("CreateBitmapIndirect", _delegateCreateBitmapIndirect);
            _createBitmapIndirectHook.Install();

            // Функция CreateCompatibleBitmap создает растровое изображение, которое совместимо с устройством,
            // который контекст устройства задан в параметрах функции.
            _delegateCreateCompatibleBitmap = CreateCompatibleBitmapHook;
            _createCompatibleBitmapHook = new GdiHook("CreateCompatibleBitmap", _delegateCreateCompatibleBitmap);
            _createCompatibleBitmapHook.Install();

            // Функция CreateDIBitmap создает растровое изображение, зависимое от устройства, из независимых от 
            // устройства растровых данных, заданных определенным форматом bitmap, и инициализирует растровое изображение,
            // используя заданные данные. 
            _delegateCreateDiBitmap = CreateDiBitmapHook;
            _createDiBitmapHook = new GdiHook("CreateDIBitmap", _delegateCreateDiBitmap);
            _createDiBitmapHook.Install();

            // Функция CreateDiscardableBitmap создает растровое изображение,
            // который можно выбрать в заданном контексте устройства.
            _delegateDiscardableBitmap = CreateDiscardableBitmapHook;
            _createDiscardableBitmapHook = new GdiHook("CreateDiscardableBitmap", _delegateDiscardableBitmap);
            _createDiscardableBitmapHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих битовые наборы.</summary>
        private static void BitmapHooksUninstall()
        {
            // All hooks in the group are removed first, and the references are dropped afterwards.
            _createBitmapHook.Uninstall();
            _createBitmapIndirectHook.Uninstall();
            _createCompatibleBitmapHook.Uninstall();
            _createDiBitmapHook.Uninstall();
            _createDiscardableBitmapHook.Uninstall();

            _delegateCreateBitmap = null;
            _createBitmapHook = null;
            _delegateCreateBitmapIndirect = null;
            _createBitmapIndirectHook = null;
            _delegateCreateCompatibleBitmap = null;
            _createCompatibleBitmapHook = null;
            _delegateCreateDiBitmap = null;
            _createDiBitmapHook = null;
            _delegateDiscardableBitmap = null;
            _createDiscardableBitmapHook = null;
        }

        #endregion

        #endregion

        #region Brushes

        #region Harded functions signatures        

        private delegate IntPtr CreateBrushIndirectFunction(LOGBRUSH lplb);

        private delegate IntPtr CreateDibPatternBrushFunction(IntPtr hglbDibPacked, uint fuColorSpec);

        private delegate IntPtr CreateDibPatternBrushPtFunction(IntPtr lpPackedDib, uint iUsage);

        private delegate IntPtr CreateHatchBrushFunction(int fnStyle, COLORREF clrref);

        private delegate IntPtr CreatePatternBrushFunction(IntPtr hbmp);

        private delegate IntPtr CreateSolidBrushFunction(IntPtr crColor);

        #endregion

        #region Structures

        private struct LOGBRUSH
        {
            private uint lbStyle;
            private COLORREF lbColor;
            private IntPtr lbHatch;
        }
        private struct COLORREF
        {
            private byte R;
            private byte G;
            private byte B;
            private byte Reserved;
        }
        #endregion

        #region Static members

        private static IntPtr CreateBrushIndirectHook(LOGBRUSH lplb)
        {
            _createBrushIndirectHook.Uninstall();
            var result = (IntPtr)_createBrushIndirectHook.Invoke(lplb);
            // Brushes are likewise removed from the collection through DeleteObject.
            PushPointerInfo(result, GdiObjectType.Brush);
            _createBrushIndirectHook.Install();
            return result;
        }

        private static IntPtr CreateDibPatternBrushHook(IntPtr hglbDibPacked, uint fuColorSpec)
        {
            _createDibPatternBrushHook.Uninstall();
            var result = (IntPtr)_createDibPatternBrushHook.Invoke(hglbDibPacked, fuColorSpec);
            PushPointerInfo(result, GdiObjectType.Brush);
            _createDibPatternBrushHook.Install();
            return result;
        }

        private static IntPtr CreateDibPatternBrushPtHook(IntPtr lpPackedDib, uint iUsage)
        {
            _createDibPatternBrushPtHook.Uninstall();
            var result = (IntPtr)_createDibPatternBrushPtHook.Invoke(lpPackedDib, iUsage);
            PushPointerInfo(result, GdiObjectType.Brush);
            _createDibPatternBrushPtHook.Install();
            return result;
        }

        private static IntPtr CreateHatchBrushHook(int fnStyle, COLORREF clrref)
        {
            _createHatchBrushHook.Uninstall();
            var result = (IntPtr)_createHatchBrushHook.Invoke(fnStyle, clrref);
            PushPointerInfo(result, GdiObjectType.Brush);
            _createHatchBrushHook.Install();
            return result;
        }

        private static IntPtr CreatePatternBrushHook(IntPtr hbmp)
        {
            _createPatternBrushHook.Uninstall();
            var result = (IntPtr)_createPatternBrushHook.Invoke(hbmp);
            PushPointerInfo(result, GdiObjectType.Brush);
            _createPatternBrushHook.Install();
            return result;
        }

        private static IntPtr CreateSolidBrushHook(IntPtr crColor)
        {
            _createSolidBrushHook.Uninstall();
            var result = (IntPtr)_createSolidBrushHook.Invoke(crColor);
            PushPointerInfo(result, GdiObjectType.Brush);
            _createSolidBrushHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие кисти.</summary>
        private static void BrushHooksInstall()
        {
            // Функция CreateBrushIndirect создает логическую кисть, которая имеет заданные стилi, цвет
            // и штриховку, используя LOGBRUSH структуру, которая определяет кисть.
            _delegateCreateBrushIndirect = CreateBrushIndirectHook;
            _createBrushIndirectHook = new GdiHook("CreateBrushIndirect", _delegateCreateBrushIndirect);
            _createBrushIndirectHook.Install();

            // Функция CreateDIBPatternBrush создает логическую кисть, соответствующую заданному независимому
            // от устройства битовому набору структуры BITMAPINFO, который может использоваться для закраски
            // геометрических границ и внутренних областей геометрических фигур.
            _delegateCreateDibPatternBrush = CreateDibPatternBrushHook;
            _createDibPatternBrushHook = new GdiHook("CreateDIBPatternBrush", _delegateCreateDibPatternBrush);
            _createDibPatternBrushHook.Install();

            // Функция CreateDIBPatternBrushPt создает логическую кисть, соответствующую заданному независимому
            // от устройства битовому набору формата пакетированных сущностей, который может использоваться
            // для закраски геометрических границ и внутренних областей геометрических фигур
            _delegateCreateDibPatternBrushPt = CreateDibPatternBrushPtHook;
            _createDibPatternBrushPtHook = new GdiHook("CreateDIBPatternBrushPt", _delegateCreateDibPatternBrushPt);
            _createDibPatternBrushPtHook.Install();

            // Функция CreateHatchBrush создает кисть, которая закрашивает полосы с прямоугольным штриховым рисунком.
            _delegateCreateHatchBrush = CreateHatchBrushHook;
            _createHatchBrushHook = new GdiHook("CreateHatchBrush", _delegateCreateHatchBrush);
            _createHatchBrushHook.Install();

            // Функция CreatePatternBrush создает логическую кисть в виде закрашенного битового набора.
            _delegateCreatePatternBrush = CreatePatternBrushHook;
            _createPatternBrushHook = new GdiHook("CreatePatternBrush", _delegateCreatePatternBrush);
            _createPatternBrushHook.Install();

            // Функция CreateSolidBrush создает логическую кисть, которая имеет указанный сплошной цвет.
            _delegateCreateSolidBrush = CreateSolidBrushHook;
            _createSolidBrushHook = new GdiHook("CreateSolidBrush", _delegateCreateSolidBrush);
            _createSolidBrushHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих кисти.</summary>
        private static void BrushHooksUninstall()
        {
            _createBrushIndirectHook.Uninstall();
            _createDibPatternBrushHook.Uninstall();
            _createDibPatternBrushPtHook.Uninstall();
            _createHatchBrushHook.Uninstall();
            _createPatternBrushHook.Uninstall();
            _createSolidBrushHook.Uninstall();

            _delegateCreateBrushIndirect = null;
            _createBrushIndirectHook = null;
            _delegateCreateDibPatternBrush = null;
            _createDibPatternBrushHook = null;
            _delegateCreateDibPatternBrushPt = null;
            _createDibPatternBrushPtHook = null;
            _delegateCreateHatchBrush = null;
            _createHatchBrushHook = null;
            _delegateCreatePatternBrush = null;
            _createPatternBrushHook = null;
            _delegateCreateSolidBrush = null;
            _createSolidBrushHook = null;
        }
        #endregion
        
        #endregion

        #region Device contexts

        #region Hooked functions signatures.

        /// <summary>
        /// The ANSI version receives the names as raw pointers, so no text conversion is applied on
        /// the way to the real function.
        /// </summary>
        private delegate IntPtr CreateDcaFunction(IntPtr lpszDriver, IntPtr lpszDevice, IntPtr lpszOutput,
            IntPtr lpInitData);

        /// <summary>
        /// The wide-character version receives the strings as raw pointers, so no conversion
        /// happens in the hook.
        /// </summary>
        private delegate IntPtr CreateDcwFunction(IntPtr lpszDriver, IntPtr lpszDevice, IntPtr lpszOutput,
            IntPtr lpInitData);

        private delegate int ReleaseDcFunction(IntPtr hWnd, IntPtr hdc);

        #endregion

        #region Static members

        private static IntPtr CreateDcaHook(IntPtr lpszDriver, IntPtr lpszDevice, IntPtr lpszOutput, IntPtr lpInitData)
        {
            _createDcaHook.Uninstall();
            var result = (IntPtr)_createDcaHook.Invoke(lpszDriver, lpszDevice, lpszOutput, lpInitData);
            // Contexts created here are released through DeleteDC or ReleaseDC, and both of those
            // hooks remove the record.
            PushPointerInfo(result, GdiObjectType.Dc);
            _createDcaHook.Install();
            return result;
        }

        private static IntPtr CreateDcwHook(IntPtr lpszDriver, IntPtr lpszDevice, IntPtr lpszOutput, IntPtr lpInitData)
        {
            _createDcwHook.Uninstall();
            var result = (IntPtr)_createDcwHook.Invoke(lpszDriver, lpszDevice, lpszOutput, lpInitData);
            PushPointerInfo(result, GdiObjectType.Dc);
            _createDcwHook.Install();
            return result;
        }

        private static int ReleaseDcHook(IntPtr hWnd, IntPtr hdc)
        {
            _releaseDcHook.Uninstall();
            var result = (int)_releaseDcHook.Invoke(hWnd, hdc);
            // Removed after the real ReleaseDC runs, because the handle is only released once that
            // call has finished. The entry is dropped whatever the function returns.
            PopPointerInfo(hdc);
            _releaseDcHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие контексты устройств.</summary>
        private static void DcHooksInstall()
        {
            // Функция CreateDC A создает контекст устройства для устройства, используя в качестве параметра имя устройства
            // как строку ANSI 8-бит. Параметры устройства не включаются, чтобы получить доступ к функциям GDI для
            // устройства.
            _delegateCreateDca = CreateDcaHook;
            _createDcaHook = new GdiHook("CreateDCA", _delegateCreateDca);
            _createDcaHook.Install();

            // Функция CreateDC W создает контекст устройства для устройства, используя в качестве параметра имя устройства                 
            // как строку Unicode. Параметры устройства не включаются, чтобы получить доступ к функциям GDI для
            // устройства.
            _delegateCreateDcw = CreateDcwHook;
            _createDcwHook = new GdiHook("CreateDCW", _delegateCreateDcw);
            _createDcwHook.Install();

            // Функция ReleaseDC освобождает контекст устройства, делая его доступным для использования Windows другими
            // приложениями. Результат зависит от типа области видимости контекста устройства. Это
            // следует вызывать для каждого вызова функции GetDC, чтобы выполнить задачу.
            // Приложение не должно вызывать ReleaseDC для контекстов устройства, которые были получены
            // через частный класс (которые определяются в структуре CLASSDC для класса окна), или из вызовов
            // для функции GetDC-, которые были созданы CS_CLASSDC, CS_OWNDC, или CS_PARENTDC, определенный классом стиля.
            _delegateReleaseDc = ReleaseDcHook;
            // ReleaseDC belongs to the user side of the API rather than to gdi32, so it uses
            // UserHook instead of GdiHook.
            _releaseDcHook = new UserHook("ReleaseDC", _delegateReleaseDc);
            _releaseDcHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих контексты устройств.</summary>
        private static void DcHooksUninstall()
        {
            _createDcaHook.Uninstall();
            _createDcwHook.Uninstall();
            _releaseDcHook.Uninstall();

            _delegateCreateDca = null;
            _createDcaHook = null;
            _delegateCreateDcw = null;
            _createDcwHook = null;
            _delegateReleaseDc = null;
            _releaseDcHook = null;
        }

        #endregion

        #endregion

        #region Enhanced metafiles

        #region Hooked functions signatures

        private delegate IntPtr CreateEnhMetaFileAFunction(IntPtr hdcRef, string lpFilename, RECT lpRect,
            string lpDescription);

        private delegate IntPtr CreateEnhMetaFileWFunction(IntPtr hdcRef, [MarshalAs(UnmanagedType.LPWStr)] string lpFilename, RECT lpRect,
            [MarshalAs(UnmanagedType.LPWStr)] string lpDescription);

        private delegate bool DeleteEnhMetaFileFunction(IntPtr hemf);

        private delegate IntPtr CloseEnhMetaFileFunction(IntPtr hdc);

        #endregion

        #region Static members

        private static IntPtr CreateEnhMetaFileAHook(IntPtr hdcRef, string lpFilename, RECT lpRect,
            string lpDescription)
        {
            _createEnhMetaFileAHook.Uninstall();
            var result = (IntPtr)_createEnhMetaFileAHook.Invoke(hdcRef, lpFilename, lpRect, lpDescription);
            PushPointerInfo(result, GdiObjectType.Em);
            _createEnhMetaFileAHook.Install();
            return result;
        }

        private static IntPtr CreateEnhMetaFileWHook(IntPtr hdcRef, string lpFilename, RECT lpRect,
            string lpDescription)
        {
            _createEnhMetaFileWHook.Uninstall();
            var result = (IntPtr)_createEnhMetaFileWHook.Invoke(hdcRef, lpFilename, lpRect, lpDescription);
            PushPointerInfo(result, GdiObjectType.Em);
            _createEnhMetaFileWHook.Install();
            return result;
        }

        private static bool DeleteEnhMetaFileHook(IntPtr hemf)
        {
            _deleteEnhMetaFileHook.Uninstall();
            var result = (bool)_deleteEnhMetaFileHook.Invoke(hemf);
            // DeleteEnhMetaFile removes the record for the handle it is given, after the real call
            // has run.
            PopPointerInfo(hemf);
            _deleteEnhMetaFileHook.Install();
            return result;
        }

        private static IntPtr CloseEnhMetaFileHook(IntPtr hdc)
        {
            _closeEnhMetaFileHook.Uninstall();
            var result = (IntPtr)_closeEnhMetaFileHook.Invoke(hdc);
            // CloseEnhMetaFile removes the record of the metafile device context handle. This is
            // the handle that the CreateEnhMetaFile hooks stored.
            PopPointerInfo(hdc);
            _closeEnhMetaFileHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, связанные с расширенными метафайлами.</summary>
        private static void EnhancedMetafileHooksInstall()
        {
            // Функция CreateEnhMetaFileA создает расширенный контекст устройства метафайла для записи
            // расширенного метафайла на диске.
            _delegateCreateEnhMetaFileA = CreateEnhMetaFileAHook;
            _createEnhMetaFileAHook = new GdiHook("CreateEnhMetaFileA", _delegateCreateEnhMetaFileA);
            _createEnhMetaFileAHook.Install();

            // Функция CreateEnhMetaFileW создает расширенный контекст устройства метафайла для записи
            // расширенного метафайла на диске. Эта функция использует строки Unicode.
            _delegateCreateEnhMetaFileW = CreateEnhMetaFileWHook;
            _createEnhMetaFileWHook = new GdiHook("CreateEnhMetaFileW", _delegateCreateEnhMetaFileW);
            _createEnhMetaFileWHook.Install();

            // Функция DeleteEnhMetaFile удаляет расширенный контекст устройства метафайла или
            // расширенный метафайл из памяти.
            _delegateDeleteEnhMetaFile = DeleteEnhMetaFileHook;
            _deleteEnhMetaFileHook = new GdiHook("DeleteEnhMetaFile", _delegateDeleteEnhMetaFile);
            _deleteEnhMetaFileHook.Install();

            // Функция CloseEnhMetaFile закрывает контекст устройства расширенного метафайла
            // и возвращает дескриптор, который идентифицирует расширенный метафайл.
            _delegateCloseEnhMetaFile = CloseEnhMetaFileHook;
            _closeEnhMetaFileHook = new GdiHook("CloseEnhMetaFile", _delegateCloseEnhMetaFile);
            _closeEnhMetaFileHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, связанных с расширенными метафайлами.</summary>
        private static void EnhancedMetafileHooksUninstall()
        {
            _createEnhMetaFileAHook.Uninstall();
            _createEnhMetaFileWHook.Uninstall();
            _deleteEnhMetaFileHook.Uninstall();
            _closeEnhMetaFileHook.Uninstall();

            _delegateCreateEnhMetaFileA = null;
            _createEnhMetaFileAHook = null;
            _delegateCreateEnhMetaFileW = null;
            _createEnhMetaFileWHook = null;
            _delegateDeleteEnhMetaFile = null;
            _deleteEnhMetaFileHook = null;
            _delegateCloseEnhMetaFile = null;
            _closeEnhMetaFileHook = null;
        }

        #endregion

        #endregion

        #region Memory device contexts

        #region Functions signatures

        private delegate int DeleteDCFunction(IntPtr hdc);

        private delegate IntPtr CreateCompatibleDcFunction(IntPtr hdc);

        #endregion

        #region Static members

        private static IntPtr CreateCompatibleDcHook(IntPtr hdc)
        {
            _createCompatibleDCHook.Uninstall();
            var result = (IntPtr)_createCompatibleDCHook.Invoke(hdc);
            // Memory contexts are recorded under their own kind, so they can be told apart from
            // contexts created by CreateDC.
            PushPointerInfo(result, GdiObjectType.MemoryDc);
            _createCompatibleDCHook.Install();
            return result;
        }

        private static int DeleteDCHook(IntPtr hdc)
        {
            _deleteDCHook.Uninstall();
            var result = (int)_deleteDCHook.Invoke(hdc);
            // DeleteDC removes the record after the real call has run. This covers both memory
            // contexts and contexts from CreateDC.
            PopPointerInfo(hdc);
            _deleteDCHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, связанные с контекстами устройств в памяти.</summary>
        private static void MemoryDcHooksInstall()
        {
            // Функция CreateCompatibleDC создает контекст устройства в памяти, который совместим
            // с указанным устройством.
            _delegateCreateCompatibleDcHook = CreateCompatibleDcHook;
            _createCompatibleDCHook = new GdiHook("CreateCompatibleDC", _delegateCreateCompatibleDcHook);
            _createCompatibleDCHook.Install();

            // Функция DeleteDC удаляет указанный контекст устройства (DC).
            _delegateDeleteDC = DeleteDCHook;
            _deleteDCHook = new GdiHook("DeleteDC", _delegateDeleteDC);
            _deleteDCHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, связанных с контекстами устройств в памяти.</summary>
        private static void MemoryDcHooksUninstall()
        {
            _createCompatibleDCHook.Uninstall();
            _deleteDCHook.Uninstall();
            _delegateCreateCompatibleDcHook = null;
            _createCompatibleDCHook = null;
            _delegateDeleteDC = null;
            _deleteDCHook = null;
        }
        #endregion

        #endregion

        #region Metafiles

        #region Functions signatures
        private delegate IntPtr CreateMetaFileAFunction(string lpszFile);

        private delegate IntPtr CreateMetaFileWFunction([MarshalAs(UnmanagedType.LPWStr)] string lpszFile);

        private delegate bool DeleteMetaFileFunction(IntPtr hemf);

        #endregion

        #region Static members

        private static IntPtr CreateMetaFileAHook(string lpszFile)
        {
            _createMetaFileAHook.Uninstall();
            var result = (IntPtr)_createMetaFileAHook.Invoke(lpszFile);
            // Metafile contexts are later removed from the collection by the DeleteMetaFile hook.
            PushPointerInfo(result, GdiObjectType.Metafile);
            _createMetaFileAHook.Install();
            return result;
        }

        private static IntPtr CreateMetaFileWHook(string lpszFile)
        {
            _createMetaFileWHook.Uninstall();
            var result = (IntPtr)_createMetaFileWHook.Invoke(lpszFile);
            PushPointerInfo(result, GdiObjectType.Metafile);
            _createMetaFileWHook.Install();
            return result;
        }

        private static bool DeleteMetaFileHook(IntPtr hemf)
        {
            _deleteMetaFileHook.Uninstall();
            var result = (bool)_deleteMetaFileHook.Invoke(hemf);
            // The record for the metafile handle is removed after the real deletion call.
            PopPointerInfo(hemf);
            _deleteMetaFileHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, связанные с метафайлами.</summary>
        private static void MetaFileHooksInstall()
        {
            // Создает контекст устройства в памяти для записи метафайла.
            _delegateCreateMetaFileAHook = CreateMetaFileAHook;
            _createMetaFileAHook = new GdiHook("CreateMetaFileA", _delegateCreateMetaFileAHook);
            _createMetaFileAHook.Install();

            // Создает контекст устройства в памяти для записи метафайла.
            _delegateCreateMetaFileWHook = CreateMetaFileWHook;
            _createMetaFileWHook = new GdiHook("CreateMetaFileW", _delegateCreateMetaFileWHook);
            _createMetaFileWHook.Install();

            // Функция DeleteMetaFile удаляет метафайл стандартного формата Windows с диска или памяти.
            _delegateDeleteMetaFile = DeleteMetaFileHook;
            _deleteMetaFileHook = new GdiHook("DeleteMetaFile", _delegateDeleteMetaFile);
            _deleteMetaFileHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, связанных с метафайлами.</summary>
        private static void MetaFileHooksUninstall()
        {
            _createMetaFileAHook.Uninstall();
            _createMetaFileWHook.Uninstall();
            _deleteMetaFileHook.Uninstall();

            _delegateCreateMetaFileAHook = null;
            _createMetaFileAHook = null;
            _delegateCreateMetaFileWHook = null;
            _createMetaFileWHook = null;
            _delegateDeleteMetaFile = null;
            _deleteMetaFileHook = null;
        }
        #endregion

        #endregion

        #region Palettes

        #region Structures

        private struct Logpalette
        {
            private ushort palVersion;
            private ushort palNumEntries;
            private Paletteentry palPalEntry;
        }

        private struct Paletteentry
        {
            private byte peRed;
            private byte peGreen;
            private byte peBlue;
            private byte peFlags;
        }
        #endregion

        #region Functions signatures
        private delegate IntPtr CreatePaletteFunction(IntPtr lplgpl);

        #endregion

        #region Static members

        private static IntPtr CreatePaletteHook(IntPtr lplgpl)
        {
            _createPaletteHook.Uninstall();
            var result = (IntPtr)_createPaletteHook.Invoke(lplgpl);
            // Palettes have no dedicated release hook here, so their records are removed through
            // DeleteObject.
            PushPointerInfo(result, GdiObjectType.Palette);
            _createPaletteHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие палитры.</summary>
        private static void PaletteHooksInstall()
        {
            _delegateCreatePalette = CreatePaletteHook;
            _createPaletteHook = new GdiHook("CreatePalette", _delegateCreatePalette);
            _createPaletteHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих палитры.</summary>
        private static void PaletteHooksUninstall()
        {
            _createPaletteHook.Uninstall();
            _delegateCreatePalette = null;
            _createPaletteHook = null;
        }
        #endregion

        #endregion

        #region Regions

        #region Structures

        private struct POINT
        {
            private int x;
            private int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class RECT
        {
            private int left;
            private int top;
            private int right;
            private int bottom;
        }

        #endregion

        #region Functions signatures
        private delegate IntPtr CreateEllipticRgnFunction(int nLeftRect, int nTopRect, int nRightRect,
            int nBottomRect);

        private delegate IntPtr CreateEllipticRgnIndirectFunction(RECT lprc);

        private delegate IntPtr CreatePolygonRgnFunction(IntPtr lppt, int cPoints, int fnPolyFillMode);

        private delegate IntPtr CreatePolyPolygonRgnFunction(IntPtr lppt, IntPtr lpPolyCounts, int nCount,
            int fnPolyFillMode);

        private delegate IntPtr CreateRectRgnFunction(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        private delegate IntPtr CreateRectRgnIndirectFunction(RECT lprc);

        private delegate IntPtr CreateRoundRectRgnFunction(int nLeftRect, int nTopRect, int nRightRect,
            int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        private delegate IntPtr ExtCreateRegionFunction(IntPtr lpXform, uint nCount, IntPtr lpRgnData);

        private delegate IntPtr PathToRegionFunction(IntPtr hdc);

        #endregion

        #region Static members
        private static IntPtr CreateEllipticRgnHook(int nLeftRect, int nTopRect, int nRightRect,
            int nBottomRect)
        {
            _createEllipticRgnHook.Uninstall();
            var result = (IntPtr)_createEllipticRgnHook.Invoke(nLeftRect, nTopRect, nRightRect, nBottomRect);
            // Regions have no dedicated release hook here either, so their records are removed
            // through DeleteObject.
            PushPointerInfo(result, GdiObjectType.Region);
            _createEllipticRgnHook.Install();
            return result;
        }

        private static IntPtr CreateEllipticRgnIndirectHook(RECT lprc)
        {
            _createEllipticRgnIndirectHook.Uninstall();
            var result = (IntPtr)_createEllipticRgnIndirectHook.Invoke(lprc);
            PushPointerInfo(result, GdiObjectType.Region);
            _createEllipticRgnIndirectHook.Install();
            return result;
        }

        private static IntPtr CreatePolygonRgnHook(IntPtr lppt, int cPoints, int fnPolyFillMode)
        {
            _createPolygonRgnHook.Uninstall();
            var result = (IntPtr)_createPolygonRgnHook.Invoke(lppt, cPoints, fnPolyFillMode);
            PushPointerInfo(result, GdiObjectType.Region);
            _createPolygonRgnHook.Install();
            return result;
        }

        private static IntPtr CreatePolyPolygonRgnHook(IntPtr lppt, IntPtr lpPolyCounts, int nCount,
            int fnPolyFillMode)
        {
            _createPolyPolygonRgnHook.Uninstall();
            var result = (IntPtr)_createPolyPolygonRgnHook.Invoke(lppt, lpPolyCounts, nCount, fnPolyFillMode);
            PushPointerInfo(result, GdiObjectType.Region);
            _createPolyPolygonRgnHook.Install();
            return result;
        }

        private static IntPtr CreateRectRgnHook(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect)
        {
            _createRectRgnHook.Uninstall();
            var result = (IntPtr)_createRectRgnHook.Invoke(nLeftRect, nTopRect, nRightRect, nBottomRect);
            PushPointerInfo(result, GdiObjectType.Region);
            _createRectRgnHook.Install();
            return result;
        }

        private static IntPtr CreateRectRgnIndirectHook(RECT lprc)
        {
            _createRectRgnIndirectHook.Uninstall();
            var result = (IntPtr)_createRectRgnIndirectHook.Invoke(lprc);
            PushPointerInfo(result, GdiObjectType.Region);
            _createRectRgnIndirectHook.Install();
            return result;
        }

        private static IntPtr CreateRoundRectRgnHook(int nLeftRect, int nTopRect, int nRightRect,
            int nBottomRect, int nWidthEllipse, int nHeightEllipse)
        {
            _createRoundRectRgnHook.Uninstall();
            var result = (IntPtr)_createRoundRectRgnHook.Invoke(nLeftRect,
                nTopRect, nRightRect, nBottomRect, nWidthEllipse, nHeightEllipse);
            PushPointerInfo(result, GdiObjectType.Region);
            _createRoundRectRgnHook.Install();
            return result;
        }

        private static IntPtr ExtCreateRegionHook(IntPtr lpXform, uint nCount, IntPtr lpRgnData)
        {
            _extCreateRegionHook.Uninstall();
            var result = (IntPtr)_extCreateRegionHook.Invoke(lpXform, nCount, lpRgnData);
            PushPointerInfo(result, GdiObjectType.Region);
            _extCreateRegionHook.Install();
            return result;
        }

        private static IntPtr PathToRegionHook(IntPtr hdc)
        {
            _pathToRegionHook.Uninstall();
            var result = (IntPtr)_pathToRegionHook.Invoke(hdc);
            PushPointerInfo(result, GdiObjectType.Region);
            _pathToRegionHook.Install();
            return result;
        }

        /// <summary>
        /// Устанавливает хуки на функции, создающие регионы.</summary>
        private static void RegionHooksInstall()
        {
            // Функция CreateEllipticRgn создает эллиптическую область.
            _delegateCreateEllipticRgn = CreateEllipticRgnHook;
            _createEllipticRgnHook = new GdiHook("CreateEllipticRgn", _delegateCreateEllipticRgn);
            _createEllipticRgnHook.Install();

            // Функция CreateEllipticRgnIndirect создает эллиптическую область.
            _delegateCreateEllipticRgnIndirect = CreateEllipticRgnIndirectHook;
            _createEllipticRgnIndirectHook = new GdiHook("CreateEllipticRgnIndirect", _delegateCreateEllipticRgnIndirect);
            _createEllipticRgnIndirectHook.Install();

            // Функция CreatePolygonRgn создает Многоугольную область.
            _delegateCreatePolygonRgn = CreatePolygonRgnHook;
            _createPolygonRgnHook = new GdiHook("CreatePolygonRgn", _delegateCreatePolygonRgn);
            _createPolygonRgnHook.Install();

            // Функция CreatePolyPolygonRgn создает область, состоящую из ряда закрытых полигонов.
            _delegateCreatePolyPolygonRgn = CreatePolyPolygonRgnHook;
            _createPolyPolygonRgnHook = new GdiHook("CreatePolyPolygonRgn", _delegateCreatePolyPolygonRgn);
            _createPolyPolygonRgnHook.Install();

            // Функция CreateRectRgn создает прямоугольную область.
            _delegateCreateRectRgn = CreateRectRgnHook;
            _createRectRgnHook = new GdiHook("CreateRectRgn", _delegateCreateRectRgn);
            _createRectRgnHook.Install();

            // Функция CreateRectRgnIndirect создает прямоугольную область.
            _delegateCreateRectRgnIndirect = CreateRectRgnIndirectHook;
            _createRectRgnIndirectHook = new GdiHook("CreateRectRgnIndirect", _delegateCreateRectRgnIndirect);
            _createRectRgnIndirectHook.Install();

            // Функция CreateRoundRectRgn создает область округленного прямоугольника.
            _delegateCreateRoundRectRgn = CreateRoundRectRgnHook;
            _createRoundRectRgnHook = new GdiHook("CreateRoundRectRgn", _delegateCreateRoundRectRgn);
            _createRoundRectRgnHook.Install();

            // Функция ExtCreateRegion создает область, которая определяется матричным уравнением, используемым для преобразования области.
            _delegateExtCreateRegion = ExtCreateRegionHook;
            _extCreateRegionHook = new GdiHook("ExtCreateRegion", _delegateExtCreateRegion);
            _extCreateRegionHook.Install();

            // Функция PathToRegion создает область из пути, выбранного в контексте указанного устройства.
            _delegatePathToRegion = PathToRegionHook;
            _pathToRegionHook = new GdiHook("PathToRegion", _delegatePathToRegion);
            _pathToRegionHook.Install();
        }

        /// <summary>
        /// Снимает хуки с функций, создающих регионы.</summary>
        private static void RegionHooksUninstall()
        {
            _createEllipticRgnHook.Uninstall();
            _createEllipticRgnIndirectHook.Uninstall();
            _createPolygonRgnHook.Uninstall();
            _createPolyPolygonRgnHook.Uninstall();
            _createRectRgnHook.Uninstall();
            _createRectRgnIndirectHook.Uninstall();
            _createRoundRectRgnHook.Uninstall();
            _extCreateRegionHook.Uninstall();
            _pathToRegionHook.Uninstall();

            _delegateCreateEllipticRgn = null;
            _createEllipticRgnHook = null;
            _delegateCreateEllipticRgnIndirect = null;
            _createEllipticRgnIndirectHook = null;
            _delegateCreatePolygonRgn = null;
            _createPolygonRgnHook = null;
            _delegateCreatePolyPolygonRgn = null;
            _createPolyPolygonRgnHook = null;
            _delegateCreateRectRgn = null;
            _createRectRgnHook = null;
            _delegateCreateRectRgnIndirect = null;
            _createRectRgnIndirectHook = null;
            _delegateCreateRoundRectRgn = null;
            _createRoundRectRgnHook = null;
            _delegateExtCreateRegion = null;
            _extCreateRegionHook = null;
            _delegatePathToRegion = null;
            _pathToRegionHook = null;
        }

        #endregion

        #endregion

        #region DeleteObjects

        #region Functions signatures
        private delegate bool DeleteObjectFunction(IntPtr hObject);

        #endregion

        #region Static members
        /// <summary>
        /// Replaces the real DeleteObject while the hook is active. This is the only hook that
        /// drops its record before calling the real function, so the entry is removed even when the
        /// deletion fails. The hook is taken off first so that the call goes to the real function
        /// instead of coming back here.
        /// </summary>
        private static bool DeleteObjectHook(IntPtr hObject)
        {
            _deleteObjectHook.Uninstall();
            // The whole list for this handle is dropped, not only the latest creation. Handles
            // that were never recorded are ignored.
            PopPointerInfo(hObject);
            // Called while the hook is uninstalled, so any DeleteObject call made on this thread
            // during this window is neither intercepted nor tracked.
            var result = (bool)_deleteObjectHook.Invoke(hObject);
            // Reinstalled before returning so that the next DeleteObject call is intercepted
            // again.
            _deleteObjectHook.Install();
            return result;
        }

        private static void DeleteObjectHooksInstall()
        {
            // Функция DeleteObject удаляет логическое перо, кисть, шрифт, растровое изображение, регион
            // или палитру, освобождая все связанные с объектом системные ресурсы. После этого указанный
            // дескриптор больше невалиден.
            // Рекомендуется не удалять дескриптор, который все еще выбран в контексте устройства.
            _delegateDeleteObject = DeleteObjectHook;
            // This hook names gdi32.dll directly through WinApiHook instead of going through
            // GdiHook.
            _deleteObjectHook = new WinApiHook("gdi32.dll", "DeleteObject", _delegateDeleteObject);
            _deleteObjectHook.Install();
        }

        private static void DeleteObjectHooksUninstall()
        {
            // The null check lets this be called when Install never ran or a previous Uninstall
            // already cleared the hook.
            if (_deleteObjectHook != null)
            {
                _deleteObjectHook.Uninstall();
                _delegateDeleteObject = null;
                _deleteObjectHook = null;
            }
        }

        #endregion

        #endregion

        #region Service members

        /// <summary>
        /// One recorded creation. It holds the object kind, the call stack at the moment of
        /// creation, and optional named parameters.
        /// </summary>
        public class GdiData
        {
            public GdiObjectType Type { get; }
            public StackFrame[] Frames { get; }
            public Dictionary<string, string> Parameters { get; }
            public GdiData(GdiObjectType type, StackFrame[] frames)
            {
                Type = type;
                Frames = frames;
                // The two-argument constructor always gives an empty, non-null Parameters
                // dictionary.
                Parameters = new Dictionary<string, string>();
            }
            public GdiData(GdiObjectType type, StackFrame[] frames, Dictionary<string, string> parameters)
            {
                Type = type;
                Frames = frames;
                Parameters = parameters;
            }
        }

        /// <summary>
        /// The kind recorded by this tool. These values are the tool's own and do not match the
        /// OBJ_* codes returned by GetObjectType. For example, Font is 0 here but OBJ_FONT is 6.
        /// </summary>
        public enum GdiObjectType
        {
            Font = 0,
            Pen = 1,
            Bitmap = 2,
            Brush = 3,
            Dc = 4,
            /// <summary>
            /// Em covers enhanced metafile device contexts, which are recorded by
            /// CreateEnhMetaFileA and CreateEnhMetaFileW.
            /// </summary>
            Em = 5,
            MemoryDc = 6,
            Metafile = 7,
            Palette = 8,
            Region = 9,
        }

        /// <summary>
        /// Кладет в список информацию о стеке вызова.</summary>
        /// <param name="ptr">
        /// Указатель на GDI объект.</param>
        /// <param name="typeObj">
        /// Тип GDI объекта.</param>
        private static void PushPointerInfo(IntPtr ptr, GdiObjectType typeObj)
        {
            // StackTrace(true) asks for file and line information. That information is only
            // present when symbol files are available, otherwise the frames carry just the
            // methods.
            var trace = new StackTrace(true);
            var frames = trace.GetFrames();
            // GetFrames can return null, and in that case nothing is recorded for the handle.
            if (frames != null)
            {
                // A handle value can be issued again after an earlier object with that value was
                // released, so records are appended rather than overwritten.
                if (Collector.ContainsKey(ptr))
                {
                    // A copy of the frame array is stored, so the record does not share its array
                    // with the StackTrace object.
                    Collector[ptr].Add(new GdiData(typeObj, (StackFrame[])frames.Clone()));
                }
                else
                {
                    Collector.Add(ptr, new List<GdiData> { new GdiData(typeObj, (StackFrame[])frames.Clone()) });
                }
            }
        }

        /// <summary>
        /// Кладет в список информацию о стеке вызова.</summary>
        /// <param name="ptr">
        /// Указатель на GDI объект.</param>
        /// <param name="typeObj">
        /// Тип GDI объекта.</param>
        /// <param name="parameters">
        /// Параметры вызываемого объекта.</param>
        private static void PushPointerInfo(IntPtr ptr, GdiObjectType typeObj, Dictionary<string, string> parameters)
        {
            // This overload also stores the caller's parameter dictionary as given. None of the
            // hooks in this class use this overload.
            var trace = new StackTrace(true);
            var frames = trace.GetFrames();
            if (frames != null)
            {
                if (Collector.ContainsKey(ptr))
                {
                    Collector[ptr].Add(new GdiData(typeObj, (StackFrame[])frames.Clone(), parameters));
                }
                else
                {
                    Collector.Add(ptr, new List<GdiData> { new GdiData(typeObj, (StackFrame[])frames.Clone(), parameters) });
                }
            }
        }

        /// <summary>
        /// Удаляет из коллекции информацию о стеке вызова.</summary>
        /// <param name="ptr">
        /// Указатель на объект GDI.</param>
        private static void PopPointerInfo(IntPtr ptr)
        {
            // Removing an unknown handle is a no-op. Release calls for objects created before
            // Install, or by unhooked functions, are harmless.
            if (Collector.ContainsKey(ptr))
            {
                Collector.Remove(ptr);
            }
        }

        #endregion
    }
}
