using System.IO;
using System.Xml.Serialization;

namespace Allabex.Utilities.Serialization
{
    /// <summary>
    /// Absent from the first commit; written for PerformanceAnalyzer.Stop.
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
