/*
 * Holds badge image settings on top of the base image options: three tri-state switches and an
 * optional stretch margin. Each property setter passes its field, the new value and the property's
 * name to the inherited SetValue, while the constructor and AssignCore write the fields directly.
 * AssignCore copies the base state first and then these four values, but only when the source is
 * of this same type.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.VisualEffects
{
    public class BadgeImageOptionsDefault : ImageOptions
    {
        #region AllowGlyphSkinning

        private DefaultBoolean allowGlyphSkinning;

        [DefaultValue(DefaultBoolean.Default), Description(""), DXCategory("Appearance")]
        public DefaultBoolean AllowGlyphSkinning
        {
            get { return allowGlyphSkinning; }
            set { SetValue(ref allowGlyphSkinning, value, nameof(AllowGlyphSkinning)); }
        }

        #endregion

        #region StretchImage

        private DefaultBoolean stretchImage;

        [DefaultValue(DefaultBoolean.Default), Description(""), DXCategory("Layout")]
        public DefaultBoolean StretchImage
        {
            get { return stretchImage; }
            set { SetValue(ref stretchImage, value, nameof(StretchImage)); }
        }

        #endregion

        #region ImageStretchMargins

        /// <summary>
        /// Null means no stretch margins were given; DefaultValue(null) and the nullable type
        /// converter let the property grid show and reset that unset state.
        /// </summary>
        private Padding? imageStretchMargins;

        [DefaultValue(null),
        TypeConverter(typeof(Utils.Design.NullableTypeConverter)), Description(""), DXCategory("Layout")]
        public Padding? ImageStretchMargins
        {
            get { return imageStretchMargins; }
            set { SetValue(ref imageStretchMargins, value, nameof(ImageStretchMargins)); }
        }

        #endregion
       

        #region AllowImage

        private DefaultBoolean allowImage;

        [DefaultValue(DefaultBoolean.Default), Description(""), DXCategory("Layout")]
        public DefaultBoolean AllowImage
        {
            get { return allowImage; }
            set { SetValue(ref allowImage, value, nameof(AllowImage)); }
        }

        #endregion

        /// <summary>
        /// Starts all three switches at Default to match their DefaultValue attributes;
        /// imageStretchMargins keeps its null starting value.
        /// </summary>
        public BadgeImageOptionsDefault()
        {
          
            allowImage = DefaultBoolean.Default;
           stretchImage = DefaultBoolean.Default;
            allowGlyphSkinning = DefaultBoolean.Default;
        }

        protected override void AssignCore(ImageOptions source)
        {
            base.AssignCore(source);
            // A source that is a plain ImageOptions or another subclass gives null here, so only
            // the base part is copied and these four values keep their current settings.
            BadgeImageOptionsDefault val = source as BadgeImageOptionsDefault;
            if (val == null)
            {
                return;
            }

           
            // Copies straight into the fields, so the SetValue calls made by the setters are not
            // made here.
            allowImage = val.AllowImage;
            allowGlyphSkinning = val.AllowGlyphSkinning;
            imageStretchMargins = val.ImageStretchMargins;
            stretchImage = val.StretchImage;
        }
    }
}
