using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using P7ZipSharp.Native.Cross;
using P7ZipSharp.Native.Specific.Posix;

namespace P7ZipSharp
{
    /// <summary>
    /// Кэширует смещение производного интерфейса в vtable на основе обнаруженного ABI.
    /// По умолчанию проверяет, что для всех загруженных библиотек оффсет одинаков (однообразный ABI).
    /// Можно отключить строгую проверку через DisableUniformOffsetCheck().
    /// </summary>
    public static class VTableLayoutCache
    {
        /// <summary>
        /// Keyed by the path of the library that contains the object's vtable, so detection runs
        /// once per library and later instances from it reuse the stored offset.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> _cache = new ConcurrentDictionary<string, int>();
        private static readonly object _sync = new object();
        /// <summary>
        /// Null means no library has been validated yet, -1 means the uniformity check is off, and
        /// any other value is the offset recorded for the first library.
        /// </summary>
        private static int? _expectedUniformOffset;
        private static string _firstLibraryName;

        /// <summary>
        /// Получить смещение смещения виртуальной таблица – (после методов IUnknown)
        /// </summary>
        /// <param name="thisPtr">Указатель на COM-объект (наш экземпляр класса)</param>
        /// <returns>0 или 2 (смещение методов в vtable)</returns>
        public static int GetOffsetForInstance(IntPtr thisPtr, int expectedMethodCount)
        {
            if (thisPtr == IntPtr.Zero)
                throw new ArgumentException("Invalid 'this' pointer.", nameof(thisPtr));

            // The first pointer-sized word of a COM object is its vtable pointer. The library that
            // owns that address identifies the implementation.
            var vtablePtr = Marshal.ReadIntPtr(thisPtr);
            var libPath = Platform.NativeLibraryCall.GetLibraryPath(vtablePtr);
            var libraryName = GetLibraryName(libPath);

            // GetOrAdd can run this factory more than once for the same key when calls race.
            // ValidateConsistency takes the lock, so only the first recorded offset becomes the
            // expected one. If the factory throws, nothing is cached and the next call detects
            // again.
            return _cache.GetOrAdd(libraryName, _ =>
            {
                var offset = DetectOffset(vtablePtr, expectedMethodCount);
                ValidateConsistency(libraryName, offset);
                return offset;
            });
        }

        /// <summary>
        /// Создаёт идентификатор библиотеки для кэша.
        /// </summary>
        private static string GetLibraryName(string libraryPath)
        {
            if (!string.IsNullOrEmpty(libraryPath))
                return libraryPath;
            // Every library whose path cannot be resolved shares this single cache entry and
            // therefore one offset.
            return "unknown";
        }

        /// <summary>
        /// Проверяет, что смещение для текущей библиотеки совпадает с ранее установленным.
        /// Если несовместимо — выбрасывает исключение.
        /// </summary>
        private static void ValidateConsistency(string libraryName, int offset)
        {
            lock (_sync)
            {
                // Специальное значение -1 означает: строгая проверка отключена
                if (_expectedUniformOffset == -1)
                    return;

                // The first library validated fixes the expected offset. Every later library must
                // match it, or the call throws.
                if (_expectedUniformOffset == null)
                {
                    _expectedUniformOffset = offset;
                    _firstLibraryName = libraryName;
                }
                else if (_expectedUniformOffset != offset)
                {
                    throw new InvalidOperationException(
                        $"Обнаружена несовместимость ABI между библиотеками.\n" +
                        $"Кодек '{_firstLibraryName}' (первый загруженный) установил смещение методов в vtable (после методов IUnknown) : {_expectedUniformOffset}.\n" +
                        $"Кодек '{libraryName}' требует смещение: {offset}.\n" +
                        $"Это может быть вызвано:\n" +
                        $"  • Разными компиляторами (MSVC, GCC, Clang)\n" +
                        $"  • Разными настройками C++ (например, иерархия наследования)\n" +
                        $"  • Сборкой с разными флагами (итог — разный vtable layout)\n" +
                        $"  • Кодеками из разных портов (итог — разный vtable layout)\n" +
                        $"\n" +
                        $"Чтобы разрешить использование разных смещений, вызовите перед загрузкой:\n" +
                        $"  {nameof(VTableLayoutCache)}.{nameof(DisableUniformOffsetCheck)}();\n" +
                        $"Однако это может привести к сбоям при вызове методов, если ABI несовместим."
                    );
                }
            }
        }

        /// <summary>
        /// Отключает проверку единообразия смещений.
        /// Разрешает библиотекам иметь разные смещения методов в vtable.
        /// Внимание: кэш смещений станет недействительным для библиотек с другим смещением — используйте только если
        ///  разное ABI осознанно допустимо.
        /// </summary>
        public static void DisableUniformOffsetCheck()
        {
            lock (_sync)
            {
                // Nothing in this class resets the value back from -1. Offsets already in the
                // cache stay as they are.
                _expectedUniformOffset = -1; // специальное значение "строгая проверка отключена"
            }
        }

        /// <summary>
        /// Возвращает общий оффсет vtable для всех библиотек (если ABI был однообразным).
        /// Бросает исключение, если оффсет ещё не определён или библиотеки загружены с разными смещениями.
        /// </summary>
        public static int GetConsistentOffsetOrThrow()
        {
            lock (_sync)
            {
                if (_expectedUniformOffset == null)
                    throw new InvalidOperationException("Консистентное смещение vtable ещё не определено. " +
                                                        "Возможно, ни одна библиотека не была загружена. " +
                                                        "Вызовите GetOffsetForInstance() хотя бы для одной библиотеки.");
                if (_expectedUniformOffset == -1)
                    throw new InvalidOperationException("Консистентное смещение недоступно, потому что строгая проверка отключена (вызван DisableUniformOffsetCheck). " +
                                                        "Это означает, что разные библиотеки могут иметь разное ABI.");
                return _expectedUniformOffset.Value;
            }
        }

        /// <summary>
        /// Проверить, является ли ABI консистентным (все загруженные библиотеки имеют одинаковое смещение).
        /// </summary>
        public static bool IsUniformOffset()
        {
            // True only after at least one library was validated while the check was enabled.
            return _expectedUniformOffset != null && _expectedUniformOffset != -1;
        }

        /// <summary>
        /// Обнаруживает смещение vtable: 2 — если есть IUnknown + 2 базовых, 0 — прямой начало.
        /// </summary>
        private static int DetectOffset(IntPtr vtablePtr, int expectedMethodCount)
        {
            // Вариант 2: [IUnknown(3)] + [производный(expectedMethodCount)]
            // A longer table (a class with several interfaces) passes this test too, so variant 2 is
            // refused when the exported name of slot 3 shows it is not a destructor.
            if (TryGetValidOffset(vtablePtr, 5, expectedMethodCount) && !IsNamedNonDestructor(vtablePtr, 3)) // IUnknown(3) + base(2) = 5 слотов до производного
                return 2;

            // Вариант 0: [IUnknown(3)] + [производный(expectedMethodCount])]
            if (TryGetValidOffset(vtablePtr, 3, expectedMethodCount))
                return 0;

            // This is thrown from inside the GetOrAdd factory, so no offset is cached for the
            // library.
            throw new InvalidOperationException(
                $"Не удалось определить структуру vtable.\n" +
                $"vtablePtr={vtablePtr}, library={GetLibraryPathFromPtr(vtablePtr)}" 
            );
        }

        /// <summary>
        /// Проверяет, что из указанного смещения начинается не менее expectedMethodCount корректных указателей.
        /// </summary>
        private static bool TryGetValidOffset(IntPtr vtablePtr, int startOffset, int expectedMethodCount)
        {
            int validCount = 0;
            for (int i = 0; i < expectedMethodCount; i++)
            {
                IntPtr funcPtr = Marshal.ReadIntPtr(vtablePtr, (startOffset + i) * IntPtr.Size);
                // Counting stops at the first null entry or any value below 0x10000, which is
                // taken as not being a function address.
                if (funcPtr == IntPtr.Zero || funcPtr.ToInt64() < 0x10000) // нулевой или слишком низкий адрес
                    break;
                validCount++;
            }
            // When expectedMethodCount is zero or negative, the loop does not run and this returns
            // true.
            return validCount >= expectedMethodCount;
        }

        /// <summary>
        /// True when the library exports a symbol exactly at the slot's function and its name is not
        /// a C++ destructor (Itanium names end in D0Ev, D1Ev or D2Ev). Without such a symbol, false.
        /// </summary>
        private static bool IsNamedNonDestructor(IntPtr vtablePtr, int slot)
        {
            IntPtr funcPtr = Marshal.ReadIntPtr(vtablePtr, slot * IntPtr.Size);
            if (PosixSysCall.dladdr(funcPtr, out var info) == 0 || info.dli_sname == IntPtr.Zero || info.dli_saddr != funcPtr)
                return false;
            var name = Marshal.PtrToStringAnsi(info.dli_sname);
            return !(name.EndsWith("D0Ev") || name.EndsWith("D1Ev") || name.EndsWith("D2Ev"));
        }

        private static string GetLibraryPathFromPtr(IntPtr vtablePtr)
        {
            try
            {
                // Reads the pointer-sized word just before the first vtable slot and asks which
                // library contains the address it holds. Any exception from the read or the lookup
                // yields "unknown".
                IntPtr rttiPtr = Marshal.ReadIntPtr(vtablePtr, -IntPtr.Size);
                return Platform.NativeLibraryCall.GetLibraryPath(rttiPtr) ?? "unknown";
            }
            catch
            {
                return "unknown";
            }
        }
    }
}
