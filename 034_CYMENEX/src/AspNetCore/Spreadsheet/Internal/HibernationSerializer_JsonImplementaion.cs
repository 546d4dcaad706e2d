/*
 * Stores and restores a work session's state container as JSON, using System.Text.Json with
 * default options. The whole container is written to the given stream and read back from it.
 */
using System.IO;
using CYMENEX.Web.Office.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal
{
    public class HibernationSerializer_JsonImplementaion : IHibernationContainerSerializer
    {
        public void Serialize(WorkSessionStateContainer hibernationContainer, Stream stream)
        {
            System.Text.Json.JsonSerializer.Serialize(stream, hibernationContainer);
        }

        public WorkSessionStateContainer Deserialize(Stream stream, bool descriptorOnly)
        {
            return System.Text.Json.JsonSerializer.Deserialize<WorkSessionStateContainer>(stream);
        }
    }
}
