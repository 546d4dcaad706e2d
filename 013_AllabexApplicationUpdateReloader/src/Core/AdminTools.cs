// File helpers and the exception text helper that Copy uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Allabex.ApplicationUpdate.Core
{
    public static class AdminTools
    {
        /// <summary>Файлы каталога без подкаталогов (recursive не учитывается); пустой список, если каталога нет.</summary>
        public static List<string> GetFile(string dir, bool recursive)
        {
            if (!Directory.Exists(dir)) return new List<string>();
            return Directory.GetFiles(dir).ToList();
        }
    }

    public static class PathHelper
    {
        /// <summary>Удаляет файл, если он есть; ошибки удаления пропускаются.</summary>
        public static void DeleteFile(string file)
        {
            try
            {
                if (File.Exists(file)) File.Delete(file);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>Сообщения и стек исключения вместе со всеми вложенными исключениями.</summary>
        public static string GetExceptionStackTrace(this Exception exception) => exception.ToString();
    }
}
