using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;
using P7ZipSharp.Native.Cross.Image;

namespace P7ZipSharp.Native.Specific.Posix.Unix
{
    public class UnixNativeLibraryCall : PosixNativeLibraryCall
    {
        #region Properties
        /// <summary>
        /// Имена файлов, загружаемых при помощи linux-реализации P/Invoke, должны соответствовать следующим условиям:
        /// 1. Может быть указан префикс "lib";
        /// 2. Корень содержит любые символы, кроме символов, недопустимых в пути к файлу для данной платформы, а также точки;
        /// 3. Может быть указан суффикс ".so";
        /// Примеры допустимых имён:
        /// 1. libFoobar.so
        /// 2. Foobar.so
        /// 3. libFoobar
        /// 4. Foobar
        /// </summary>
        public override string ImageNameRegExp
        {
            [SuppressMessage("ReSharper", "BitwiseOperatorOnEnumWithoutFlags")]
            get
            {
                // Group names are the lowercased ImageNameParts names, and {{0,3}} escapes braces
                // for string.Format. The lazy root leaves version numbers to the suffix, e.g.
                // "libz.so.1" gives prefix "lib", root "z", suffix ".so.1". At most three numeric
                // parts may follow ".so". The lookahead rejects names that start with '-'.
                return string.Format("^(?!^-[^{0}]*$)" +
                                     "(?<{1}>" +
                                     "(?<{2}>(lib)?)" + //Префикс (необязательный)
                                     "(?<{3}>[^{0}\\.]*(\\.[^{0}\\.]+)*?)" + //Корень
                                     "(?<{4}>(\\.so(\\.\\d+){{0,3}}))?)$", //Суффикс (необязательный)
                                    Regex.Escape(new string(Path.GetInvalidFileNameChars())),
                                    ImageNameParts.FullName.ToString().ToLower(),
                                    ImageNameParts.Prefix.ToString().ToLower(),
                                    ImageNameParts.Root.ToString().ToLower(),
                                    ImageNameParts.Suffix.ToString().ToLower());
            }
        }
        public override string DefaultExtension
        {
            get { return ".so"; }
        }
        #endregion
    }
}
