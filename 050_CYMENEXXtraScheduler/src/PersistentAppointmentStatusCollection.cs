/*
 * Editable collection of appointment statuses that also serves as the status storage interface.
 * The default content has one status for each AppointmentStatusType value except Custom. Each
 * default status gets a localized name, a default color turned into a type-specific brush, and an
 * id equal to the count at creation. The Add overloads turn a color or a type into a brush and all
 * end in the five-argument Add. The explicit interface members cast and forward to the public
 * methods.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


using CYMENEX.Data;

using CYMENEX.XtraEditors;



namespace CYMENEX.XtraScheduler
{
	#region PersistentAppointmentStatusCollection

	public class PersistentAppointmentStatusCollection : UserInterfaceObjectWinCollection<AppointmentStatus>, IAppointmentStatusStorage
	{

		/// <summary>
		/// Busy and Tentative share one color. The default branch returns white for Free, Custom
		/// and any other value.
		/// </summary>
		public static Color GetDefaultStatusColor(AppointmentStatusType type)
		{
			switch (type)
			{
				case AppointmentStatusType.OutOfOffice: return SchedulerCompatibility.StatusOutOfOfficeColor;
				case AppointmentStatusType.Busy: return Color.FromArgb(74, 135, 226);
				case AppointmentStatusType.Tentative: return Color.FromArgb(74, 135, 226);
				case AppointmentStatusType.WorkingElsewhere: return Color.FromArgb(147, 123, 209);
				default: return Color.White;
			}
		}

		/// <summary>
		/// Walks the enum values in the order Enum.GetValues returns them and skips Custom. Each
		/// status is created before it is added, so its id is the count at that moment, e.g. 0 for
		/// the first and 1 for the second, as long as each Add appends one item.
		/// </summary>
		internal static PersistentAppointmentStatusCollection GetDefaultCollection()
		{
			PersistentAppointmentStatusCollection statuses = new PersistentAppointmentStatusCollection();
			IList enumValues = Enum.GetValues(typeof(AppointmentStatusType));
			int length = enumValues.Count;
			for (int i = 0; i < length; i++)
			{
				AppointmentStatusType statusType = (AppointmentStatusType)enumValues[i];
				if (statusType == AppointmentStatusType.Custom)
					continue;
				statuses.Add(statuses.CreateDefaultStatusByType(statusType));
			}
			return statuses;
		}

		public int Add(Color color, string displayName)
		{
			return Add(color, displayName, displayName);
		}

		/// <summary>
		/// A plain color becomes a new SolidBrush on a Custom status with a null id; the display
		/// name doubles as the menu caption.
		/// </summary>
		public int Add(Color color, string displayName, string menuCaption)
		{
			return Add(null, AppointmentStatusType.Custom, displayName, menuCaption, new SolidBrush(color));
		}

		public int Add(AppointmentStatusType type, string displayName, string menuCaption, Brush brush)
		{
			return Add(null, type, displayName, menuCaption, brush);
		}

		/// <summary>
		/// The brush comes from the helper for the given type and color, so it can differ from a
		/// plain solid fill.
		/// </summary>
		public int Add(AppointmentStatusType type, string displayName, string menuCaption, Color color)
		{
			Brush brush = CYMENEX.XtraScheduler.Internal.SchedulerBrushHelper.GetBrushFromAppointmentStatusType(type, color);
			return Add(null, type, displayName, menuCaption, brush);
		}

		/// <summary>
		/// Every Add overload ends here: the status is built, given its type and brush, and
		/// appended.
		/// </summary>
		public int Add(object id, AppointmentStatusType type, string displayName, string menuCaption, Brush brush)
		{
			AppointmentStatus status = CreateItem(id, displayName, menuCaption);
			status.Type = type;
			status.Brush = brush;
			return Add(status);
		}


		/// <summary>
		/// The first status of that type in collection order wins. AppointmentStatus.Empty is
		/// returned when none matches, so callers never receive null.
		/// </summary>
		public AppointmentStatus GetByType(AppointmentStatusType type)
		{
			AppointmentStatus result = this.FirstOrDefault(s => s.Type == type);
			if (result == null)
				result = AppointmentStatus.Empty;
			return result;
		}

		public new AppointmentStatus CreateNewStatus(string displayName)
		{
			return CreateNewStatus(null, displayName, displayName);
		}

		public new AppointmentStatus CreateNewStatus(object id, string displayName)
		{
			return CreateNewStatus(id, displayName, displayName);
		}

		/// <summary>
		/// Statuses built by these overloads are not added to the collection. This overload forces
		/// the type to Custom.
		/// </summary>
		public new AppointmentStatus CreateNewStatus(object id, string displayName, string menuCaption)
		{
			AppointmentStatus status = CreateItem(id, displayName, menuCaption);
			status.Type = AppointmentStatusType.Custom;
			return status;
		}

		/// <summary>
		/// This overload sets the brush but leaves Type as the created item has it.
		/// </summary>
		public new AppointmentStatus CreateNewStatus(object id, string displayName, string menuCaption, Brush brush)
		{
			AppointmentStatus status = CreateItem(id, displayName, menuCaption);
			status.Brush = brush;
			return status;
		}

		/// <summary>
		/// Disposes each status but leaves the collection's contents in place. An item that is not
		/// IDisposable makes the cast throw.
		/// </summary>
		public void Dispose()
		{
			foreach (AppointmentStatus status in this)
				((IDisposable)status).Dispose();
		}

		protected internal override object ProvideDefaultId()
		{
			return this.Count;
		}

		/// <summary>
		/// Base hook for a bare status: white and Custom until a caller sets a type or brush.
		/// </summary>
		protected internal override AppointmentStatus CreateItemInstance(object id, string displayName, string menuCaption)
		{
			return new AppointmentStatus(id, Color.White, AppointmentStatusType.Custom, displayName, menuCaption);
		}

		/// <summary>
		/// Types outside the five named cases keep empty display and menu strings. Unlike the Add
		/// path, the id comes from ProvideDefaultId and not from the caller.
		/// </summary>
		protected internal AppointmentStatus CreateDefaultStatusByType(AppointmentStatusType type)
		{
			Brush brush = null;
			string displayName = string.Empty;
			string menuCaption = string.Empty;
			switch (type)
			{
				case AppointmentStatusType.Free:
					displayName = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.Free);
					menuCaption = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.FreeMenuCaption);
					break;
				case AppointmentStatusType.OutOfOffice:
					displayName = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.OutOfOffice);
					menuCaption = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.OutOfOfficeMenuCaption);
					break;
				case AppointmentStatusType.Tentative:
					displayName = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.Tentative);
					menuCaption = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.TentativeMenuCaption);
					break;
				case AppointmentStatusType.Busy:
					displayName = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.Busy);
					menuCaption = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.BusyMenuCaption);
					break;
				case AppointmentStatusType.WorkingElsewhere:
					displayName = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.WorkingElsewhere);
					menuCaption = CYMENEX.XtraScheduler.Localization.SchedulerLocalizer.GetString(CYMENEX.XtraScheduler.Localization.SchedulerStringId.WorkingElsewhereMenuCaption);
					break;
			}

			Color color = GetDefaultStatusColor(type);
			brush = CYMENEX.XtraScheduler.Internal.SchedulerBrushHelper.GetBrushFromAppointmentStatusType(type, color);
			return new AppointmentStatus(ProvideDefaultId(), brush, type, displayName, menuCaption);
		}

		/// <summary>
		/// Copies id, brush, type and texts through the constructor, then lets Assign copy the
		/// remaining state.
		/// </summary>
		protected internal override AppointmentStatus CloneItem(AppointmentStatus item)
		{
			AppointmentStatus result = new AppointmentStatus(item.Id,
				item.Brush, item.Type, item.DisplayName, item.MenuCaption);
			result.Assign(item);
			return result;
		}

		/// <summary>
		/// Returns a new default collection on each call.
		/// </summary>
		protected internal override UserInterfaceObjectCollection<AppointmentStatus> CreateDefaultContent()
		{
			return GetDefaultCollection();
		}

		#region IAppointmentStatusStorage implementation
		IAppointmentStatus IAppointmentStatusStorage.GetByType(AppointmentStatusType type)
		{
			return GetByType(type);
		}

		IAppointmentStatus IAppointmentStatusStorage.CreateNewStatus(string displayName)
		{
			return CreateNewStatus(displayName);
		}

		IAppointmentStatus IAppointmentStatusStorage.CreateNewStatus(object id, string displayName)
		{
			return CreateNewStatus(id, displayName);
		}

		IAppointmentStatus IAppointmentStatusStorage.CreateNewStatus(object id, string displayName, string menuCaption)
		{
			return CreateNewStatus(id, displayName, menuCaption);
		}
		#endregion

		#region IStorageCollection<IAppointmentStatus> implementation
		/// <summary>
		/// The casts throw InvalidCastException for an IAppointmentStatus of any other concrete
		/// type.
		/// </summary>
		int IStorageCollection<IAppointmentStatus>.IndexOf(IAppointmentStatus item)
		{
			return IndexOf((AppointmentStatus)item);
		}

		IAppointmentStatus IStorageCollection<IAppointmentStatus>.GetById(object id)
		{
			return GetById(id);
		}

		IAppointmentStatus IStorageCollection<IAppointmentStatus>.GetByIndex(int index)
		{
			return GetByIndex(index);
		}

		int IStorageCollection<IAppointmentStatus>.Add(IAppointmentStatus item)
		{
			return Add((AppointmentStatus)item);
		}

		bool IStorageCollection<IAppointmentStatus>.Remove(IAppointmentStatus item)
		{
			return Remove((AppointmentStatus)item);
		}
		#endregion

		#region IEnumerable<IAppointmentStatus> implementation
		IEnumerator<IAppointmentStatus> IEnumerable<IAppointmentStatus>.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}

	#endregion
}
