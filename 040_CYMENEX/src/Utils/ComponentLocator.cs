/*
 * Keeps a static list of routines that map a control to a related component. FindComponents runs
 * the routines in registration order and yields each non-null result, and it yields nothing until
 * a routine is registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.Utils
{public class ComponentLocator
    {
        static IList<Func<Control, Component>> findRoutines;
        public static void RegisterFindRoutine(Func<Control, Component> routine)
        {
            if(findRoutines == null)
                findRoutines = new List<Func<Control, Component>>();
            findRoutines.Add(routine);
        }
        public static IEnumerable<Component> FindComponents(Control container)
        {
            if(findRoutines == null) yield break;
            for(int i = 0; i < findRoutines.Count; i++)
            {
                var relation = findRoutines[i](container);
                if(relation != null)
                    yield return relation;
            }
        }
    }
}
