/*
 * Reads a single ActiveX property element and records its name and value attributes, both taken
 * from the ActiveX namespace, in a dictionary the caller passes in. The dictionary is filled in
 * place, so the caller collects every property of a control in one shared map.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
    public class ActiveXPropertyDestination : LeafElementDestination
    {
        public ActiveXPropertyDestination(WordProcessingMLBaseImporter importer, Dictionary<string, string> properties)
            : base(importer)
        {
            Properties = properties;
        }

        Dictionary<string, string> Properties { get; }

        public override void ProcessElementOpen(XmlReader reader)
        {
            base.ProcessElementOpen(reader);
            string objname = Importer.ReadAttribute(reader, "name", "http://schemas.microsoft.com/office/2006/activeX");
            string objval = Importer.ReadAttribute(reader, "value", "http://schemas.microsoft.com/office/2006/activeX");
            // Dictionary.Add throws if a property name repeats within the same dictionary.
            Properties.Add(objname, objval);
        }
    }
}
