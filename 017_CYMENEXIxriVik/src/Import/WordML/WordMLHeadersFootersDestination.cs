/*
 * Decides which section header or footer the content of a WordML hdr or ftr element is imported
 * into. Each destination reads the "type" attribute in the importer's word-processing namespace.
 * It makes sure the matching first, even or odd part exists on the current section, and then
 * returns that part. The generic base class handles the content. The two classes differ only in
 * calling the header or footer methods and in which reference table IsSingleHeaderFooter checks.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.History;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.WordML {
    #region HeaderDestination
    public class HeaderDestination : HeaderFooterDestination<SectionHeader> {
        public HeaderDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        /// <summary>
        /// The Ensure call has to come before the property read, so that the part being returned
        /// has already been created on the section.
        /// </summary>
        protected internal override SectionHeader CalculateTargetHeaderFooter(XmlReader reader) {
            string typeString = reader.GetAttribute("type", Importer.WordProcessingNamespaceConst);
            Section section = Importer.CurrentSection;
            switch (typeString) {
                case "first":
                    Importer.EnsureHeaderCreated(section, HeaderFooterType.First);
                    return section.InnerFirstPageHeader;
                case "even":
                    Importer.EnsureHeaderCreated(section, HeaderFooterType.Even);
                    return section.InnerEvenPageHeader;
                case "odd":
                    Importer.EnsureHeaderCreated(section, HeaderFooterType.Odd);
                    return section.InnerOddPageHeader;
                // A missing or unknown type is treated as an invalid file. The null return comes
                // after ThrowInvalidFile.
                default:
                    ((DocumentModelImporter)Importer).ThrowInvalidFile();
                    return null;
            }
        }
        /// <summary>
        /// This is true when the importer's HeaderReferences entry for this header's type equals
        /// exactly 1.
        /// </summary>
        protected override bool IsSingleHeaderFooter() {
            return Importer.HeaderReferences[HeaderFooter.Type] == 1;
        }
    }
    #endregion
    #region FooterDestination
    public class FooterDestination : HeaderFooterDestination<SectionFooter> {
        public FooterDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        protected internal override SectionFooter CalculateTargetHeaderFooter(XmlReader reader) {
            string typeString = reader.GetAttribute("type", Importer.WordProcessingNamespaceConst);
            Section section = Importer.CurrentSection;
            switch (typeString) {
                case "first":
                    Importer.EnsureFooterCreated(section, HeaderFooterType.First);
                    return section.InnerFirstPageFooter;
                case "even":
                    Importer.EnsureFooterCreated(section, HeaderFooterType.Even);
                    return section.InnerEvenPageFooter;
                case "odd":
                    Importer.EnsureFooterCreated(section, HeaderFooterType.Odd);
                    return section.InnerOddPageFooter;
                default:
                    ((DocumentModelImporter)Importer).ThrowInvalidFile();
                    return null;
            }
        }
        protected override bool IsSingleHeaderFooter() {
            // This is the footer form of the check, using FooterReferences for this footer's type.
            return Importer.FooterReferences[HeaderFooter.Type] == 1;
        }
    }
    #endregion
}
