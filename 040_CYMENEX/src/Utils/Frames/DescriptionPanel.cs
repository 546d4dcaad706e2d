/*
 * A note panel that shows no arrow and uses one shared default font. Its text and background
 * follow the system colours as translated by a look and feel. That look and feel is the hosting
 * XtraForm's active one when there is such a form, and otherwise the panel's own. The colours are
 * re-resolved when the handle is created and whenever the look and feel changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils.Frames
{
  public class DescriptionPanel : NotePanel, ISupportLookAndFeel
  {
    private static Font descriptionFontCore;
    private UserLookAndFeel lookAndFeelCore;
    #region Constructors
    public DescriptionPanel()
    {
      ArrowImage = null;
      Font = DescriptionDefaultFont;
    }
    #endregion

    /// <summary>
    /// Lazily filled from the design-time default font on first read and then shared by every
    /// instance, so later changes to that setting are not picked up.
    /// </summary>
    public static Font DescriptionDefaultFont
    {
      get
      {
        if (descriptionFontCore == null)
        {
          descriptionFontCore = WindowsFormsDesignTimeSettings.DefaultDesignTimeFont;
        }
        return descriptionFontCore;
      }
    }
    protected override void OnLookAndFeelChanged(object sender, EventArgs e)
    {
      base.OnLookAndFeelChanged(sender, e);
      UpdateColors();
    }
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      UpdateColors();
    }

    /// <summary>
    /// lookAndFeelCore must be assigned before the two colour lookups, because GetSystemColor reads
    /// it.
    /// </summary>
    private void UpdateColors()
    {
      var xForm = FindForm() as XtraForm;
      lookAndFeelCore = xForm != null ? xForm.LookAndFeel.ActiveLookAndFeel : LookAndFeel;
      ForeColor = GetSystemColor(SystemColors.ControlText);
      BackColor = GetSystemColor(SystemColors.Control);
    }

    private Color GetSystemColor(Color color)
    {
      return LookAndFeelHelper.GetSystemColor(lookAndFeelCore, color);
    }

    protected override void OnBackColorChanged(EventArgs e)
    {
      base.OnBackColorChanged(e);
    }

    #region Properties
    protected override Image Arrow
    {
      get { return null; }
    }

    protected override bool ShouldSerializeArrowImage()
    {
      return false;
    }

    protected override int GetCaptionBorderWidth(int width)
    {
      return 0;
    }
    /// <summary>
    /// Adds a fixed 8 to the caption height, so a height of 20 becomes 28, while the width
    /// contribution is always zero.
    /// </summary>
    protected override int GetCaptionBorderHeight(int height)
    {
      return height + 8;
    }

    protected override int deltaX
    {
      get
      {
        return 0;
      }
    } 
    #endregion
  }
}
