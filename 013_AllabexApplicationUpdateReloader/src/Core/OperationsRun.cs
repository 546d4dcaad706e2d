// The update set (files to delete, to keep, not to archive) read from UpdateSet.xml in the
// application folder.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Allabex.ApplicationUpdate.Core
{
    /// <summary>
    /// &lt;UpdateSet&gt;&lt;Delete&gt;&lt;File&gt;old.dll&lt;/File&gt;&lt;/Delete&gt;&lt;Restory/&gt;&lt;DontBackup/&gt;&lt;/UpdateSet&gt;;
    /// имена файлов - относительно каталога приложения.
    /// </summary>
    [XmlRoot("UpdateSet")]
    public class UpdateSetXml
    {
        /// <summary>Файлы, удаляемые из приложения.</summary>
        [XmlArrayItem("File")]
        public List<string> Delete { get; set; } = new List<string>();

        /// <summary>Файлы из Delete, которые все же остаются.</summary>
        [XmlArrayItem("File")]
        public List<string> Restory { get; set; } = new List<string>();

        /// <summary>Файлы, не помещаемые в архив.</summary>
        [XmlArrayItem("File")]
        public List<string> DontBackup { get; set; } = new List<string>();
    }

    public class OperationsRun
    {
        private const string UpdateSetFileName = "UpdateSet.xml";

        public UpdateSetXml UpdateSetXml { get; private set; }

        /// <summary>Загружает UpdateSet.xml из каталога приложения; нет файла - пустой набор.</summary>
        public void Run(string appPath)
        {
            var file = Path.Combine(appPath, UpdateSetFileName);
            if (!File.Exists(file))
            {
                UpdateSetXml = new UpdateSetXml();
                return;
            }
            using (var stream = File.OpenRead(file))
            {
                UpdateSetXml = (UpdateSetXml)new XmlSerializer(typeof(UpdateSetXml)).Deserialize(stream);
            }
        }
    }
}
