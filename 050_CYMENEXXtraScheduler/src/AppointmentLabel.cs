/*
 * Represents a scheduler appointment label whose color is kept as a serialized string in
 * NamedColorValue, with an optional ColorId that overrides it with a predefined default color.
 * While ColorId is anything but Nothing, the Color getter and the brush use the default color from
 * GetDefaultColorByStringId rather than the stored string, and setting Color clears ColorId. A
 * SolidBrush is built lazily from the effective color and cached until a color change drops it.
 * Batch updates go through LabelBatchUpdateHandler, and an attached AppointmentLabelStorage
 * reloads property values when its bound row reports a change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler;

public class AppointmentLabel : UserInterfaceObjectWin, IAppointmentLabel, IUserInterfaceObject, IDisposable
{
	/// <summary>
	/// Cached brush from GetBrushInternal. ResetLabelBrush nulls it on color changes, and
	/// SetBrushInternal disposes it when another brush is assigned.
	/// </summary>
	private Brush labelBrush;

	private SchedulerColorId colorId;

	/// <summary>
	/// Color used while ColorId is set. It stays Color.Empty until SetDefaultColor stores one.
	/// </summary>
	private Color defaultColor = Color.Empty;

	[XtraSerializableProperty]
	[Description("Gets or sets the color associated with the appointment label.")]
	[DXCategory("Appearance")]
	public Color Color
	{
		get
		{
			return GetColorInternal();
		}
		set
		{
			// The field is cleared directly, bypassing OnColorIdChanged, so an explicit color
			// takes over without the previous id's default being applied first.
			colorId = SchedulerColorId.Nothing;
			SetColorInternal(value);
		}
	}

	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public SchedulerColorId ColorId
	{
		get
		{
			return colorId;
		}
		set
		{
			// Only a real change reaches OnColorIdChanged, which needs the previous id to choose a
			// fallback color.
			if (!(ColorId == value))
			{
				SchedulerColorId prevValue = colorId;
				colorId = value;
				OnColorIdChanged(prevValue, colorId);
			}
		}
	}

	[Description("")]
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CustomFieldCollection CustomFields => ((IPersistentObject)this).CustomFields;

	internal AppointmentLabelDataStorage AppointmentLabelStorage
	{
		get;
		set;
	}

	/// <summary>
	/// True whenever a predefined id is set. Color and the brush then come from DefaultColor, not
	/// from the stored string.
	/// </summary>
	protected internal bool UseDefaultColor => ColorId != SchedulerColorId.Nothing;

	protected Color DefaultColor => defaultColor;

	[Obsolete("Use the NamedColorValue property instead.")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	int IAppointmentLabel.ColorValue
	{
		get
		{
			return Color.ToArgb();
		}
		set
		{
			// Unlike the Color setter, this leaves ColorId as it is, so while an id is set the
			// Color getter still returns DefaultColor.
			SetColorInternal(Color.FromArgb(value));
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	string IAppointmentLabel.NamedColorValue { get; set; }

	/// <summary>
	/// Maps each of the ten predefined label ids to its skin element name. Nothing and any other id
	/// fall back to NoneLabelColor.
	/// </summary>
	public static string GetSkinElementName(SchedulerColorId colorId)
	{
		switch (colorId)
		{
		case SchedulerColorId.ImportantLabel:
			return SchedulerSkins.ImportantLabelColor;
		case SchedulerColorId.BusinessLabel:
			return SchedulerSkins.BusinessLabelColor;
		case SchedulerColorId.PersonalLabel:
			return SchedulerSkins.PersonalLabelColor;
		case SchedulerColorId.VacationLabel:
			return SchedulerSkins.VacationLabelColor;
		case SchedulerColorId.MustAttendLabel:
			return SchedulerSkins.MustAttendLabelColor;
		case SchedulerColorId.TravelRequiredLabel:
			return SchedulerSkins.TravelRequiredLabelColor;
		case SchedulerColorId.NeedsPreparationLabel:
			return SchedulerSkins.NeedsPreparationLabelColor;
		case SchedulerColorId.BirthdayLabel:
			return SchedulerSkins.BirthdayLabelColor;
		case SchedulerColorId.AnniversaryLabel:
			return SchedulerSkins.AnniversaryLabelColor;
		case SchedulerColorId.PhoneCallLabel:
			return SchedulerSkins.PhoneCallLabelColor;
		default:
			return SchedulerSkins.NoneLabelColor;
		}
	}

	/// <summary>
	/// Same mapping as GetSkinElementName, but to the built-in AppointmentLabelColor values.
	/// Unmatched ids give AppointmentLabelColor.None.
	/// </summary>
	public static Color GetDefaultColorByStringId(SchedulerColorId colorId)
	{
		switch (colorId)
		{
		case SchedulerColorId.ImportantLabel:
			return AppointmentLabelColor.Important;
		case SchedulerColorId.BusinessLabel:
			return AppointmentLabelColor.Business;
		case SchedulerColorId.PersonalLabel:
			return AppointmentLabelColor.Personal;
		case SchedulerColorId.VacationLabel:
			return AppointmentLabelColor.Vacation;
		case SchedulerColorId.MustAttendLabel:
			return AppointmentLabelColor.MustAttend;
		case SchedulerColorId.TravelRequiredLabel:
			return AppointmentLabelColor.TravelRequired;
		case SchedulerColorId.NeedsPreparationLabel:
			return AppointmentLabelColor.NeedsPreparation;
		case SchedulerColorId.BirthdayLabel:
			return AppointmentLabelColor.Birthday;
		case SchedulerColorId.AnniversaryLabel:
			return AppointmentLabelColor.Anniversary;
		case SchedulerColorId.PhoneCallLabel:
			return AppointmentLabelColor.PhoneCall;
		default:
			return AppointmentLabelColor.None;
		}
	}

	[Obsolete("Use AppointmentLabelCollection.CreateNewLabel instead.")]
	public AppointmentLabel()
		: this(string.Empty)
	{
	}

	[Obsolete("Use AppointmentLabelCollection.CreateNewLabel instead.")]
	public AppointmentLabel(string displayName)
		: base(null, displayName)
	{
	}

	[Obsolete("Use AppointmentLabelCollection.CreateNewLabel instead.")]
	public AppointmentLabel(string displayName, string menuCaption)
		: base(null, displayName, menuCaption)
	{
	}

	[Obsolete("Use AppointmentLabelCollection.CreateNewLabel instead.")]
	public AppointmentLabel(Color color, string displayName)
		: base(null, displayName)
	{
		Color = color;
	}

	[Obsolete("Use AppointmentLabelCollection.CreateNewLabel instead.")]
	public AppointmentLabel(Color color, string displayName, string menuCaption)
		: base(null, displayName, menuCaption)
	{
		Color = color;
	}

	protected internal AppointmentLabel(object id, Color color, string displayName, string menuCaption)
		: base(id, displayName, menuCaption)
	{
		Color = color;
	}

	/// <summary>
	/// Compares serialized strings, so a color that serializes to the same text raises no change.
	/// The old Color is read before the store so OnChanged gets both values, and the cached brush
	/// is dropped so the next GetBrushInternal rebuilds it.
	/// </summary>
	protected internal void SetColorInternal(Color value)
	{
		string text = WinColorToStringSerializer.ColorToString(value);
		if (!(((IAppointmentLabel)this).NamedColorValue == text))
		{
			Color color = Color;
			((IAppointmentLabel)this).NamedColorValue = text;
			OnChanged("Color", color, value);
			ResetLabelBrush();
		}
	}

	/// <summary>
	/// While an id is active, the default is also written into NamedColorValue without raising
	/// OnChanged, so the stored string matches what the Color getter returns.
	/// </summary>
	protected internal void SetDefaultColor(Color defColor)
	{
		defaultColor = defColor;
		ResetLabelBrush();
		if (UseDefaultColor)
		{
			string namedColorValue = WinColorToStringSerializer.ColorToString(defColor);
			((IAppointmentLabel)this).NamedColorValue = namedColorValue;
		}
	}

	/// <summary>
	/// The finally keeps BeginUpdate and EndUpdate paired even if base.Assign throws.
	/// </summary>
	protected internal override void Assign(UserInterfaceObject source)
	{
		BeginUpdate();
		try
		{
			base.Assign(source);
		}
		finally
		{
			EndUpdate();
		}
	}

	protected Color GetColorInternal()
	{
		if (UseDefaultColor)
		{
			return DefaultColor;
		}
		return WinColorToStringSerializer.StringToColor(((IAppointmentLabel)this).NamedColorValue);
	}

	/// <summary>
	/// Brushes are tried in order: the cached one, then the base class brush, then a new
	/// SolidBrush. A fully transparent color gets alpha 255 and keeps its RGB, so (0,255,0,0)
	/// paints opaque red and Color.Empty paints opaque black.
	/// </summary>
	protected override Brush GetBrushInternal()
	{
		if (labelBrush != null)
		{
			return labelBrush;
		}
		Brush brush = base.GetBrushInternal();
		if (brush != null)
		{
			return brush;
		}
		Color color = Color.Empty;
		if (UseDefaultColor)
		{
			color = DefaultColor;
		}
		if (color == Color.Empty)
		{
			color = Color;
		}
		if (color.A == 0)
		{
			color = Color.FromArgb(255, color);
		}
		labelBrush = new SolidBrush(color);
		return labelBrush;
	}

	/// <summary>
	/// The cached brush is disposed only when a different brush comes in, so passing it back keeps
	/// it alive. Once it is cleared, GetBrushInternal uses the base brush or builds a new one.
	/// </summary>
	protected override void SetBrushInternal(Brush value)
	{
		if (value != labelBrush && labelBrush != null)
		{
			labelBrush.Dispose();
			labelBrush = null;
		}
		base.SetBrushInternal(value);
	}

	/// <summary>
	/// Nothing is reloaded when no storage is attached. A null or empty property name follows the
	/// PropertyChanged convention for "all properties" and reloads everything; otherwise only the
	/// named property is read again.
	/// </summary>
	protected override void OnRowHandlePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (AppointmentLabelStorage != null)
		{
			if (string.IsNullOrEmpty(e.PropertyName))
			{
				AppointmentLabelStorage.SourceObjectManager.LoadAllProperties(this);
			}
			else
			{
				AppointmentLabelStorage.SourceObjectManager.LoadPropertyValue(this, e.PropertyName);
			}
		}
	}

	/// <summary>
	/// Drops the reference only, so the next GetBrushInternal builds a fresh brush.
	/// </summary>
	protected void ResetLabelBrush()
	{
		labelBrush = null;
	}

	/// <summary>
	/// A new predefined id installs its default color. If the id is cleared while the stored color
	/// deserializes to Empty, the previous id's default is stored as an explicit color; for
	/// example, going from ImportantLabel to Nothing stores AppointmentLabelColor.Important.
	/// </summary>
	protected void OnColorIdChanged(SchedulerColorId prevValue, SchedulerColorId newValue)
	{
		if (!(newValue == SchedulerColorId.Nothing))
		{
			SetDefaultColor(GetDefaultColorByStringId(newValue));
		}
		else if (Color == Color.Empty)
		{
			SetColorInternal(GetDefaultColorByStringId(prevValue));
		}
	}

	/// <summary>
	/// The handler's OnLastEndUpdate tells the attached storage that the label changed.
	/// </summary>
	protected override BatchUpdateHelper CreateBatchUpdateHelper()
	{
		return new BatchUpdateHelper(new LabelBatchUpdateHandler(this));
	}
}
