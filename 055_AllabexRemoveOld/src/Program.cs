/*
 * Deletes files older than a given number of minutes from a directory tree, and can also remove
 * emptied subdirectories. Main registers command-line handlers that fill the static settings,
 * resolves the start directory and turns the minute count into a cutoff time. It then passes the
 * root to RemoveRecursive, which deletes old files, descends into subdirectories not excluded by
 * name, and finally tries to remove the directory it was given. Exit codes are 0 on success, 1 for
 * a parse error, 2 for a missing directory and 4 for a deletion failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]

namespace Allabex.RemoveOld
{
	internal class Program
	{
		/// <summary>
		/// Exclusion names are compared case-insensitively with a bare file or directory name at
		/// any depth, never with a path.
		/// </summary>
		private static readonly List<string> m_excludeFiles = new List<string>();
		private static readonly List<string> m_excludeDirs = new List<string>();

		private static string m_path;
		private static string m_wildcard;
		/// <summary>
		/// Cutoff time: files last written at or after it are kept, and earlier ones are deleted.
		/// </summary>
		private static DateTime m_lastDate;
		private static bool m_removeEmptyDir;
		private static bool m_ignoreErrors;
		private static bool m_silentMode;
		private static bool m_noLogo;

		private static int Main(string[] args)
		{
			string argPath = string.Empty;
			int argMinutes = 0;

			var optionSet = new OptionSet();

			// ShowHelp ends the process with exit code 0 from inside this handler, so nothing
			// after parsing runs.
			optionSet.Add("h|?|help", v => ShowHelp());
			optionSet.Add("d=|dir=", v => argPath = v);
			optionSet.Add<int>("t=|time=", v => argMinutes = v);
			optionSet.Add("e|empty", v => m_removeEmptyDir = true);
			optionSet.Add("i|ignore", v => m_ignoreErrors = true);
			optionSet.Add("n|nologo", v => m_noLogo = true);
			optionSet.Add("s|silent", v => m_silentMode = true);
			optionSet.Add("xd=|exclude_dir=", v => m_excludeDirs.Add(v));
			optionSet.Add("xf=|exclude_file=", v => m_excludeFiles.Add(v));

			try
			{
				optionSet.Parse(args);
			} catch (Exception ex)
			{
				ShowBanner();
				Console.WriteLine(ex.Message);
				return 1;
			}

			if (!m_noLogo) ShowBanner();

			if (string.IsNullOrEmpty(argPath)) { WriteConsole("Не указан каталог"); return 2; }

			m_path = CreateAbsolutePath(argPath);
			m_wildcard = "*.*";

			// Zero or a negative time means no age limit: with the cutoff at DateTime.MaxValue
			// every file counts as old, so all files that are not excluded are deleted.
			if (argMinutes <= 0)
			{
				argMinutes = 0;
				m_lastDate = DateTime.MaxValue;
				WriteConsole("Удаление файлов в каталоге {0} по маске {1}. {2}{3}", 
					m_path, 
					m_wildcard,
					m_removeEmptyDir ? "Удалять пустые каталоги. " : string.Empty, 
					m_ignoreErrors ? "Игнорировать ошибки. " : string.Empty);
			} else
			{
				// For example, -t 60 run at 12:00 gives a cutoff of 11:00, so a file written at
				// 10:30 is deleted and one written at 11:15 is kept.
				m_lastDate = DateTime.Now.Subtract(TimeSpan.FromMinutes(argMinutes));
				WriteConsole("Удаление файлов в каталоге {0} по маске {1} старше {2} минут (до {3}). {4}{5}", 
					m_path, 
					m_wildcard,
					argMinutes,
					m_lastDate,
					m_removeEmptyDir ? "Удалять пустые каталоги. " : string.Empty, 
					m_ignoreErrors ? "Игнорировать ошибки. " : string.Empty);
			}

			try
			{
				RemoveRecursive(m_path);
			} catch (Exception ex)
			{
				WriteConsole("Ошибка при удалении файлов: {0}", ex.Message); 
				return 4;
            }

			return 0;
		}

		/// <summary>
		/// Вывод баннера
		/// </summary>
		public static void ShowBanner()
		{
			WriteConsole("rmold - рекурсивное удаление старых файлов");
			WriteConsole("(c) 2013 Разработчик http://www.vendor.example");
			WriteConsole();
		}

		public static void RemoveRecursive(string path)
		{
			WriteConsole("Очистка каталога {0}", path); 

			string[] fn = System.IO.Directory.GetFiles(path, m_wildcard);

			foreach (string file in fn)
			{
				if (System.IO.File.GetLastWriteTime(file) >= m_lastDate)
				{
					WriteConsole("Пропуск не устаревшего файла {0}", file);
					continue;
				}

				string name = System.IO.Path.GetFileName(file);
				bool res = m_excludeFiles.Any(n => string.Compare(n, name, StringComparison.OrdinalIgnoreCase) == 0);

				if (res)
				{
					WriteConsole("Пропуск файла {0}", file);
					continue;
				}
				
				WriteConsole("Удаление файла {0}", file); 
				try
				{
					System.IO.File.Delete(file);
				} catch
				{
					// With the ignore flag a failed deletion is skipped and the loop goes on;
					// otherwise the exception reaches Main, which returns 4.
					if (!m_ignoreErrors) throw;
				}
			}

			string[] dn = System.IO.Directory.GetDirectories(path); 
			foreach (string subDir in dn)
			{
				string name = System.IO.Path.GetFileName(subDir);
				bool res = m_excludeDirs.Any(n => string.Compare(n, name, StringComparison.OrdinalIgnoreCase) == 0);

				// An excluded directory is skipped together with its whole subtree, so old files
				// inside it are kept.
				if (!res) RemoveRecursive(subDir);
				else WriteConsole("Пропуск каталога {0}", subDir);
			}

			// This runs after the children are processed, so a subdirectory emptied by the
			// recursion above can be removed in the same pass; the root itself is never removed.
			if (m_removeEmptyDir && m_path != path)
			{
                // Only files are counted. A directory that still holds subdirectories passes this
                // check, and then Directory.Delete throws IOException, which is swallowed below
                // even without the ignore flag.
                bool hasNoFiles = System.IO.Directory.GetFiles(path).Length == 0;
                if (hasNoFiles)
                {
                    string name = System.IO.Path.GetFileName(path);
                    bool res = m_excludeDirs.Any(n => string.Compare(n, name, StringComparison.OrdinalIgnoreCase) == 0);

                    if (!res)
                    {
                        WriteConsole("Удаление каталога {0}", path);
                        try
                        {
                            System.IO.Directory.Delete(path);
                        }
                        catch (System.IO.IOException)
                        {
                            // not empty
                        }
                        catch
                        {
                            if (!m_ignoreErrors) throw;
                        }
                    }
                    else WriteConsole("Пропуск каталога {0}", path);
                }
                else WriteConsole("Пропуск непустого каталога {0}", path);
			}
		}

		/// <summary>
		/// Relative paths are resolved against the application's base directory, not the working
		/// directory. A rooted argument takes precedence in Path.Combine, and a leading ~/ is
		/// stripped, so ~/logs becomes the base directory plus logs.
		/// </summary>
		public static string CreateAbsolutePath(string relativePath)
		{
			// simple replace ~ to app folder
			if (relativePath.StartsWith("~/")) relativePath = relativePath.Substring(2);

			string fullPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, relativePath);

			// simple remove ./ etc
			fullPath = System.IO.Path.GetFullPath(fullPath);

			return fullPath;
		}

		public static void ShowHelp()
		{
			Console.WriteLine("Параметры командной строки");
			Console.WriteLine("-d,-dir <путь к каталогу> - начальный каталог поиска");
			Console.WriteLine("-e,-empty                 - удалять пустые каталоги");
			Console.WriteLine("-i,-ignore                - игнорировать возникающие ошибки");
			Console.WriteLine("-n,-nologo                - не выводить баннер");
			Console.WriteLine("-s,-silent                - тихий режим");
			Console.WriteLine("-t,-time <число>          - время жизни файлов в минутах");
			Console.WriteLine("-xd,-exclude_dir <имя>    - имя каталога исключения");
			Console.WriteLine("-xf,-exclude_file <имя>   - имя файла исключения");
			Console.WriteLine();

			Environment.Exit(0);
		}

		/// <summary>
		/// Every overload prints only when silent mode is off. Calls with four or more arguments,
		/// such as the start messages in Main, go to the params overload.
		/// </summary>
		public static void WriteConsole()
		{
			if (!m_silentMode) Console.WriteLine();
		}
		public static void WriteConsole(string value)
		{
			if (!m_silentMode) Console.WriteLine(value);
		}

		public static void WriteConsole(string format, Object arg0)
		{
			if (!m_silentMode) Console.WriteLine(format, arg0);
		}

		public static void WriteConsole(string format, Object arg0, Object arg1)
		{
			if (!m_silentMode) Console.WriteLine(format, arg0, arg1);
		}

		public static void WriteConsole(string format, Object arg0, Object arg1, Object arg2)
		{
			if (!m_silentMode) Console.WriteLine(format, arg0, arg1, arg2);
		}

		public static void WriteConsole(string format, params Object[] arg)
		{
			if (!m_silentMode) Console.WriteLine(format, arg);
		}
	}
}
