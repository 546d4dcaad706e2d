/*
 * Exposes a repository item's accessible default action, name, description and role through the
 * IDXAccessibleUserInfo interface, reading each value from the item at the time it is requested.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.Accessibility
{
    public class AccessibleEditUserInfoHelper : IDXAccessibleUserInfo, IDisposable
    {

        private RepositoryItem item;

        public AccessibleEditUserInfoHelper(RepositoryItem item)
        {
            this.item = item;
        }

        string IDXAccessibleUserInfo.DefaultAction => item?.AccessibleDefaultActionDescription;

        string IDXAccessibleUserInfo.AccessibleName => item?.AccessibleName;

        string IDXAccessibleUserInfo.AccessibleDescription => item?.AccessibleDescription;

        /// <summary>
        /// With no item, the string members give null and the role falls back to None.
        /// </summary>
        AccessibleRole IDXAccessibleUserInfo.AccessibleRole => item?.AccessibleRole ?? AccessibleRole.None;

        public void Dispose()
        {
            // After Dispose, every member behaves as if no item was ever given.
            item = null;
        }
    }

}
