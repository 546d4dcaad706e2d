using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.Utils
{
	public class SetOptions
	{
        /// <summary>
        /// Gets array of names.
        /// Values of elements are names of Bools in obj
        /// </summary>
        public static ArrayList GetOptionNames(object obj)
        {
            // Lists only browsable bool properties, sorted by name.
            ArrayList arList = new ArrayList();
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);

            foreach (PropertyDescriptor prop in props)
            {
                if (prop.PropertyType.Equals(typeof(bool)) && prop.IsBrowsable)
                {
                    arList.Add(prop.Name);
                }
            }
            arList.Sort();
            return arList;
        }

        /// <summary>
        /// Gets value of property by string.
        /// String should contain property name
        /// </summary>
        public static bool OptionValueByString(string s, object obj)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);

            foreach (PropertyDescriptor prop in props)
            {
                // The name match is exact and case-sensitive. Non-browsable bool properties can
                // still be read here and set below.
                if (prop.PropertyType.Equals(typeof(bool)) && prop.Name == s)
                {
                    return (bool)prop.GetValue(obj);
                }
            }
            // A missing name also returns false, so it cannot be told apart from an option that is
            // off.
            return(false);
        }
        
        /// <summary>
        /// Set value of Bool Property of object
        /// </summary>
        /// <param name="s">name of property</param>
        /// <param name="obj">object</param>
        /// <param name="ch">new value</param>
        public static void SetOptionValueByString(string s, object obj, bool ch)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);

            foreach (PropertyDescriptor prop in props)
            {
                // Unknown names and non-bool properties are ignored without error.
                if (prop.PropertyType.Equals(typeof(bool)) && prop.Name == s)
                {
                    prop.SetValue(obj, ch);
                    return;
                }
            }
        }
    }
}
