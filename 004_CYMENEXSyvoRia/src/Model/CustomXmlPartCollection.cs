/*
 * Collection of custom XML parts whose Remove scans the inner list and stops at the first part
 * that item.Equals accepts. It raises the removal notification with that part's index before
 * removing it, and returns false when nothing matches. CustomXmlPart only adds an empty
 * constructor and an XmlDocument constructor.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.Model
{
    #region CustomXmlPartCollection
    public class CustomXmlPartCollection : ModelCustomXmlPartCollection<CustomXmlPart>
    {
        #region Remove
        public override bool Remove(CustomXmlPart item)
        {
            for (int i = 0; i < Count; i++)
            {
                CustomXmlPart part = InnerList[i];
                if (item.Equals(part))
                {
                    RaiseCustomXmlPartRemoved(part, i);
                    RemoveAtCore(i);
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
    #endregion
    #region CustomXmlPart
    public class CustomXmlPart : ModelCustomXmlPart<ICustomXmlPart>, ICustomXmlPart
    {
        public CustomXmlPart() { }
        public CustomXmlPart(XmlDocument document) : base(document) { }
    } 
    #endregion
}
