/*
 * Carries four read-only flags that tell handlers which aspects of an image URI changed: resource
 * type, URI, client or style.
 */
using System;

namespace CYMENEX.Utils
{
    public class ImageUriChangedEventArgs : EventArgs
    {
        bool isResourceTypeChanged;
        bool isUriChanged;
        bool isClientChanged;
        bool isStyleChanged;

        /// <summary>
        /// Every flag defaults to false, so a caller can use named arguments to set only the ones
        /// that changed.
        /// </summary>
        public ImageUriChangedEventArgs(bool isResourceTypeChanged = false, bool isUriChanged = false, bool isClientChanged = false, bool isStyleChanged = false)
        {
            this.isResourceTypeChanged = isResourceTypeChanged;
            this.isUriChanged = isUriChanged;
            this.isClientChanged = isClientChanged;
            this.isStyleChanged = isStyleChanged;
        }

        public bool IsResourceTypeChanged { get { return isResourceTypeChanged; } }
        public bool IsUriChanged { get { return isUriChanged; } }
        public bool IsClientChanged { get { return isClientChanged; } }
        public bool IsStyleChanged { get { return isStyleChanged; } }
    }
}
