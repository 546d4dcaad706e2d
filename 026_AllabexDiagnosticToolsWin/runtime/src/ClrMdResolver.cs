using System;
using System.IO;
using System.Reflection;

namespace Allabex.Diagnostics.Runtime
{
    /// <summary>
    /// Загружает ClrMD из папки этой библиотеки: библиотека загружена через LoadFile, и её
    /// зависимости сами оттуда не находятся
    /// </summary>
    internal static class ClrMdResolver
    {
        static ClrMdResolver()
        {
            string folder = Path.GetDirectoryName(typeof(ClrMdResolver).Assembly.Location);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string file = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        /// <summary>
        /// Подписывается на AssemblyResolve (один раз, в статическом конструкторе). Вызывается до
        /// методов, в которых есть типы ClrMD
        /// </summary>
        internal static void Register()
        {
        }
    }
}
