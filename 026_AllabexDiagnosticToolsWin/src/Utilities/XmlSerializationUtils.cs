using System.IO;
using System.Xml.Serialization;

namespace Allabex.Utilities.Serialization
{
    /// <summary>
    /// Writes an object to an XML file (PerformanceAnalyzer.Stop).
    /// </summary>
    public static class XmlSerializationUtils
    {
        public static void XmlSerializeToFile(object value, string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(value.GetType()).Serialize(stream, value);
            }
        }
    }
}
