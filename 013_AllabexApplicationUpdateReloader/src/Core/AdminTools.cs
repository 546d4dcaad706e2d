// File helpers and the exception text helper that Copy uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Allabex.ApplicationUpdate.Core
{
    public static class AdminTools
    {
        /// <summary>Файлы каталога (с подкаталогами при recursive); пустой список, если каталога нет.</summary>
        public static List<string> GetFile(string dir, bool recursive)
        {
            if (!Directory.Exists(dir)) return new List<string>();
            return Directory.GetFiles(dir, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList();
        }
    }

    public static class PathHelper
    {
        /// <summary>Удаляет файл, если он есть, сняв атрибут "только чтение"; false, если удалить не удалось.</summary>
        public static bool DeleteFile(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>Сообщения и стек исключения вместе со всеми вложенными исключениями.</summary>
        public static string GetExceptionStackTrace(this Exception exception)
        {
            var lines = new List<string>();
            for (var e = exception; e != null; e = e.InnerException)
            {
                lines.Add($"{e.GetType()}: {e.Message}{Environment.NewLine}{e.StackTrace}");
            }
            return string.Join(Environment.NewLine + "---" + Environment.NewLine, lines);
        }
    }
}
