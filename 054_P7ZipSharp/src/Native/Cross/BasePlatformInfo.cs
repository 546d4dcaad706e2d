using System;
namespace P7ZipSharp.Native.Cross
{
    public abstract class BasePlatformInfo : IPlatformInfo
    {
        #region Properties
        /// <summary>
        /// Возвращает название операционной системы как оно записывается в официальной документации.
        /// </summary>
        public virtual string OSName
        {
            // The default is the full Environment.OSVersion string. The Posix subclasses replace
            // it with a fixed name.
            get { return Environment.OSVersion.ToString(); }
        }

        /// <summary>
        /// Возвращает версию операционной системы, для которой выполняется текущий процесс.
        /// </summary>
        public virtual Version OSVersion
        {
            get { return Environment.OSVersion.Version; }
        }

        /// <summary>
        /// Возвращает значение, показывающее, является ли текущая ОС 64-битной или нет.
        /// </summary>
        public virtual bool? Is64BitOS
        {
            // Null means bitness is unknown. Platform.OSArchitecture then returns an empty string.
            get { return null; }
        }
        #endregion
    }
}
