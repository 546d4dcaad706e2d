/*
 * Extracts embedded diagnostic assemblies from this assembly's manifest resources, writes them to
 * a temp folder named after the MD5 hash of the Allabex runtime, and binds three static methods of
 * it by reflection. The static constructor runs LoadAssembly for the Allabex runtime first,
 * because that call sets the folder the Microsoft one is written into; GetDiagnostics then reloads
 * the written file after checking its hash. Any failure there is swallowed and leaves IsLoaded
 * false. The public wrappers call the bound methods and return an empty string, dictionary or
 * array when a method is unbound, throws or returns an unexpected type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

using Allabex.Utilities;

namespace Allabex.DiagnosticTools.Win
{
    /// <summary>
    /// Управление бибилиотекой отладчика времени выполнения
    /// Можно загрузить DLL из памяти
    /// </summary>
    public static class Runtime
    {
        /// <summary>
        /// Set only by LoadAssembly for the Allabex runtime: the folder path and the hash it is
        /// named after. GetDiagnostics refuses to load when either is empty.
        /// </summary>
        private static string _dllpath;
        private static string _dllHash;
        /// <summary>
        /// Bound by GetDiagnostics; each stays set even when IsLoaded ends up false because another
        /// was not found, so the wrappers still use whichever were bound.
        /// </summary>
        private static MethodInfo _getCrashInfo;
        private static MethodInfo _getLibraryInfo;
        private static MethodInfo _getStackTraceData;

        static Runtime()
        {
            try
            {
                LoadAssembly("Allabex.Diagnostics.Runtime.dll");

                LoadAssembly("Microsoft.Diagnostics.Runtime.dll");
                IsLoaded = GetDiagnostics();
            }
            catch { }

        }

        /// <summary>
        /// Загружена ли библиотека из памяти
        /// </summary>
        public static bool IsLoaded { get; private set; }

        private static void LoadAssembly(string assemblyName)
        {
            byte[] assemblyBuffer = null;

            Assembly ass = Assembly.GetExecutingAssembly();
            // Every resource whose name contains assemblyName is read and loaded from bytes. The
            // last matching resource decides the outcome: its bytes are what gets written out, and
            // if its Assembly.Load fails the buffer is null and nothing is written.
            foreach (string resourceName in ass.GetManifestResourceNames())
            {
                if (resourceName.Contains(assemblyName))
                {
                    using (Stream stream = ass.GetManifestResourceStream(resourceName))
                    {
                        if (stream != null)
                        {
                            assemblyBuffer = new byte[stream.Length];

                            stream.Read(assemblyBuffer, 0, (int)stream.Length);
                        }
                        try
                        {
                            Assembly.Load(assemblyBuffer);
                            continue;
                        }
                        catch
                        {
                            assemblyBuffer = null;
                            continue;
                        }
                    }
                }
            }

            if (assemblyBuffer != null)
            {
                bool sameHashes = false;
                string path;
                using (MD5Cng md5 = new MD5Cng())
                {
                    // The hash is taken over the resource bytes and encoded with ZBase32Encoder to
                    // give a folder name.
                    string assemblyHash = new ZBase32Encoder().Encode(md5.ComputeHash(assemblyBuffer));

                    if (assemblyName == "Allabex.Diagnostics.Runtime.dll")
                    {
                        _dllpath = Path.Combine(Path.GetTempPath(), assemblyHash);
                        _dllHash = assemblyHash;
                        if (!Directory.Exists(_dllpath))
                        {
                            Directory.CreateDirectory(_dllpath);
                        }
                    }

                    // For the Microsoft runtime _dllpath comes from the earlier Allabex call; if
                    // that call set nothing, Path.Combine receives null and throws, which the
                    // static constructor's catch absorbs.
                    path = Path.Combine(_dllpath, assemblyName);

                    if (File.Exists(path))
                    {
                        var fileBuffer = File.ReadAllBytes(path);

                        string fileHash = new ZBase32Encoder().Encode(md5.ComputeHash(fileBuffer));

                        // An existing file with the same hash is left in place; any other content
                        // at that path is overwritten.
                        if (assemblyHash == fileHash)
                        {
                            sameHashes = true;
                        }
                    }
                }

                if (!sameHashes)
                {
                    File.WriteAllBytes(path, assemblyBuffer);
                }
            }
        }

        private static bool GetDiagnostics()
        {
            try
            {
                if (string.IsNullOrEmpty(_dllpath) || string.IsNullOrEmpty(_dllHash))
                {
                    return false;
                }

                // The file's content is rehashed and compared with _dllHash, so a file changed
                // after LoadAssembly wrote it is not loaded.
                string dllFile = Path.Combine(_dllpath, "Allabex.Diagnostics.Runtime.dll");
                Assembly assembly;
                // Файл удерживается открытым без права записи, пока сверяется хеш и выполняется загрузка
                using (var fileStream = new FileStream(dllFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    string fileHash;
                    using (MD5Cng md5 = new MD5Cng())
                    {
                        fileHash = new ZBase32Encoder().Encode(md5.ComputeHash(fileStream));
                    }

                    if (fileHash != _dllHash)
                    {
                        return false;
                    }

                    assembly = Assembly.LoadFile(dllFile);
                }

                // Type and method names are looked up as plain strings; all three methods must be
                // found for IsLoaded to become true.
                var type = assembly.GetType("Allabex.Diagnostics.Runtime.DataTarget.DumpReader");

                if (type != null)
                {
                    _getCrashInfo = type.GetMethod("GetCrashInfo");
                    _getLibraryInfo = type.GetMethod("GetLibraryInfo");
                }

                var type2 = assembly.GetType("Allabex.Diagnostics.Runtime.ClrRuntime.PerformanceAnalyzer");
                if (type2 != null)
                {
                    _getStackTraceData = type2.GetMethod("GetStackTraceData");
                }

                if (_getCrashInfo != null && _getLibraryInfo != null && _getStackTraceData != null)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Информация о краше
        /// </summary>
        /// <param name="path">Путь к crash dump'у</param>
        /// <returns>Тестовая строка</returns>
        public static string GetCrashInfo(string path)
        {
            if (_getCrashInfo != null)
            {
                try
                {
                    // A null or non-string result, an exception from the call, or an unbound
                    // method all yield string.Empty.
                    var info = _getCrashInfo.Invoke(null, new object[] { path }) as string;
                    if (info != null)
                    {
                        return info;
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Данные трассировки стека
        /// </summary>
        /// <param name="threadId">Идентификатор управляемой нити</param>
        /// <returns>Информация о трассировке стека. В хеше OS идентификатор нити, ключом является метод который был вызван</returns>
        public static Dictionary<uint, List<string>> GetStackTraceData(int threadId)
        {
            if (_getStackTraceData != null)
            {
                try
                {
                    // Passes the current process id and the managed thread id cast to uint. A
                    // result of another type comes back as null through the as cast, which
                    // PerformanceAnalyzer checks; failures and an unbound method give an empty
                    // dictionary instead.
                    var info = _getStackTraceData.Invoke(null, new object[] { System.Diagnostics.Process.GetCurrentProcess().Id, (uint)threadId });
                    if (info != null)
                    {
                        return info as Dictionary<uint, List<string>>;
                    }
                }
                catch
                {
                    return new Dictionary<uint, List<string>>();
                }
            }
            return new Dictionary<uint, List<string>>();
        }

        /// <summary>
        /// Информация о библиотеках
        /// </summary>
        /// <param name="path">Путь к crash dump'у</param>
        /// <returns>Тестовая строка</returns>
        public static string[] GetLibraryInfo(string path)
        {
            if (_getLibraryInfo != null)
            {
                try
                {
                    // Same fallbacks as GetCrashInfo, with an empty array in place of an empty
                    // string.
                    var info = _getLibraryInfo.Invoke(null, new object[] { path }) as string[];
                    if (info != null)
                    {
                        return info;
                    }
                }
                catch
                {
                    return new string[0];
                }
            }
            return new string[0];
        }
    }
}
