/*
 * A class-level attribute that records a preferred ImageSize, fixed at construction and exposed
 * read-only.
 */
using CYMENEX.Utils.Design;
using System;

namespace CYMENEX.Utils
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ImageUriPreferencesAttribute : Attribute
    {
        ImageSize preferredImageSize;

        public ImageUriPreferencesAttribute(ImageSize preferredImageSize)
        {
            this.preferredImageSize = preferredImageSize;
        }

        public ImageSize PreferredImageSize { get { return preferredImageSize; } }
    }
}
