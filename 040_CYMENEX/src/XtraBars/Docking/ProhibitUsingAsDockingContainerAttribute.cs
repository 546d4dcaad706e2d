/*
 * Marks a container type as not to be used as a docking container; IsDefined returns false for
 * null and checks the type descriptor's attribute collection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.XtraBars.Docking {
	public class ProhibitUsingAsDockingContainerAttribute : Attribute {
		public static bool IsDefined(ContainerControl container) {
			if(container == null) {
				return false;
			}
			AttributeCollection attributes = TypeDescriptor.GetAttributes(container);
			return attributes != null && attributes[typeof(ProhibitUsingAsDockingContainerAttribute)] != null;
		}
	}
}
