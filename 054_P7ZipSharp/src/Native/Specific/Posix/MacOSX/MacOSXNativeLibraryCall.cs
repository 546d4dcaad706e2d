using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;
using P7ZipSharp.Native.Cross.Image;

namespace P7ZipSharp.Native.Specific.Posix.MacOSX
{
    public class MacOSXNativeLibraryCall : PosixNativeLibraryCall
    {
        #region Properties
        /// <summary>
        /// Имена файлов, загружаемых при помощи Mac OS X-реализации P/Invoke, должны соответствовать следующим условиям:
        /// 1. Может быть указан префикс "lib";
        /// 2. Корень содержит любые символы, кроме символов, недопустимых в пути к файлу для данной платформы, а также точки;
        /// 3. Может быть указан суффикс ".dylib";
        /// Примеры допустимых имён:
        /// 1. libFoobar.dylib
        /// 2. Foobar.dylib
        /// 3. libFoobar
        /// 4. Foobar
        /// </summary>
        public override string ImageNameRegExp
        {
            [SuppressMessage("ReSharper", "BitwiseOperatorOnEnumWithoutFlags")]
            get
            {
                // Version numbers come before ".dylib", e.g. "libz.1.2.dylib" gives prefix "lib",
                // root "z", suffix ".1.2.dylib". A name such as "libFoo.so" still matches, with
                // root "Foo.so" and an empty suffix.
                return string.Format("^(?!^-[^{0}]*$)" +
                                     "(?<{1}>" +
                                     "(?<{2}>(lib)?)" + //Префикс (необязательный)
                                     "(?<{3}>[^{0}\\.]*(\\.[^{0}\\.]+)*?)" + //Корень
                                     "(?<{4}>((\\.\\d+){{0,3}})\\.dylib)?)$", //Суффикс (необязательный)
                                    Regex.Escape(new string(Path.GetInvalidFileNameChars())),
                                    ImageNameParts.FullName.ToString().ToLower(),
                                    ImageNameParts.Prefix.ToString().ToLower(),
                                    ImageNameParts.Root.ToString().ToLower(),
                                    ImageNameParts.Suffix.ToString().ToLower());
            }
        }
        public override string DefaultExtension
        {
            get { return ".dylib"; }
        }
        #endregion
    }
}
