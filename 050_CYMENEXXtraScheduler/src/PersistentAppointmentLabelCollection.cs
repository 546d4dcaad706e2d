/*
 * Editable, design-time serializable collection of appointment labels that also serves as the
 * label storage interface. The default content is eleven labels with ids 0 to 10. Each default
 * label takes localized display and menu strings and a color id in place of a fixed color. Every
 * Add and CreateNewLabel overload builds its label through the base CreateItem and then sets a
 * color or a color id. The explicit interface members cast to the concrete label type and forward
 * to the public methods.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using CYMENEX.Data;

using CYMENEX.XtraEditors;



namespace CYMENEX.XtraScheduler
{
	#region PersistentAppointmentLabelCollection

	/// <summary>
	/// Code generation for this collection in the form designer is delegated to the named CodeDom
	/// serializer.
	/// </summary>
	[DesignerSerializer("CYMENEX.XtraScheduler.Design.PersistentAppointmentLabelCollectionCodeDomSerializer, CYMENEX.XtraScheduler.Design, Culture=neutral", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	public class PersistentAppointmentLabelCollection : UserInterfaceObjectWinCollection<AppointmentLabel>, IAppointmentLabelStorage
	{
		/// <summary>
		/// Builds a new collection on each call, so callers never share the default label set.
		/// </summary>
		internal static PersistentAppointmentLabelCollection GetDefaultCollection()
		{
			PersistentAppointmentLabelCollection labels = new PersistentAppointmentLabelCollection();

			labels.Add(labels.CreateItem(0, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_None, CYMENEX.XtraScheduler.Localization.SchedulerStringId.NoneLabelMenuCaption, SchedulerColorId.NoneLabel));
			labels.Add(labels.CreateItem(1, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_Important, CYMENEX.XtraScheduler.Localization.SchedulerStringId.ImportantLabelMenuCaption, SchedulerColorId.ImportantLabel));
			labels.Add(labels.CreateItem(2, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_Business, CYMENEX.XtraScheduler.Localization.SchedulerStringId.BusinessLabelMenuCaption, SchedulerColorId.BusinessLabel));
			labels.Add(labels.CreateItem(3, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_Personal, CYMENEX.XtraScheduler.Localization.SchedulerStringId.PersonalLabelMenuCaption, SchedulerColorId.PersonalLabel));
			labels.Add(labels.CreateItem(4, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_Vacation, CYMENEX.XtraScheduler.Localization.SchedulerStringId.VacationLabelMenuCaption, SchedulerColorId.VacationLabel));
			labels.Add(labels.CreateItem(5, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_MustAttend, CYMENEX.XtraScheduler.Localization.SchedulerStringId.MustAttendLabelMenuCaption, SchedulerColorId.MustAttendLabel));
			labels.Add(labels.CreateItem(6, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_TravelRequired, CYMENEX.XtraScheduler.Localization.SchedulerStringId.TravelRequiredLabelMenuCaption, SchedulerColorId.TravelRequiredLabel));
			labels.Add(labels.CreateItem(7, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_NeedsPreparation, CYMENEX.XtraScheduler.Localization.SchedulerStringId.NeedsPreparationLabelMenuCaption, SchedulerColorId.NeedsPreparationLabel));
			labels.Add(labels.CreateItem(8, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_Birthday, CYMENEX.XtraScheduler.Localization.SchedulerStringId.BirthdayLabelMenuCaption, SchedulerColorId.BirthdayLabel));
			labels.Add(labels.CreateItem(9, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_Anniversary, CYMENEX.XtraScheduler.Localization.SchedulerStringId.AnniversaryLabelMenuCaption, SchedulerColorId.AnniversaryLabel));
			labels.Add(labels.CreateItem(10, CYMENEX.XtraScheduler.Localization.SchedulerStringId.Label_PhoneCall, CYMENEX.XtraScheduler.Localization.SchedulerStringId.PhoneCallLabelMenuCaption, SchedulerColorId.PhoneCallLabel));

			return labels;
		}

		/// <summary>
		/// Base hook for a bare label; it starts white until a caller sets a color or color id.
		/// </summary>
		protected internal override AppointmentLabel CreateItemInstance(object id, string displayName, string menuCaption)
		{
			return new AppointmentLabel(id, Color.White, displayName, menuCaption);
		}

		/// <summary>
		/// The current item count is offered as the next default id, e.g. 11 after the default
		/// labels are loaded.
		/// </summary>
		protected internal override object ProvideDefaultId()
		{
			return Count;
		}

		/// <summary>
		/// Resolves both localizer strings before the label is built. It then clears the explicit
		/// color and stores the color id, so the label carries a color id and no fixed color.
		/// </summary>
		protected AppointmentLabel CreateItem(object id, CYMENEX.XtraScheduler.Localization.SchedulerStringId stringId, CYMENEX.XtraScheduler.Localization.SchedulerStringId menuCaptionId, SchedulerColorId colorId)
		{
			string displayName = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(stringId);
			string menuCaption = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(menuCaptionId);
			AppointmentLabel result = CreateItem(id, displayName, menuCaption);
			result.SetColorInternal(Color.Empty);
			result.ColorId = colorId;
			return result;

		}

		protected internal override UserInterfaceObjectCollection<AppointmentLabel> CreateDefaultContent()
		{
			return GetDefaultCollection();
		}

		/// <summary>
		/// Copies id, color and texts through the constructor, sets ColorId explicitly, then lets
		/// Assign copy the remaining state from the source.
		/// </summary>
		protected internal override AppointmentLabel CloneItem(AppointmentLabel item)
		{
			AppointmentLabel result = new AppointmentLabel(item.Id, item.Color, item.DisplayName, item.MenuCaption);
			result.ColorId = item.ColorId;
			result.Assign(item);
			return result;
		}

		/// <summary>
		/// The display name doubles as the menu caption, and the id passed on is null.
		/// </summary>
		public int Add(Color color, string displayName)
		{
			return Add(color, displayName, displayName);
		}

		public int Add(Color color, string displayName, string menuCaption)
		{
			return Add(null, displayName, menuCaption, color);
		}

		/// <summary>
		/// Same color-id pattern as the localized CreateItem helper, but with caller-supplied texts
		/// and a null id.
		/// </summary>
		public int Add(SchedulerColorId colorId, string displayName, string menuCaption)
		{
			AppointmentLabel label = CreateItem(null, displayName, menuCaption);
			label.SetColorInternal(Color.Empty);
			label.ColorId = colorId;
			return Add(label);
		}

		/// <summary>
		/// Every color-based Add overload ends here: the label is built, given its explicit color,
		/// and appended; the result of the base Add is returned.
		/// </summary>
		public int Add(object id, string displayName, string menuCaption, Color labelColor)
		{
			AppointmentLabel label = CreateItem(id, displayName, menuCaption);
			label.Color = labelColor;
			return Add(label);
		}

		/// <summary>
		/// These overloads only build a label and return it, without the Add call the Add overloads
		/// make; missing texts fall back to the display name.
		/// </summary>
		public new AppointmentLabel CreateNewLabel(string displayName)
		{
			return CreateNewLabel(null, displayName, displayName);
		}

		public new AppointmentLabel CreateNewLabel(object id, string displayName)
		{
			return CreateNewLabel(id, displayName, displayName);
		}

		public new AppointmentLabel CreateNewLabel(object id, string displayName, string menuCaption)
		{
			return CreateItem(id, displayName, menuCaption);
		}

		/// <summary>
		/// Like the three-text overload, but an explicit color replaces the white default.
		/// </summary>
		public new AppointmentLabel CreateNewLabel(object id, string displayName, string menuCaption, Color color)
		{
			AppointmentLabel label = CreateItem(id, displayName, menuCaption);
			label.Color = color;
			return label;
		}
		#region IAppointmentLabelStorage implementation
		IAppointmentLabel IAppointmentLabelStorage.CreateNewLabel(string displayName)
		{
			return CreateNewLabel(displayName);
		}

		IAppointmentLabel IAppointmentLabelStorage.CreateNewLabel(object id, string displayName)
		{
			return CreateNewLabel(id, displayName);
		}

		IAppointmentLabel IAppointmentLabelStorage.CreateNewLabel(object id, string displayName, string menuCaption)
		{
			return CreateNewLabel(id, displayName, menuCaption);
		}

		/// <summary>
		/// Disposes each label in enumeration order but leaves the collection's contents in place.
		/// An item that is not IDisposable makes the cast throw.
		/// </summary>
		public void Dispose()
		{
			foreach (AppointmentLabel item in this)
				((IDisposable)item).Dispose();
		}
		#endregion

		#region IStorageCollection<IAppointmentLabel> implementation
		/// <summary>
		/// These members cast the interface item to AppointmentLabel, so passing any other
		/// IAppointmentLabel implementation throws InvalidCastException.
		/// </summary>
		int IStorageCollection<IAppointmentLabel>.IndexOf(IAppointmentLabel item)
		{
			return IndexOf((AppointmentLabel)item);
		}

		IAppointmentLabel IStorageCollection<IAppointmentLabel>.GetById(object id)
		{
			return GetById(id);
		}

		IAppointmentLabel IStorageCollection<IAppointmentLabel>.GetByIndex(int index)
		{
			return GetByIndex(index);
		}

		int IStorageCollection<IAppointmentLabel>.Add(IAppointmentLabel item)
		{
			return Add((AppointmentLabel)item);
		}

		bool IStorageCollection<IAppointmentLabel>.Remove(IAppointmentLabel item)
		{
			return Remove((AppointmentLabel)item);
		}
		#endregion

		#region IEnumerable<IAppointmentLabel> implementation
		/// <summary>
		/// Exposes the collection's own enumerator as a sequence of the interface type.
		/// </summary>
		IEnumerator<IAppointmentLabel> IEnumerable<IAppointmentLabel>.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
	#endregion
}
