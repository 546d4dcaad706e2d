/*
 * Extends the database build form with a ticket number, an access-scripting switch with its object
 * list, and an options-update switch with its object list. Configure hides the distributive and
 * CVS controls, puts the new controls in their places and turns on ticket mode. GetInfo and
 * LoadBuildProfile move these values between the editors and BuildServerInfo, and the XML settings
 * file named by FileSetting is deserialized into the form. The user profile keeps the path of that
 * file, and after a successful build the file is copied next to the build output under the ticket
 * number.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Allabex.Core.Personalization;
using Allabex.Smeta.DomainObjects;
using Allabex.Utilities;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Allabex.Smeta.WinViews.UI
{
  /// <summary>
  /// Представление сборки БД по номеру тикета (v2.0)
  /// </summary>
  public class SmetaBuilderTicketView : SmetaBuilderView, ISmetaBuilderTicketView
  {
    /// <summary>
    /// Ticket number; CheckPathsForInvalidChars accepts only a positive integer here.
    /// </summary>
    private UltraTextEditor m_editorTicket;
    private UltraCheckEditor m_checkAccess;
    /// <summary>
    /// Object codes for access scripting; enabled only while m_checkAccess is checked.
    /// </summary>
    private UltraTextEditor m_editorAccessObjects;
    private UltraCheckEditor m_checkOptions;
    /// <summary>
    /// Object codes for the options update; enabled only while m_checkOptions is checked.
    /// </summary>
    private UltraTextEditor m_editorOptionsObjects;

    /// <summary>
    /// Profile key under which the settings file path is stored and read back.
    /// </summary>
    private const string VIEW_STATE_KEY = "BUILDER_BY_TICKET";

    public override void ShowSuccessMessage(string pathToResultScipts, BuildServerInfo info)
    {
      // Skipped when there is no build info or the settings file is gone; the base message is
      // shown either way.
      if (info != null && File.Exists(FileSetting))
      {
        // With ticket "1234" and info.Path as the output folder, this names 1234.xml in that
        // folder, so the settings used sit beside the build result.
        string filePath = PathHelper.Combine(PartCombineStrategy.Server, info.Path, info.Ticket + ".xml");
        // When the settings file already is that target, deleting the target would delete the
        // source, so nothing is copied.
        if (filePath != FileSetting)
        {
          // File.Copy without overwrite throws on an existing target, so an earlier copy for the
          // same ticket is removed first.
          if (File.Exists(filePath))
            File.Delete(filePath);

          File.Copy(FileSetting, filePath);
        }
      }

      base.ShowSuccessMessage(pathToResultScipts, info);
    }

    protected override void Configure()
    {
      base.Configure();

      // для удоства различия разных обработчиков билдов:
      Text += " по тикету v2.0";

      // отключим ненужные тут элементы:
      ultraTabControl1.Tabs["CVS"].Visible = checkEditorDistributive.Visible =
        checkEditorSetup.Visible = editorDistributive.Visible = ultraLabel13.Visible =
        ultraLabel9.Visible = editorSOHost.Visible = editorSOMask.Visible = ultraLabel10.Visible = false;

      UltraLabel lbNumTicket = new UltraLabel { Text = "Номер тикета" };
      // The ticket label and editor take the spot of the hidden distributive check box; the editor
      // sits 2 pixels higher than the label.
      lbNumTicket.Location = new System.Drawing.Point(checkEditorDistributive.Location.X, checkEditorDistributive.Location.Y);
      ultraTabPageControl3.Controls.Add(lbNumTicket);

      m_editorTicket = new UltraTextEditor();
      m_editorTicket.Location = new System.Drawing.Point(editorPath.Location.X, checkEditorDistributive.Location.Y - 2);
      ultraTabPageControl3.Controls.Add(m_editorTicket);

      // установим параметры других объектов:
      m_checkAccess = new UltraCheckEditor { AutoSize = true, Text = "Скриптовать права доступа к объектам (script p):" };
      // The new check boxes and editors reuse the positions, size and anchor of hidden controls,
      // and each further row is 25 pixels lower.
      m_checkAccess.Location = new System.Drawing.Point(ultraLabel13.Location.X, ultraLabel13.Location.Y);
      m_checkAccess.CheckedChanged += new EventHandler(checkAccess_CheckedChanged);
      ultraTabPageControl3.Controls.Add(m_checkAccess);

      m_editorAccessObjects = new UltraTextEditor();
      m_editorAccessObjects.Location = new System.Drawing.Point(editorDistributive.Location.X + 100, editorDistributive.Location.Y);
      m_editorAccessObjects.Size = new System.Drawing.Size(editorDistributive.Size.Width - 100, editorDistributive.Size.Height);
      m_editorAccessObjects.Anchor = editorDistributive.Anchor;
      ultraTabPageControl3.Controls.Add(m_editorAccessObjects);

      // The initial enabled state follows the check box, because the handler only runs on a later
      // change.
      m_editorAccessObjects.Enabled = m_checkAccess.Checked;

      m_checkOptions = new UltraCheckEditor { AutoSize = true, Text = "Изменение настроек (dbo.X_FORM_*):" };
      m_checkOptions.Location = new System.Drawing.Point(m_checkAccess.Location.X, m_checkAccess.Location.Y + 25);
      m_checkOptions.CheckedChanged += new EventHandler(checkOptions_CheckedChanged);
      ultraTabPageControl3.Controls.Add(m_checkOptions);

      m_editorOptionsObjects = new UltraTextEditor();
      m_editorOptionsObjects.Location = new System.Drawing.Point(m_editorAccessObjects.Location.X, m_editorAccessObjects.Location.Y + 25);
      m_editorOptionsObjects.Size = m_editorAccessObjects.Size;
      m_editorOptionsObjects.Anchor = m_editorAccessObjects.Anchor;
      ultraTabPageControl3.Controls.Add(m_editorOptionsObjects);

      m_editorOptionsObjects.Enabled = m_checkOptions.Checked;

      IsTicketMode = true;
    }

    private void checkOptions_CheckedChanged(object sender, EventArgs e)
    {
      m_editorOptionsObjects.Enabled = m_checkOptions.Checked;
    }

    private void checkAccess_CheckedChanged(object sender, EventArgs e)
    {
      m_editorAccessObjects.Enabled = m_checkAccess.Checked;
    }

    protected override void OnFormViewClosed(FormClosedEventArgs e)
    {
      m_checkOptions.CheckedChanged -= checkOptions_CheckedChanged;
      m_checkAccess.CheckedChanged -= checkAccess_CheckedChanged;

      base.OnFormViewClosed(e);
    }

    protected override BuildServerInfo GetInfo()
    {
      BuildServerInfo info = base.GetInfo();
      // Values are trimmed, so " 42 " is stored as "42".
      info.Ticket = m_editorTicket.Text.Trim();
      info.DoScriptAccess = m_checkAccess.Checked;
      info.ObjectCodesScriptAccess = m_editorAccessObjects.Text.Trim();
      info.DoUpdateOptions = m_checkOptions.Checked;
      info.ObjectCodesUpdateOptions = m_editorOptionsObjects.Text.Trim();
      return info;
    }

    protected override void LoadBuildProfile(BuildServerInfo info)
    {
      base.LoadBuildProfile(info);

      m_editorTicket.Text = info.Ticket;
      m_checkAccess.Checked = info.DoScriptAccess;
      m_editorAccessObjects.Text = info.ObjectCodesScriptAccess;
      m_checkOptions.Checked = info.DoUpdateOptions;
      m_editorOptionsObjects.Text = info.ObjectCodesUpdateOptions;

      // Enabled states are set here directly, so they match the loaded flags even when assigning
      // Checked raises no CheckedChanged.
      m_editorOptionsObjects.Enabled = m_checkOptions.Checked;
      m_editorAccessObjects.Enabled = m_checkAccess.Checked;
    }

    protected override void LoadBuildProfile()
    {
      // DTD processing is prohibited and no resolver is set, so the settings XML cannot pull in
      // external entities.
      XmlReader reader = new XmlTextReader(FileSetting) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(BuildServerInfo));
        // Any failure to deserialize or apply the file, such as an unconfigured or older file, is
        // ignored, and the reader is closed in every case.
        BuildServerInfo info = (BuildServerInfo)serializer.Deserialize(reader);
        LoadBuildProfile(info);
      }
      catch // не настроенный/старый файл
      { }
      finally
      {
        reader.Close();
      }
    }

    protected override bool CheckPathsForInvalidChars()
    {
      if (!base.CheckPathsForInvalidChars())
        return false;

      // The text must parse as an integer above zero. "15" passes, while "0", "-3", "abc" and
      // blank text show an error on the editor. int.TryParse also allows surrounding spaces, which
      // GetInfo trims.
      if (string.IsNullOrEmpty(m_editorTicket.Text) || m_editorTicket.Text.Trim() == string.Empty || !int.TryParse(m_editorTicket.Text, out int parsedTicket) || parsedTicket <= 0)
      {
        ControlUtils.ShowError(m_editorTicket, "Некорректный номер тикета", m_tooltip);
        return false;
      }

      return true;
    }

    protected override void SaveProfile()
    {
      // The current settings file path is added before the base profile is saved, and LoadProfile
      // reads it back under the same key.
      Profile.Add(VIEW_STATE_KEY, FileSetting);
      base.SaveProfile();
    }

    protected override void LoadProfile()
    {
      base.LoadProfile();

      // проверим валидность пути до конф. файла:
      string filaName = null;
      try
      {
        // A stored value that cannot be read as a string is removed from the profile, and nothing
        // is loaded.
        filaName = Profile.Get<string>(VIEW_STATE_KEY);
      }
      catch (Exception)
      {
        Profile.Remove(VIEW_STATE_KEY);
      }

      // The saved path is applied and the file is loaded only if the file still exists; otherwise
      // FileSetting keeps the value the base gave it.
      if (!string.IsNullOrEmpty(filaName) && File.Exists(filaName))
      {
        FileSetting = filaName;
        LoadBuildProfile();
      }
    }
  }
}
