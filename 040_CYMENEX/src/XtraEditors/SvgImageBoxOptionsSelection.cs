/*
 * Holds the item-selection settings of an SvgImageBox in the base class's named property store.
 * SelectionMode and UseCtrlToMultiSelect both start at Default. The internal flags turn them into
 * plain booleans for the control.
 */
using System.ComponentModel;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SvgImageBoxOptionsSelection : SvgImageBoxBaseOptions {
		SvgImageBox owner;
		public SvgImageBoxOptionsSelection(SvgImageBox owner) {
			this.owner = owner;
			// Registered defaults match the DefaultValue attributes below, so Default reads as
			// unchanged for both properties.
			InitPropertyDefaultValue<SvgImageItemSelectionMode>("SelectionMode", SvgImageItemSelectionMode.Default);
			InitPropertyDefaultValue<DefaultBoolean>("UseCtrlToMultiSelect", DefaultBoolean.Default);
		}
		public void Assign(SvgImageBoxOptionsSelection options) {
			base.Assign(options);
		}
		[DefaultValue(SvgImageItemSelectionMode.Default), Category("Behavior")]
		[Description("Gets or sets item selection mode.")]
		public SvgImageItemSelectionMode SelectionMode {
			get { return GetPropertyValue<SvgImageItemSelectionMode>("SelectionMode"); }
			set { SetPropertyValue<SvgImageItemSelectionMode>("SelectionMode", value); }
		}
		[DefaultValue(DefaultBoolean.Default), Category("Behavior")]
		[Description("Gets or sets whether a user needs to press the CTRL key to select image items by clicking them  with the mouse cursor.  This property is in effect in Multiple selection mode.")]
		public DefaultBoolean UseCtrlToMultiSelect {
			get { return GetPropertyValue<DefaultBoolean>("UseCtrlToMultiSelect"); }
			set { SetPropertyValue<DefaultBoolean>("UseCtrlToMultiSelect", value); }
		}
		protected override SvgImageBox Control { get { return owner; } }
		/// <summary>
		/// Only Single turns multiple selection off, so Default counts as multiple here. For
		/// example, SelectionMode = Default yields true.
		/// </summary>
		internal bool CanUseMultipleSelection { get { return SelectionMode != SvgImageItemSelectionMode.Single; } }
		/// <summary>
		/// Only an explicit True turns this on. Default and False both yield false, so without a
		/// setting a plain click adds to the selection.
		/// </summary>
		internal bool CanUseCtrlToMultiSelect { get { return UseCtrlToMultiSelect == DefaultBoolean.True; } }
	}
}
