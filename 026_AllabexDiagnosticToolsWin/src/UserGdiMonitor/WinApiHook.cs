namespace Allabex.DiagnosticTools.Win.UserGdiMonitor
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Перехват функций WinApi.
    /// </summary>
    public class WinApiHook
    {
        private enum Protection : uint
        {
            PageNoAccess = 0x01,
            PageReadOnly = 0x02,
            PageReadWrite = 0x04,
            PageWriteCopy = 0x08,
            PageExecute = 0x10,
            PageExecuteRead = 0x20,
            PageExecuteReadWrite = 0x40,
            PageExecuteWriteCopy = 0x80,
            PageGuard = 0x100,
            PageNoCache = 0x200,
            PageWriteCombine = 0x400
        }

        // push Address
        // ret
        private readonly IntPtr m_targetPtr;

        /// <summary>
        /// These bytes are built once in the constructor and written again on each Install.
        /// </summary>
        private byte[] m_newBytes;

        private byte[] m_originalBytes;

        private Delegate m_targetFunc;

        private Delegate m_hookFunc;

        #region DllImports

        /// <summary>
        /// Получение адреса функции в памяти.
        /// </summary>
        /// <param name="hModule">Дескриптор модуля.</param>
        /// <param name="procName">Имя функции.</param>
        /// <returns>Адрес функции.</returns>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string procName);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool VirtualProtect(IntPtr lpAddress, uint dwSize, Protection flagAcess, out Protection lpflOldProtect);

        #endregion DllImports

        /// <summary>
        /// Initializes a new instance of the <see cref="WinApiHook"/> class.
        /// </summary>
        /// <param name="moduleName">Название библиотеки</param>
        /// <param name="functionName">Название функции</param>
        /// <param name="hookDelegate">Делегат функции, заменяющей указанную</param>
        public WinApiHook(string moduleName, string functionName, Delegate hookDelegate)
          :this(GetModuleHandle(moduleName), functionName, hookDelegate)
        {  }

        /// <summary>
        /// Initializes a new instance of the <see cref="WinApiHook"/> class.
        /// </summary>
        /// <param name="moduleHandle">Дескриптор библиотеки</param>
        /// <param name="functionName">Название функции</param>
        /// <param name="hookDelegate">Делегат функции, заменяющей указанную</param>
        public WinApiHook(IntPtr moduleHandle, string functionName, Delegate hookDelegate)
        {
            m_targetPtr = GetProcAddress(moduleHandle, functionName);
            // The delegate points at the same entry that Install overwrites. While the hook is
            // installed, calling it runs the patched bytes and lands in the hook again.
            m_targetFunc = Marshal.GetDelegateForFunctionPointer(m_targetPtr, hookDelegate.GetType());
            m_hookFunc = hookDelegate;
            IntPtr hookPtr = Marshal.GetFunctionPointerForDelegate(m_hookFunc);

            // Create copies of the new and old bytes
            m_originalBytes = new byte[6];
            // Six bytes are saved because the patch overwrites exactly six. The copy happens in
            // the constructor, before any Install, so Uninstall always restores the unpatched
            // entry.
            Marshal.Copy(m_targetPtr, m_originalBytes, 0, 6);
            byte[] fnPtr = BitConverter.GetBytes(hookPtr.ToInt32());
            // The patch is push imm32 followed by ret, so the target jumps to the hook's address.
            // The immediate holds only four bytes, which limits this layout to a 32-bit process.
            // For example, a hook at 0x12345678 gives 68 78 56 34 12 C3.
            m_newBytes = new byte[] {0x68, fnPtr[0], fnPtr[1], fnPtr[2], fnPtr[3], 0xC3};
        }

        /// <summary>
        /// Вызов функции оригинала.
        /// </summary>
        /// <param name="args">Аргументы функции оригинала.</param>
        /// <returns>Данные, возвращаемые функцией.</returns>
        public object Invoke(params object[] args)
        {
            object result = null;
            try
            {
                // The original function runs only when the hook is not installed at the time of
                // the call.
                result = m_targetFunc.DynamicInvoke(args);
            }
            catch (Exception ex)
            {
                GdiUserMonitor.LogError(ex, LocalizableResources.GDI_монитор__Выполнение_функции_оригинала__1c);
            }
            // This returns null if the call failed, so callers cannot tell a failure from a real
            // null result.
            return result;
        }

        /// <summary>
        /// Запись байтов в память целевого процесса.
        /// </summary>
        /// <param name="address">Адрес.</param>
        /// <param name="buffer">Буфер с данными.</param>
        private static void WriteProcessMemory(IntPtr address, byte[] buffer)
        {
            Protection protection;
            // The code page is normally not writable, so it is made writable before the copy. The
            // old protection is kept so it can be restored.
            VirtualProtect(address, (uint)buffer.Length, Protection.PageExecuteReadWrite, out protection);
            Marshal.Copy(buffer, 0, address, buffer.Length);
            // This puts back the protection that was in place before the write.
            VirtualProtect(address, (uint)buffer.Length, protection, out protection);
        }

        /// <summary>
        /// Установка ловушки.
        /// </summary>
        public void Install()
        {
            try
            {
                WriteProcessMemory(m_targetPtr, m_newBytes);
            }
            catch (Exception ex)
            {
                GdiUserMonitor.LogError(ex, LocalizableResources.GDI_монитор__Установка_ловушки__f1);
            }
        }

        /// <summary>
        /// Снятие ловушки.
        /// </summary>
        /// <returns>Статус завершения.</returns>
        public bool Uninstall()
        {
            try
            {
                WriteProcessMemory(m_targetPtr, m_originalBytes);
            }
            catch (Exception ex)
            {
                GdiUserMonitor.LogError(ex, LocalizableResources.GDI_монитор__Снятие_ловушки__98);
            }
            // Failures are only logged, so the result is true even when the original bytes were
            // not written back.
            return true;
        }
    }
}
