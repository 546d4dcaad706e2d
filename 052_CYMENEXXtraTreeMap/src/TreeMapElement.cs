/*
 * Provides abstract bases that link tree map and sunburst elements to HierarchicalElement's
 * cloning and assignment. Each base answers the base clone hook through a type-specific abstract
 * factory, and sends Assign to AssignCore. A notification collection writes its items as text
 * joined with ";". Its string constructor passes the text to an overridable CreateCollection,
 * which does nothing by default.
 */
using System.Linq;
using CYMENEX.XtraTreeMap.Native;
using System.ComponentModel.Design.Serialization;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap
{
    public abstract class TreeMapElement : HierarchicalElement
    {
        protected TreeMapElement() : this(null) { }
        protected TreeMapElement(HierarchicalElement owner) : base(owner) { }

        /// <summary>
        /// Subclasses return a new instance of their own type, which the base class then fills
        /// during cloning.
        /// </summary>
        protected override HierarchicalElement CreateObjectForCloneCore() { return CreateObjectForClone(); }
        protected abstract TreeMapElement CreateObjectForClone();

        public virtual void Assign(TreeMapElement obj)
        {
            AssignCore(obj);
        }
    }
    public abstract class SunburstElement : HierarchicalElement
    {
        protected SunburstElement() : this(null) { }
        protected SunburstElement(HierarchicalElement owner) : base(owner) { }

        protected override HierarchicalElement CreateObjectForCloneCore() { return CreateObjectForClone(); }
        protected abstract SunburstElement CreateObjectForClone();

        public virtual void Assign(SunburstElement obj)
        {
            AssignCore(obj);
        }
    }
    public class TreeMapNotificationCollection<T> : CYMENEX.Utils.NotificationCollection<T>
    {
        const string separator = ";";

        internal TreeMapNotificationCollection(string str)
        {
            // A virtual call from a constructor: a derived override runs before the derived
            // constructor's body, although its field initializers have already run.
            CreateCollection(str, separator);
        }

        public TreeMapNotificationCollection()
        {
        }

        protected virtual void CreateCollection(string str, string separator)
        { 
        }

        public override string ToString()
        {
          // Joins the items with the same ";" separator that the string constructor passes to
          // CreateCollection.
          return  string.Join(separator,InnerList);
        }
    }
}
