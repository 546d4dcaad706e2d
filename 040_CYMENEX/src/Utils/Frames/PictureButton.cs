/*
 * A picture box that keeps itself centred in the parent it is given. It chooses among normal,
 * hover, pressed and a generated greyed image according to the mouse and Enabled state. It raises
 * ButtonClick when the left button is released inside its bounds. Each chosen image goes to
 * SetActive, which this class leaves empty, so derived types decide what is displayed. After the
 * handlers run, a non-empty processStartLink is passed to SafeProcess.Open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CYMENEX.Data.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Paint;

namespace CYMENEX.Utils.Frames
{
  [ToolboxItem(false)]
  public class PictureButton : PictureBox
  {
    /// <summary>
    /// Key under which ButtonClick handlers are stored in the component's Events list.
    /// </summary>
    private static readonly object buttonClick = new object();
    protected Image normal;
    protected Image hover;
    protected Image pressed;
    protected Image disabled;
    private string processStartLink = string.Empty;

    public PictureButton(Control parent, Image normal, Image hover, Image pressed, string processStartLink)
    {
      BackColor = Color.Transparent;
      SizeMode = PictureBoxSizeMode.CenterImage;
      UpdateImages(normal, hover, pressed);

      // by default
      Image = normal;
      // The control is added to the parent before UpdateLocation runs, because that method reads
      // Parent's size.
      parent.SizeChanged += parent_SizeChanged;
      parent.Controls.Add(this);
      this.processStartLink = processStartLink;
      UpdateLocation();
    }

    /// <summary>
    /// When normal is null, the previously generated disabled image is kept.
    /// </summary>
    public void UpdateImages(Image normal, Image hover, Image pressed)
    {
      this.normal = normal;
      this.hover = hover;
      this.pressed = pressed;
      if (normal != null)
      {
        disabled = GetDisabledImage(normal);
      }
    }

    /// <summary>
    /// Redraws the image at the same size and resolution into a new 32bpp ARGB bitmap through
    /// XPaint.DisabledImageAttr. The caller owns the returned bitmap.
    /// </summary>
    private static Bitmap GetDisabledImage(Image image)
    {
      var disabled = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
      disabled.SetResolution(image.HorizontalResolution, image.VerticalResolution);
      using (var graphics = Graphics.FromImage(disabled))
      {
        graphics.DrawImage(image, new Rectangle(0, 0, disabled.Width, disabled.Height), 0, 0, disabled.Width, disabled.Height, GraphicsUnit.Pixel, XPaint.DisabledImageAttr);
      }
      return disabled;
    }

    private void parent_SizeChanged(object sender, EventArgs e)
    {
      UpdateLocation();
    }

    /// <summary>
    /// Centres the button in the parent using integer halves: in a 200x100 parent, a 50x30 button
    /// goes to (75, 35).
    /// </summary>
    private void UpdateLocation()
    {
      Location = new Point((Parent.Width - Width) / 2, (Parent.Height - Height) / 2);
    }
    #region Properties

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new Image Image
    {
      get { return base.Image; }
      set { base.Image = value; }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
      base.OnMouseEnter(e);
      SetActive(Active, true);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      SetActive(UseDisabled ? disabled : normal, false);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      if (e.Button != MouseButtons.Left) return;
      SetActive(Pressed, true);
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);
      SetActive(Active, true);
    }

    private bool UseDisabled
    {
      get
      {
        return !Enabled && disabled != null;
      }
    }

    /// <summary>
    /// Prefers the disabled image while the button is disabled and one exists, then hover, then
    /// normal.
    /// </summary>
    private Image Active
    {
      get
      {
        if (UseDisabled)
        {
          return disabled;
        }
        return hover ?? normal;
      }
    }

    /// <summary>
    /// Falls back to Active when no pressed image was supplied.
    /// </summary>
    private Image Pressed
    {
      get
      {
        return pressed ?? Active;
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (e.Button != MouseButtons.Left) return;
      // A release outside the client rectangle cancels the click: on a 40x40 button, releasing at
      // (45, 10) only restores the resting image.
      if (new Rectangle(0, 0, Width, Height).Contains(e.Location))
      {
        SetActive(Active, true);
        RaiseButtonClick();
      }
      else
      {
        SetActive(UseDisabled ? disabled : normal, false);
      }
    }

    /// <summary>
    /// Hook that receives the selected image and whether the button is engaged; it does nothing in
    /// this class.
    /// </summary>
    protected virtual void SetActive(Image image, bool active)
    {
    }

    #endregion

    [Description("")]
    [DXCategory("Events")]
    public event EventHandler ButtonClick
    {
      add { Events.AddHandler(buttonClick, value); }
      remove { Events.RemoveHandler(buttonClick, value); }
    }

    /// <summary>
    /// Subscribed handlers are invoked before the link is passed to SafeProcess.Open.
    /// </summary>
    protected virtual void RaiseButtonClick()
    {
      var handler = Events[buttonClick] as EventHandler;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
      if (!string.IsNullOrEmpty(processStartLink))
      {
          CYMENEX.Data.Utils.SafeProcess.Open(processStartLink, null, null);
      }
    }
  }
}
