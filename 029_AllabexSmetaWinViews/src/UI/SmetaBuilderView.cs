/*
 * Shows a tabbed settings form for building a server script package: a work path, a source path,
 * an optional distributive, object editor labels, SVN and CVS revision ranges, and a list of
 * composite output files. Draw calls Configure, which wires the checkbox, editor button and
 * toolbar handlers, and OnFormViewClosed removes the same set. The settings round-trip as an
 * XML-serialized BuildServerInfo: GetInfo reads the controls and LoadBuildProfile writes them
 * back. The path in FileSetting decides where SaveBuildProfile writes. Lookups go out as the
 * ServerFolders, ObjectEditorLabels and ServerObjectsList events, and come back through
 * TreeSelect, ObjectEditorLabelsSelect and BindServerList. The Build button validates every
 * enabled tab, saves the profile and only then raises Build with the saved info.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.Tree;
using Allabex.Core.Utils;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainControllers.Presenters;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using ControlUtils = Allabex.Smeta.WinViews.Utils.ControlUtils;
using ResourceProvider = Allabex.Core.ResourceProvider;

namespace Allabex.Smeta.WinViews.UI
{
	/// <summary>
	/// Класс представления формы
	/// </summary>
	public class SmetaBuilderView : NestedFormView, ISmetaBuilderView
	{
		/// <summary>
		/// Сеттрер пути для конфигураций (в заголовке окна выводится)
		/// </summary>
		protected string FileSetting
		{
			get { return m_fileSetting; }
			set
			{
				m_fileSetting = value;

				// The window title keeps the current profile path as a " [path]" suffix. For
				// example, "Суперсборщик сметы" with "C:\p.xml" becomes "Суперсборщик сметы
				// [C:\p.xml]". A later assignment finds the existing " [" and replaces everything
				// from there, so the suffix never stacks.
				int index = Text.IndexOf(" [", StringComparison.Ordinal);

				if (index == -1)
				{
					Text += " [" + m_fileSetting + "]";
				}
				else
				{
					Text = StringHelper.SubString(Text, 0, index) + " [" + m_fileSetting + "]";
				}
			}
		}

		/// <summary>
		/// In ticket mode the output goes into a subfolder named by info.Ticket under the work
		/// path, and the build check skips the distributive path and the CVS labels.
		/// GetAllowedNonExistFiles also swaps its platform and key entries for the options script.
		/// </summary>
		protected bool IsTicketMode { get; set; }

		/// <summary>
		/// Свойство чекбокса SVN
		/// </summary>
		private bool SkipSVN
		{
			// The Skip* properties have inverted sense: a checked box means the step is skipped,
			// and the matching CheckedChanged handler disables that tab's inputs.
			get { return checkEditorSVN.Checked; }
			set { checkEditorSVN.Checked = value; }
		}

		/// <summary>
		/// Свойство чекбокса CVS
		/// </summary>
		private bool SkipCVS
		{
			get { return checkEditorCVS.Checked; }
			set { checkEditorCVS.Checked = value; }
		}

		/// <summary>
		/// Свойство чекбокса редактора объектов
		/// </summary>
		private bool SkipObjectEditor
		{
			get { return checkEditorSO.Checked; }
			set { checkEditorSO.Checked = value; }
		}

		/// <summary>
		/// Свойство чекбокса файлов
		/// </summary>
		private bool SkipFiles
		{
			get { return checkEditorFiles.Checked; }
			set { checkEditorFiles.Checked = value; }
		}

		/// <summary>
		/// Свойство чекбокса генерирования дистрибутива
		/// </summary>
		private bool DoDistributive
		{
			get { return checkEditorDistributive.Checked; }
			set
			{
				checkEditorDistributive.Checked = value;
				// Switching the distributive off also clears the setup flag. Because of this,
				// LoadBuildProfile sets DoSetup before DoDistributive: a profile with DoSetup=true
				// and DoDistributive=false ends with both unchecked.
				if (!value)
					DoSetup = false;
			}
		}

		/// <summary>
		/// Свойство чекбокса установки
		/// </summary>
		private bool DoSetup
		{
			get { return checkEditorSetup.Checked; }
			set { checkEditorSetup.Checked = value; }
		}

		/// <summary>
		/// Главная панель инструментов
		/// </summary>
		private UltraToolbarsManager ToolbarMain
		{
			get
			{
				// The toolbar is created on first access. Configure and OnFormViewClosed both
				// reach it through this property, so it exists once Configure has run.
				if (m_toolbarMain == null)
				{
					m_toolbarMain = ToolbarUtils.CreateToolbarsManager(this, true);
					// These keys "NEW", "OPEN" and "SAVE" are the cases toolbarMain_ToolClick
					// switches on.
					ToolbarUtils.CreateButtonTool(m_toolbarMain, "NEW", "Создать конфигурацию", "new", true, false);
					ToolbarUtils.CreateButtonTool(m_toolbarMain, "OPEN", "Открыть конфигурацию", "folder_open", true, false);
					ToolbarUtils.CreateButtonTool(m_toolbarMain, "SAVE", "Сохранить конфигурацию", "save", true, false);
				}
				return m_toolbarMain;
			}
		}

		/// <summary>
		/// Панель инструментов редактора файлов
		/// </summary>
		private UltraToolbarsManager ToolbarFiles
		{
			get
			{
				if (m_toolbar == null)
				{
					// This toolbar is hosted on the files tab page. Its clicks go to
					// toolbar_ToolClick, which handles the keys "NEW", "EDIT" and "DELETE".
					// checkEditorFiles_CheckedChanged uses the m_toolbar field directly, so it
					// depends on this getter having run first.
					m_toolbar = ToolbarUtils.CreateToolbarsManager((Control)ultraTabPageControl2, true);
					ToolbarUtils.CreateNewEntityTool(m_toolbar, true);
					ToolbarUtils.CreateEditEntityTool(m_toolbar, true);
					ToolbarUtils.CreateDeleteEntityTool(m_toolbar, true);
				}
				return m_toolbar;
			}
		}

		/// <summary>
		/// Событие сборки сервера
		/// </summary>
		public event ViewEventHandler<ISmetaBuilderView, DiffEventArgs> Build;

		/// <summary>
		/// Событие для запроса дерева
		/// </summary>
		public event ViewEventHandler<ISmetaBuilderView, ServerFoldersArgs> ServerFolders;

		/// <summary>
		/// Событие для запроса списка объектов
		/// </summary>
		public event ViewEventHandler<ISmetaBuilderView, ServerObjectsListArgs> ServerObjectsList;

		/// <summary>
		/// Событие для запроса списка меток
		/// </summary>
		public event ViewEventHandler<ISmetaBuilderView, ServerFoldersArgs> ObjectEditorLabels;

		#region Конструктор и методы

		/// <summary>
		/// Конструктор формы представления
		/// </summary>
		public SmetaBuilderView()
		{
			AutoScaleMode = AutoScaleMode.None;
			InitializeComponent();
			Icon = GdiImageUtils.ToIcon(ResourceProvider.ResourceProvider.LoadImage("wow"));
		}

		/// <summary>
		/// Форма выбора путей сервера из SVN
		/// </summary>
		public void TreeSelect(ITree<INavigationItem> tree, bool toFrom)
		{
			// The presenter supplies the revision tree. toFrom has the same meaning as the flag
			// buttonSVN_Click sends: true writes the chosen node's Link into the From editor,
			// false into the To editor. A cancelled dialog or no active node leaves both editors
			// unchanged.
			using (var form = new FormTreeSelect(tree))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					var activeNode = form.MainTree.ActiveNode;

					if (activeNode != null)
					{
						// The node's Tag must hold an INode<INavigationItem>; any other type makes
						// this cast throw InvalidCastException.
						var link = ((INode<INavigationItem>)activeNode.Tag).Data.Link;

						if (toFrom)
							editorSVNFrom.Text = link;
						else
							editorSVNTo.Text = link;
					}
				}
			}
		}

		/// <summary>
		/// Показ сообщения об успешном построении скриптов на сервере
		/// </summary>
		/// <param name="pathToResultScipts">Путь до сохраненных скриптов</param>
		/// <param name="info">Информация о построении скриптов</param>
		public virtual void ShowSuccessMessage(String pathToResultScipts, BuildServerInfo info)
		{
			// The result folder opens only when the dialog returns OK and the user asked to open
			// it.
			using (var form = new FormServerBuilderSuccess())
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					if (form.OpenResultFolder)
					{
						Process.Start(pathToResultScipts);
					}
				}
			}
		}

		/// <summary>
		/// Установка итоговых списков объектов редактора объектов в форму редактирования параметров
		/// </summary>
		/// <param name="dataSet">Список объектов</param>
		/// <param name="serverObjectType">Тип объекта</param>
		public void BindServerList(DataSet dataSet, ServerObjectType serverObjectType)
		{
			// Forwards results to the form recorded by GetServerObjectsList. Before any request,
			// or after the view closes and clears the field, results are dropped.
			if (m_formBuilderScript != null)
			{
				m_formBuilderScript.BindServerList(dataSet, serverObjectType);
			}
		}

		/// <summary>
		/// Конфигурация представления
		/// </summary>
		protected virtual void Configure()
		{
			// Every handler subscribed here is unsubscribed in OnFormViewClosed. Adding a handler
			// here needs a matching removal there.
			checkEditorCVS.CheckedChanged += checkEditorCVS_CheckedChanged;
			checkEditorSVN.CheckedChanged += checkEditorSVN_CheckedChanged;
			checkEditorSO.CheckedChanged += checkEditorSO_CheckedChanged;
			checkEditorFiles.CheckedChanged += checkEditorFiles_CheckedChanged;
			checkEditorDistributive.CheckedChanged += checkEditorDistributive_CheckedChanged;

			ListViewUtils.Configure(ultraListView1);

			ultraListView1.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
			ultraListView1.ItemDoubleClick += listView_ItemDoubleClick;

			ToolbarUtils.Configure(ToolbarMain, "Панель инструментов", false);
			ToolbarUtils.Configure(ToolbarFiles, "Панель инструментов", false);
			ToolbarFiles.ToolClick += toolbar_ToolClick;
			ToolbarMain.ToolClick += toolbarMain_ToolClick;

			// No Click handler is attached to the exit button; all its behaviour comes from this
			// Cancel result.
			ultraButton2.DialogResult = DialogResult.Cancel;

			// One balloon tooltip is shared by every ShowError call in this view and is passed to
			// FormServerBuilder. Each ShowError call supplies its own message text.
			m_tooltip = new Infragistics.Win.ToolTip(this)
			{
				DisplayStyle = ToolTipDisplayStyle.BalloonTip,
				ToolTipImage = ToolTipImage.Error,
				ToolTipTitle = "Внимание",
				ToolTipText = "Данное поле не может быть пустым"
			};

			// OnFormViewClosed unhooks these handlers through ButtonsRight[0]. Each button added
			// here must therefore stay the first right-side button of its editor.
			var buttonDirectory = new EditorButton("buttonDirectory");
			buttonDirectory.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonDirectory.Appearance.ImageHAlign = HAlign.Center;
			buttonDirectory.Click += buttonDirectory_Click;
			editorPath.ButtonsRight.Add(buttonDirectory);

			var buttonDirectorySource = new EditorButton("buttonDirectorySource");
			buttonDirectorySource.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonDirectorySource.Appearance.ImageHAlign = HAlign.Center;
			buttonDirectorySource.Click += buttonDirectorySource_Click;
			editorPathSource.ButtonsRight.Add(buttonDirectorySource);

			var buttonDistributive = new EditorButton("buttonDistributive");
			buttonDistributive.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonDistributive.Appearance.ImageHAlign = HAlign.Center;
			buttonDistributive.Click += buttonPathDistributive_Click;
			editorDistributive.ButtonsRight.Add(buttonDistributive);

			var buttonSVNFrom = new EditorButton("buttonSVNFrom");
			buttonSVNFrom.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonSVNFrom.Appearance.ImageHAlign = HAlign.Center;
			// Both SVN editors share buttonSVN_Click. The handler tells them apart by comparing
			// the button's Editor with editorSVNFrom.Editor.
			EditorButton buttonSVNTo = new EditorButton("buttonSVNTo");
			buttonSVNTo.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonSVNTo.Appearance.ImageHAlign = HAlign.Center;
			buttonSVNFrom.Click += buttonSVN_Click;
			buttonSVNTo.Click += buttonSVN_Click;
			editorSVNFrom.ButtonsRight.Add(buttonSVNFrom);
			editorSVNTo.ButtonsRight.Add(buttonSVNTo);

			var buttonSOLabel = new EditorButton("buttonSOLabel");
			buttonSOLabel.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonSOLabel.Appearance.ImageHAlign = HAlign.Center;
			var buttonSOLabel2 = new EditorButton("buttonSOLabel2");
			buttonSOLabel2.Appearance.Image = ResourceProvider.ResourceProvider.LoadImage("folder_open");
			buttonSOLabel2.Appearance.ImageHAlign = HAlign.Center;
			// Both label buttons share one handler, which tells the From and To editors apart the
			// same way as the SVN buttons.
			buttonSOLabel.Click += buttonSOLabel_Click;
			buttonSOLabel2.Click += buttonSOLabel_Click;
			editorSOFrom.ButtonsRight.Add(buttonSOLabel);
			editorSOTo.ButtonsRight.Add(buttonSOLabel2);

			buttonBuild.Click += buttonBuild_Click;

			// Calls the handler directly so the setup checkbox and distributive path start enabled
			// or disabled to match the checkbox's initial state.
			checkEditorDistributive_CheckedChanged(checkEditorDistributive, null);

			// Scaling and font adjustment come last, after every control and editor button has
			// been added.
			FormUtils.ScaleForm(this);
			FormUtils.SetPlatformSpecificFont(this);
		}

		/// <summary>
		/// Обработчик двойного клика по элементу списка файлов (вызывает редактирование файла)
		/// </summary>
		/// <param name="sender">Объект-список</param>
		/// <param name="e">Аргументы события</param>
		private void listView_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
		{
			// The double-clicked item is made active first, so it is also the item the EDIT tool
			// and DELETE tool act on afterwards.
			ListViewUtils.ActivateItem(ultraListView1, e.Item);
			EditFile(e.Item);
		}

		/// <summary>
		/// Метод вызова редактирования файла
		/// </summary>
		private void EditFile(UltraListViewItem item)
		{
			// A null item is ignored. Paths are validated before the dialog opens because
			// FormServerBuilder receives the trimmed work and source paths.
			if (item != null)
			{
				if (!CheckPathsForInvalidChars())
					return;
				// Ticket comes from GetInfo, which in this class does not assign it; an override
				// may.
				using (var form = new FormServerBuilder((BuildServerFileInfo)item.Tag, m_tooltip, editorPath.Text.Trim(), editorPathSource.Text.Trim(), GetInfo().Ticket))
				{
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						// On OK, both the shown name and the Tag are replaced by the edited info.
						// The item's check state is left as it was.
						BuildServerFileInfo fileInfo = form.GetFileInfo();

						item.Value = fileInfo.FileName;
						item.Tag = fileInfo;
					}
				}
			}
		}

		/// <summary>
		/// Обработчик событий тулбара (Создать / Открыть / Сохранить конфигурацию)
		/// </summary>
		/// <param name="sender">Панель инструментов</param>
		/// <param name="e">Аргументы события</param>
		private void toolbarMain_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "OPEN":
					// The current profile is saved before switching to another one. If its file
					// has been deleted, SaveBuildProfile first asks for a new name.
					if (!string.IsNullOrEmpty(FileSetting))
						SaveBuildProfile();
					OpenFileDialog ofd = new OpenFileDialog {RestoreDirectory = true, Filter = "Файлы конфигурации (*.xml)|*.xml"};
					// The open dialog starts in the "sp" folder under the source path, but only
					// when that folder exists.
					string initialDirectory = PathHelper.Combine(PartCombineStrategy.Default, editorPathSource.Text, "sp");
					if (Directory.Exists(initialDirectory))
						ofd.InitialDirectory = initialDirectory;
					if (ofd.ShowDialog(this) == DialogResult.OK)
					{
						FileSetting = ofd.FileName;
						// FileSetting is assigned before loading because the parameterless
						// LoadBuildProfile reads from that path.
						LoadBuildProfile();
					}
					break;
				case "SAVE":
					SaveBuildProfile();
					break;
				// A new profile starts as a copy of whatever the form currently holds and is
				// written at once. Cancelling the dialog leaves FileSetting and the file
				// untouched.
				case "NEW":
					SaveFileDialog sfd = new SaveFileDialog { RestoreDirectory = true, Filter = "Файлы конфигурации (*.xml)|*.xml" };
					if (sfd.ShowDialog(this) == DialogResult.OK)
						FileSetting = sfd.FileName;
					else
						return;
					BuildServerInfo info = GetInfo();
					XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
					// The writer is opened on the path in FileSetting, which the setter above has
					// just changed to the chosen file.
					XmlWriter writer = XmlWriter.Create(FileSetting, settings);
					XmlSerializer serializer = new XmlSerializer(info.GetType());
					serializer.Serialize(writer, info);
					writer.Close();
					break;
			}
		}

		/// <summary>
		/// Процедура загрузки параметров сервера
		/// </summary>
		protected virtual void LoadBuildProfile()
		{
			// With XmlResolver set to null, the reader does not fetch external DTDs or entities
			// referenced by the profile file.
			XmlReader reader = new XmlTextReader(FileSetting) { XmlResolver = null };
			XmlSerializer deserializer = new XmlSerializer(typeof(BuildServerInfo));
			BuildServerInfo info = (BuildServerInfo)deserializer.Deserialize(reader);
			reader.Close();

			LoadBuildProfile(info);
		}

		/// <summary>
		/// Процедура загрузки параметров сервера
		/// </summary>
		protected virtual void LoadBuildProfile(BuildServerInfo info)
		{
			// Mirrors GetInfo field by field, so a profile saved and reloaded restores every
			// control that GetInfo reads.
			editorPath.Text = info.Path;
			SkipObjectEditor = info.SkipObjectEditor;
			editorSOFrom.Text = info.ObjectEditorFrom;
			editorSOTo.Text = info.ObjectEditorTo;
			SkipSVN = info.SkipSVN;
			editorSVNFrom.Text = info.FromRevision;
			editorSVNTo.Text = info.ToRevision;
			editorPathSource.Text = info.SourcePath;
			editorSOHost.Text = info.ObjectEditorHost;
			editorSOMask.Text = info.ObjectEditorMask;
			DoSetup = info.DoSetup;
			DoDistributive = info.DoDistributive;
			editorDistributive.Text = info.PathDistributive;
			SkipCVS = info.SkipCVS;
			editorCVSFrom.Text = info.FromCVSRevision;
			editorCVSTo.Text = info.ToCVSRevision;
			checkEditorLoginCVS.Checked = info.LoginToCVS;
			editorPath.Text = info.Path;
			SkipFiles = info.SkipFiles;

			// The file list is rebuilt from scratch. Each item keeps its BuildServerFileInfo in
			// Tag, which GetInfo, EditFile and buttonBuild_Click cast back. Items are unchecked
			// unless fi.Checked is set.
			ultraListView1.Items.Clear();

			foreach (BuildServerFileInfo fi in info.Files)
			{
				var item = ultraListView1.Items.Add(null, fi.FileName);
				if (fi.Checked)
					item.CheckState = CheckState.Checked;
				item.Tag = fi;
			}
		}

		/// <summary>
		/// Процедура получения параметров сервера со вкладок
		/// </summary>
		/// <returns>Параметры</returns>
		protected virtual BuildServerInfo GetInfo()
		{
			// Every text field is trimmed. Each file entry is rebuilt from the list item: the
			// check state comes from the list, and the name is the trimmed Tag name. The Files
			// value is taken from the Tag as is.
			return new BuildServerInfo
			{
				Path = editorPath.Text.Trim(),
				ObjectEditorFrom = editorSOFrom.Text.Trim(),
				ObjectEditorTo = editorSOTo.Text.Trim(),
				FromRevision = editorSVNFrom.Text.Trim(),
				ToRevision = editorSVNTo.Text.Trim(),
				SkipSVN = SkipSVN,
				SkipObjectEditor = SkipObjectEditor,
				SourcePath = editorPathSource.Text.Trim(),
				DoDistributive = DoDistributive,
				DoSetup = DoSetup,
				PathDistributive = editorDistributive.Text.Trim(),
				ObjectEditorHost = editorSOHost.Text.Trim(),
				ObjectEditorMask = editorSOMask.Text.Trim(),
				FromCVSRevision = editorCVSFrom.Text.Trim(),
				ToCVSRevision = editorCVSTo.Text.Trim(),
				LoginToCVS = checkEditorLoginCVS.Checked,
				SkipCVS = SkipCVS,
				SkipFiles = SkipFiles,
				Files = ultraListView1.Items.OfType<UltraListViewItem>().Select(i => new BuildServerFileInfo
				{
					Checked = i.CheckState == CheckState.Checked,
					FileName = ((BuildServerFileInfo)i.Tag).FileName.Trim(),
					Files = ((BuildServerFileInfo)i.Tag).Files
				}).ToList()
			};
		}

		/// <summary>
		/// Процедура сохранения параметров сервера
		/// </summary>
		protected BuildServerInfo SaveBuildProfile()
		{
			// Asks for a file name when no profile is set or its file no longer exists. It returns
			// null on cancel, and buttonBuild_Click treats that null as a reason to abort the
			// build.
			if (string.IsNullOrEmpty(FileSetting) || !File.Exists(FileSetting))
			{
				var dialog = new SaveFileDialog { RestoreDirectory = true, Filter = "Файлы конфигурации (*.xml)|*.xml" };
				if (dialog.ShowDialog(this) == DialogResult.OK)
					FileSetting = dialog.FileName;
				else
					return null;
			}

			// The returned info is the exact object that was serialized, so the Build event
			// carries the saved settings.
			var info = GetInfo();
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
			XmlWriter writer = XmlWriter.Create(FileSetting, settings);
			XmlSerializer serializer = new XmlSerializer(info.GetType());
			serializer.Serialize(writer, info);
			writer.Close();
			return info;
		}

		/// <summary>
		/// Запрос при клике по кнопке SVN
		/// </summary>
		/// <param name="sender">Кнопка SVN</param>
		/// <param name="e">Аргументы события</param>
		private void buttonSVN_Click(object sender, EditorButtonEventArgs e)
		{
			// The flag is true only for the From editor's button; it tells the presenter which
			// editor the picked revision belongs to.
			var button = (EditorButton)sender;
			ViewEventUtils.Fire(ServerFolders, this, new ServerFoldersArgs(button.Editor.Equals(editorSVNFrom.Editor)));
		}

		/// <summary>
		/// Запрос при клике по кнопке получения метки из редактора объектов
		/// </summary>
		private void buttonSOLabel_Click(object sender, EditorButtonEventArgs e)
		{
			var button = (EditorButton) sender;
			// The same convention as the SVN buttons: true means the label goes to editorSOFrom,
			// matching isFrom in ObjectEditorLabelsSelect.
			ViewEventUtils.Fire(ObjectEditorLabels, this, new ServerFoldersArgs(button.Editor.Equals(editorSOFrom.Editor)));
		}

		/// <summary>
		/// Процедура вызывается при закрытии формы
		/// </summary>
		protected override void OnFormViewClosed(FormClosedEventArgs e)
		{
			// Removes exactly the handlers Configure added, including the editor buttons reached
			// through ButtonsRight[0].
			checkEditorCVS.CheckedChanged -= checkEditorCVS_CheckedChanged;
			checkEditorSVN.CheckedChanged -= checkEditorSVN_CheckedChanged;
			checkEditorSO.CheckedChanged -= checkEditorSO_CheckedChanged;
			checkEditorFiles.CheckedChanged -= checkEditorFiles_CheckedChanged;
			checkEditorDistributive.CheckedChanged -= checkEditorDistributive_CheckedChanged;
			((EditorButton)editorPath.ButtonsRight[0]).Click -= buttonDirectory_Click;
			((EditorButton)editorPathSource.ButtonsRight[0]).Click -= buttonDirectorySource_Click;
			((EditorButton)editorSVNFrom.ButtonsRight[0]).Click -= buttonSVN_Click;
			((EditorButton)editorSVNTo.ButtonsRight[0]).Click -= buttonSVN_Click;
			((EditorButton)editorDistributive.ButtonsRight[0]).Click -= buttonPathDistributive_Click;
			((EditorButton)editorSOFrom.ButtonsRight[0]).Click -= buttonSOLabel_Click;
			((EditorButton)editorSOTo.ButtonsRight[0]).Click -= buttonSOLabel_Click;
			buttonBuild.Click -= buttonBuild_Click;
			ToolbarFiles.ToolClick -= toolbar_ToolClick;
			ToolbarMain.ToolClick -= toolbarMain_ToolClick;
			ultraListView1.ItemDoubleClick -= listView_ItemDoubleClick;

			// Clearing the form reference makes any BindServerList call that arrives after closing
			// do nothing.
			m_formBuilderScript = null;

			base.OnFormViewClosed(e);
		}

		/// <summary>
		/// Обработчик изменения состояния чекбокса, отвечающего за создание дистрибутива
		/// </summary>
		private void checkEditorDistributive_CheckedChanged(object sender, EventArgs e)
		{
			// The setup checkbox and distributive path are editable only while a distributive is
			// requested.
			checkEditorSetup.Enabled = DoDistributive;
			editorDistributive.Enabled = DoDistributive;
		}

		/// <summary>
		/// Обработчик изменения состояния чекбокса, отвечающего за создание файлов
		/// </summary>
		private void checkEditorFiles_CheckedChanged(object sender, EventArgs e)
		{
			// Disables both the list and its toolbar when file creation is skipped, so no file
			// entries can be added, edited or removed.
			ultraListView1.Enabled = !SkipFiles;
			m_toolbar.Enabled = !SkipFiles;
		}

		/// <summary>
		/// Обработчик изменения состояния чекбокса, отвечающего за выгрузку из SVN
		/// </summary>
		private void checkEditorSVN_CheckedChanged(object sender, EventArgs e)
		{
			editorSVNFrom.Enabled = !SkipSVN;
			editorSVNTo.Enabled = !SkipSVN;
		}
		/// <summary>
		/// Обработчик изменения состояния чекбокса, отвечающего за выгрузку из CVS
		/// </summary>
		private void checkEditorCVS_CheckedChanged(object sender, EventArgs e)
		{
			editorCVSFrom.Enabled = !SkipCVS;
			editorCVSTo.Enabled = !SkipCVS;
			// The CVS login option is greyed out together with the revision labels when CVS export
			// is skipped.
			checkEditorLoginCVS.Enabled = !SkipCVS;
		}

		/// <summary>
		/// Обработчик изменения состояния чекбокса, отвечающего за выгрузку объектов из редактора
		/// </summary>
		private void checkEditorSO_CheckedChanged(object sender, EventArgs e)
		{
			// The object editor host and mask are disabled along with the labels when that export
			// is skipped.
			editorSOFrom.Enabled = !SkipObjectEditor;
			editorSOTo.Enabled = !SkipObjectEditor;
			editorSOHost.Enabled = !SkipObjectEditor;
			editorSOMask.Enabled = !SkipObjectEditor;
		}

		/// <summary>
		/// Обработчик событий тулбара (Добавить / Редактировать / Удалить файл)
		/// </summary>
		/// <param name="sender">Панель инструментов</param>
		/// <param name="e">Аргументы события</param>
		private void toolbar_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "NEW":
					{
						// The same path check as EditFile runs first, because the dialog receives
						// both paths and the ticket.
						if (!CheckPathsForInvalidChars())
							return;
						using (var form = new FormServerBuilder(null, m_tooltip, editorPath.Text.Trim(), editorPathSource.Text.Trim(), GetInfo().Ticket))
						{
							if (form.ShowDialog(this) == DialogResult.OK)
							{
								BuildServerFileInfo fileInfo = form.GetFileInfo();

								// A new entry is appended unchecked, with its info in Tag. It then
								// becomes the active item, which the EDIT and DELETE tools act on.
								UltraListViewItem item = ultraListView1.Items.Add(null, fileInfo.FileName);
								item.Tag = fileInfo;
								ListViewUtils.ActivateItem(ultraListView1, item);
							}
						}
					}
					break;
				case "EDIT":
					EditFile(ultraListView1.ActiveItem);
					break;
				case "DELETE":
					// Only the active item is removed, even though the list allows
					// multi-selection.
					if (ultraListView1.ActiveItem != null)
					{
						ultraListView1.Items.Remove(ultraListView1.ActiveItem);
					}
					break;
			}
		}

		/// <summary>
		/// Получение списка файлов, которые могут отсутствовать
		/// </summary>
		/// <returns>Список файлов</returns>
		public List<string> GetAllowedNonExistFiles(BuildServerInfo info)
		{
			// Lists the paths that earlier build steps create, so buttonBuild_Click accepts file
			// parts that do not exist yet. The base is the work path, plus the ticket subfolder in
			// ticket mode.
			string path = PathHelper.Combine(PartCombineStrategy.Default, editorPath.Text.Trim(), IsTicketMode ? info.Ticket : string.Empty);
			List<string> allowedFiles = new List<string>();

			// The SVN step adds seven scripts under ScriptPath: table, before, after, report,
			// selection, template and main.
			if (!info.SkipSVN)
			{
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptTable));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptBefore));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptAfter));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptReport));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptOtbor));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptTemplate));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPath,
					SmetaBuilderPresenter.ScriptMain));
			}

			// The object editor step adds one output file.
			if (!info.SkipObjectEditor)
			{
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptUnloadedScript3));
			}

			// Outside ticket mode the platform script and the key file are added. In ticket mode
			// the options script is added instead, and only when DoUpdateOptions is set.
			if (!IsTicketMode)
			{
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.ScriptPlatformBksWorkFull));
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path,
					SmetaBuilderPresenter.Key));
			}
			else if (info.DoUpdateOptions)
			{
				allowedFiles.Add(PathHelper.Combine(PartCombineStrategy.Default, path, SmetaBuilderPresenter.ScriptOptions));
			}

			return allowedFiles;
		}

		/// <summary>
		/// Выбор из списка меток
		/// </summary>
		/// <param name="data">Данные</param>
		public void ObjectEditorLabelsSelect(DataSet data, bool isFrom)
		{
			// Only the first table is used, and it must have a "label" column. That column is the
			// key column in the picker, and its value from the first selected row goes to the From
			// or To editor. Cancelling or selecting nothing changes neither editor.
			DataTable table = data.Tables[0];

			Dictionary<string, string> headerTitles = new Dictionary<string, string>();
			headerTitles.Add("label", "Метка");
			headerTitles.Add("date", "Дата");

			List<string> keyColumns = new List<string>();
			keyColumns.Add("label");

			using (FormSelect form = new FormSelect(table, headerTitles, keyColumns, false))
			{
				if (form.ShowDialog() == DialogResult.OK && form.SelectedValues.Count > 0)
				{
					if (isFrom)
					{
						editorSOFrom.Text = form.SelectedValues[0]["label"].ToString();
					}
					else
					{
						editorSOTo.Text = form.SelectedValues[0]["label"].ToString();
					}
				}
			}
		}

		/// <summary>
		/// Метод проверки контрола на пустоту
		/// </summary>
		/// <param name="control">Контрол редактирования</param>
		/// <returns>Заполненность (истина, если поле не пустое)</returns>
		protected bool CheckControlForEmpty(Control control)
		{
			// Whitespace counts as empty. For example, "  " fails, shows the balloon on that
			// control and returns false.
			if (string.IsNullOrEmpty(control.Text) || control.Text.Trim() == string.Empty)
			{
				ControlUtils.ShowError(control, "Данное поле не может быть пустым", m_tooltip);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Обработчик события нажатия кнопки старта сборки
		/// </summary>
		private void buttonBuild_Click(object sender, EventArgs e)
		{
			// The checks run in order: paths, the distributive path (outside ticket mode), object
			// editor labels, SVN labels, CVS labels (outside ticket mode), then file entries. The
			// first failure shows its message and stops. Any() stops at the first empty control,
			// so only one balloon appears per pair.
			if (!CheckPathsForInvalidChars())
				return;

			if (!IsTicketMode && DoDistributive && !CheckControlForEmpty(editorDistributive))
				return;

			if (!SkipObjectEditor && new Control[] { editorSOFrom, editorSOTo }.Any(control => !CheckControlForEmpty(control)))
				return;

			if (!SkipSVN && new Control[] { editorSVNFrom, editorSVNTo }.Any(control => !CheckControlForEmpty(control)))
				return;

			if (!IsTicketMode && !SkipCVS && new Control[] {editorCVSFrom, editorCVSTo}.Any(control => !CheckControlForEmpty(control)))
				return;

			if (!SkipFiles)
			{
				// Only checked entries are validated. Each one needs a name, at least one part and
				// no invalid file-name characters.
				var info = GetInfo();

				string ticketPath = IsTicketMode ? info.Ticket : string.Empty;
				var allowedNonExistFiles = GetAllowedNonExistFiles(info);

				foreach (UltraListViewItem i in ultraListView1.Items)
				{
					var fileInfo = (BuildServerFileInfo)i.Tag;

					if (i.CheckState == CheckState.Checked)
					{
						if (string.IsNullOrEmpty(fileInfo.FileName))
						{
							Allabex.Core.WinViews.Utils.ControlUtils.SetFocus(ultraListView1);
							ControlUtils.ShowError(ultraListView1, "Введите имя файла", m_tooltip);
							return;
						}

						if (fileInfo.Files.Count == 0)
						{
							Allabex.Core.WinViews.Utils.ControlUtils.SetFocus(ultraListView1);
							ControlUtils.ShowError(ultraListView1, string.Format("Для файла \"{0}\" нет ни одной составной части", fileInfo.FileName), m_tooltip);
							return;
						}

						var invalidCharacters = PathHelper.CheckInvalidFileNameChars(fileInfo.FileName).ToArray();
						if (invalidCharacters.Any())
						{
							Allabex.Core.WinViews.Utils.ControlUtils.SetFocus(ultraListView1);
							ControlUtils.ShowError(ultraListView1, string.Format("Путь к файлу \"{1}\" не должен содержать запрещенные символы:\r\n {0}", StringHelper.ToString(PathHelper.FILE_INVALID_CHARS, " "), fileInfo.FileName), m_tooltip);
							return;
						}

						// Parts of type File must name an existing file or one that the build
						// itself produces. Every other part type only needs a title, and
						// CustomScript and ServerObject parts also need script text.
						foreach (var fileTableInfo in fileInfo.Files)
						{
							if (fileTableInfo.Type == ScriptType.File)
							{
								if (string.IsNullOrEmpty(fileTableInfo.Text))
								{
									ControlUtils.ShowError(ultraListView1, string.Format("Пустое имя файла (в составе \"{0}\")", fileInfo.FileName), m_tooltip);
									return;
								}

								string name = fileTableInfo.Text;
								bool isAllow = false;

								// Names longer than two characters that do not start with a drive
								// such as "C:\" are relative. If some allowed path ends with the
								// name (compared in upper case), the name resolves under the work
								// path and ticket folder and is accepted without checking the
								// disk. Otherwise it resolves under the source path. Absolute
								// names and names of two characters or fewer are checked exactly
								// as written.
								if (name.Length > 2 && !(name[1] == ':' && name[2] == '\\'))
								{
									if (allowedNonExistFiles.Any(allowedNonExistFile => allowedNonExistFile.ToUpper().EndsWith(name.ToUpper())))
									{
										isAllow = true;
										name = PathHelper.Combine(PartCombineStrategy.Default, editorPath.Text, ticketPath, fileTableInfo.Text);
									}
									if (!isAllow)
										name = PathHelper.Combine(PartCombineStrategy.Default, editorPathSource.Text, fileTableInfo.Text);
								}

								// An allowed generated file passes even though it does not exist
								// yet; any other part must exist on disk.
								if (File.Exists(name) || isAllow)
									continue;

								ControlUtils.ShowError(ultraListView1, string.Format("Файла \"{0}\" не существует (в составе \"{1}\")", name, fileInfo.FileName), m_tooltip);

								return;
							}
							else
							{
								if (string.IsNullOrEmpty(fileTableInfo.Text))
								{
									ControlUtils.ShowError(ultraListView1, string.Format("Пустое название (в составе \"{0}\")", fileInfo.FileName), m_tooltip);
									return;
								}
								else if (fileTableInfo.Type == ScriptType.CustomScript)
								{
									if (!string.IsNullOrEmpty(fileTableInfo.ScriptText))
										continue;

									ControlUtils.ShowError(ultraListView1, string.Format("Пустой текст произвольного скрипта \"{0}\" (в составе \"{1}\")", fileTableInfo.Text, fileInfo.FileName), m_tooltip);
									return;
								}
								else if (fileTableInfo.Type == ScriptType.ServerObject)
								{
									if (!string.IsNullOrEmpty(fileTableInfo.ScriptText))
										continue;

									ControlUtils.ShowError(ultraListView1, string.Format("Пустой список серверных объектов \"{0}\" (в составе \"{1}\")", fileTableInfo.Text, fileInfo.FileName), m_tooltip);
									return;
								}
							}
						}
					}
				}
			}

			// The profile is written before the build starts, so the build always runs on saved
			// settings. Cancelling the save dialog aborts the build.
			var info2 = SaveBuildProfile();

			if (info2 == null)
				return;

			ViewEventUtils.Fire(Build, this, new DiffEventArgs(info2));
		}

		/// <summary>
		/// Отрисовка представления
		/// </summary>
		/// <param name="viewState">Объект ViewState с данными для отображения</param>
		public override void Draw(IViewState viewState)
		{
			// Configure wires the handlers before the base class draws the view state.
			Configure();
			base.Draw(viewState);
		}

		/// <summary>
		/// Выбор рабочей директории (возник список, откуда будет сгенерирован сервер)
		/// </summary>
		private void buttonDirectory_Click(object sender, EventArgs e)
		{
			// Cancelling the folder dialog keeps the current path. The same pattern is used for
			// the source and distributive folders below.
			var dialog = new FolderBrowserDialog { SelectedPath = editorPath.Text.Trim() };
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			editorPath.Text = dialog.SelectedPath;
		}

		/// <summary>
		/// Выбор директории исходных текстов
		/// </summary>
		private void buttonDirectorySource_Click(object sender, EditorButtonEventArgs e)
		{
			var dialog = new FolderBrowserDialog { SelectedPath = editorPathSource.Text.Trim() };
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			editorPathSource.Text = dialog.SelectedPath;
		}

		/// <summary>
		/// Выбор директории для дистрибутива
		/// </summary>
		private void buttonPathDistributive_Click(object sender, EditorButtonEventArgs e)
		{
			var dialog = new FolderBrowserDialog { SelectedPath = editorDistributive.Text.Trim() };
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			editorDistributive.Text = dialog.SelectedPath;
		}

		/// <summary>
		/// Метод проверки контролов с путями на наличие некорректных символов
		/// </summary>
		/// <returns>Наличие некорректных символов (истина - отсутствие)</returns>
		protected virtual bool CheckPathsForInvalidChars()
		{
			// Despite its name, this also requires both paths to be filled and to exist, and the
			// source folder to have the expected layout. Each failure shows its message on the
			// offending editor and returns false.
			if (string.IsNullOrEmpty(editorPath.Text.Trim()))
			{
				ControlUtils.ShowError(editorPath, "Введите путь к директории", m_tooltip);
				return false;
			}
			var invalidCharacters = PathHelper.CheckInvalidPathChars(editorPath.Text).ToArray();
			if (invalidCharacters.Any())
			{
				ControlUtils.ShowError(editorPath, string.Format("Путь к директории не должен содержать запрещенные символы:\r\n {0}", StringHelper.ToString(PathHelper.PATH_INVALID_CHARS, " ")), m_tooltip);
				return false;

			}
			string dir = editorPath.Text;
			if (!Directory.Exists(dir))
			{
				// A missing work folder can be created on the spot. Answering No cancels the
				// operation that called this check.
				if (ChooseBox.Show("Указанной рабочей папки не существует. Создать?", "Внимание",
					ChooseBoxButtons.YesNo, ChooseIcons.Question) == ChooseBoxDialogResult.Yes)
				{
					PathHelper.CreateDirectory(dir);
				}
				else
				{
					return false;
				}
			}
			if (string.IsNullOrEmpty(editorPathSource.Text.Trim()))
			{
				ControlUtils.ShowError(editorPathSource, "Введите путь к директории", m_tooltip);
				return false;
			}
			invalidCharacters = PathHelper.CheckInvalidPathChars(editorPathSource.Text).ToArray();
			if (invalidCharacters.Any())
			{
				ControlUtils.ShowError(editorPathSource, string.Format("Путь к директории не должен содержать запрещенные символы:\r\n {0}", StringHelper.ToString(PathHelper.PATH_INVALID_CHARS, " ")), m_tooltip);
				return false;

			}
			if (!Directory.Exists(editorPathSource.Text.Trim()))
			{
				ControlUtils.ShowError(editorPathSource, "Указанной директории не существует!");
				return false;
			}
			// Subfolder names are upper-cased and matched by suffix. For example, "D:\SRC\TABLE"
			// satisfies "TABLE"; a source path missing any of the eight names fails.
			var directories = Directory.GetDirectories(editorPathSource.Text.Trim()).Select(d => d.ToUpper()).ToList();
			string[] dirs = { "AFTER", "BEFORE", "FUNC", "PROC", "TRIG", "VIEW", "SYS_SCRIPTS", "TABLE" };
			foreach (var needDirectory in dirs)
			{
				if (!directories.Any(directory => directory.TrimEnd('\\').EndsWith(needDirectory)))
				{
					ControlUtils.ShowError(editorPathSource, "Указанная директория не верна (отсутствует папка " + needDirectory + ")");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Процедура запрашивает у презентера список объектов
		/// </summary>
		/// <param name="form">форма редактирования файлов</param>
		public void GetServerObjectsList(ServerObjectType serverObjectType, FormBuilderScript form)
		{
			// The form is recorded only when someone subscribes to the event. BindServerList later
			// forwards the presenter's reply to this recorded form.
			if (ServerObjectsList != null)
			{
				m_formBuilderScript = form;
				ServerObjectsList(this, new ServerObjectsListArgs(serverObjectType));
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds five tab pages in this order: paths, object editor, SVN, CVS and files. Each page
		/// holds its skip checkbox and label editors, and the Build and Exit buttons sit under the
		/// tab control.
		/// </summary>
		private void InitializeComponent()
		{
			var appearance8 = new Infragistics.Win.Appearance();
			var appearance32 = new Infragistics.Win.Appearance();
			var appearance28 = new Infragistics.Win.Appearance();
			var appearance18 = new Infragistics.Win.Appearance();
			var appearance33 = new Infragistics.Win.Appearance();
			var appearance34 = new Infragistics.Win.Appearance();
			var appearance30 = new Infragistics.Win.Appearance();
			var appearance31 = new Infragistics.Win.Appearance();
			var appearance1 = new Infragistics.Win.Appearance();
			var appearance2 = new Infragistics.Win.Appearance();
			var appearance4 = new Infragistics.Win.Appearance();
			var ultraTab3 = new UltraTab();
			var ultraTab6 = new UltraTab();
			var ultraTab2 = new UltraTab();
			var ultraTab1 = new UltraTab();
			var ultraTab5 = new UltraTab();
			this.ultraTabPageControl3 = new UltraTabPageControl();
			this.editorDistributive = new UltraTextEditor();
			this.ultraLabel13 = new UltraLabel();
			this.checkEditorSetup = new UltraCheckEditor();
			this.checkEditorDistributive = new UltraCheckEditor();
			this.editorPathSource = new UltraTextEditor();
			this.ultraLabel5 = new UltraLabel();
			this.editorPath = new UltraTextEditor();
			this.ultraLabel3 = new UltraLabel();
			this.ultraTabPageControl4 = new UltraTabPageControl();
			this.checkEditorSO = new UltraCheckEditor();
			this.editorSOMask = new UltraTextEditor();
			this.ultraLabel10 = new UltraLabel();
			this.editorSOHost = new UltraTextEditor();
			this.ultraLabel9 = new UltraLabel();
			this.editorSOTo = new UltraTextEditor();
			this.ultraLabel8 = new UltraLabel();
			this.editorSOFrom = new UltraTextEditor();
			this.ultraLabel7 = new UltraLabel();
			this.ultraTabPageControl1 = new UltraTabPageControl();
			this.checkEditorSVN = new UltraCheckEditor();
			this.ultraLabel1 = new UltraLabel();
			this.ultraLabel2 = new UltraLabel();
			this.editorSVNFrom = new UltraTextEditor();
			this.editorSVNTo = new UltraTextEditor();
			this.ultraTabPageControl5 = new UltraTabPageControl();
			this.checkEditorLoginCVS = new UltraCheckEditor();
			this.checkEditorCVS = new UltraCheckEditor();
			this.ultraLabel4 = new UltraLabel();
			this.ultraLabel6 = new UltraLabel();
			this.editorCVSFrom = new UltraTextEditor();
			this.editorCVSTo = new UltraTextEditor();
			this.ultraTabPageControl2 = new UltraTabPageControl();
			this.ksPanel2 = new KSPanel();
			this.ultraListView1 = new UltraListView();
			this.checkEditorFiles = new UltraCheckEditor();
			this.ksPanel1 = new KSPanel();
			this.ultraTabControl1 = new UltraTabControl();
			this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
			this.ultraButton2 = new UltraButton();
			this.buttonBuild = new UltraButton();
			this.ultraTabPageControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editorDistributive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorSetup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorDistributive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorPathSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorPath)).BeginInit();
			this.ultraTabPageControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorSO)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOHost)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOFrom)).BeginInit();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorSVN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSVNFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSVNTo)).BeginInit();
			this.ultraTabPageControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorLoginCVS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorCVS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorCVSFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editorCVSTo)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			this.ksPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorFiles)).BeginInit();
			this.ksPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.Add(this.editorDistributive);
			this.ultraTabPageControl3.Controls.Add(this.ultraLabel13);
			this.ultraTabPageControl3.Controls.Add(this.checkEditorSetup);
			this.ultraTabPageControl3.Controls.Add(this.checkEditorDistributive);
			this.ultraTabPageControl3.Controls.Add(this.editorPathSource);
			this.ultraTabPageControl3.Controls.Add(this.ultraLabel5);
			this.ultraTabPageControl3.Controls.Add(this.editorPath);
			this.ultraTabPageControl3.Controls.Add(this.ultraLabel3);
			this.ultraTabPageControl3.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			this.ultraTabPageControl3.Size = new System.Drawing.Size(531, 191);
			// 
			// editorDistributive
			// 
			this.editorDistributive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorDistributive.AutoSize = false;
			this.editorDistributive.Location = new System.Drawing.Point(226, 89);
			this.editorDistributive.Name = "editorDistributive";
			this.editorDistributive.Size = new System.Drawing.Size(296, 21);
			this.editorDistributive.TabIndex = 21;
			// 
			// ultraLabel13
			// 
			appearance8.BackColor = System.Drawing.Color.Transparent;
			appearance8.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel13.Appearance = appearance8;
			this.ultraLabel13.AutoSize = true;
			this.ultraLabel13.Location = new System.Drawing.Point(11, 93);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.Size = new System.Drawing.Size(191, 14);
			this.ultraLabel13.TabIndex = 20;
			this.ultraLabel13.Text = "Путь для сохранения дистрибутива ";
			// 
			// checkEditorSetup
			// 
			this.checkEditorSetup.AutoSize = true;
			this.checkEditorSetup.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorSetup.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorSetup.Location = new System.Drawing.Point(181, 66);
			this.checkEditorSetup.Name = "checkEditorSetup";
			this.checkEditorSetup.Size = new System.Drawing.Size(143, 17);
			this.checkEditorSetup.TabIndex = 19;
			this.checkEditorSetup.Text = "Тестировать установку";
			// 
			// checkEditorDistributive
			// 
			this.checkEditorDistributive.AutoSize = true;
			this.checkEditorDistributive.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorDistributive.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorDistributive.Location = new System.Drawing.Point(11, 66);
			this.checkEditorDistributive.Name = "checkEditorDistributive";
			this.checkEditorDistributive.Size = new System.Drawing.Size(134, 17);
			this.checkEditorDistributive.TabIndex = 18;
			this.checkEditorDistributive.Text = "Создать дистрибутив";
			// 
			// editorPathSource
			// 
			this.editorPathSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorPathSource.AutoSize = false;
			this.editorPathSource.Location = new System.Drawing.Point(198, 38);
			this.editorPathSource.Name = "editorPathSource";
			this.editorPathSource.Size = new System.Drawing.Size(324, 21);
			this.editorPathSource.TabIndex = 11;
			// 
			// ultraLabel5
			// 
			appearance32.BackColor = System.Drawing.Color.Transparent;
			appearance32.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel5.Appearance = appearance32;
			this.ultraLabel5.AutoSize = true;
			this.ultraLabel5.Location = new System.Drawing.Point(11, 42);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(164, 14);
			this.ultraLabel5.TabIndex = 10;
			this.ultraLabel5.Text = "Папка с исходниками сервера";
			// 
			// editorPath
			// 
			this.editorPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorPath.AutoSize = false;
			this.editorPath.Location = new System.Drawing.Point(123, 11);
			this.editorPath.Name = "editorPath";
			this.editorPath.Size = new System.Drawing.Size(399, 21);
			this.editorPath.TabIndex = 7;
			// 
			// ultraLabel3
			// 
			appearance28.BackColor = System.Drawing.Color.Transparent;
			appearance28.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel3.Appearance = appearance28;
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(11, 15);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(83, 14);
			this.ultraLabel3.TabIndex = 6;
			this.ultraLabel3.Text = "Рабочая папка";
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.checkEditorSO);
			this.ultraTabPageControl4.Controls.Add(this.editorSOMask);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel10);
			this.ultraTabPageControl4.Controls.Add(this.editorSOHost);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel9);
			this.ultraTabPageControl4.Controls.Add(this.editorSOTo);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel8);
			this.ultraTabPageControl4.Controls.Add(this.editorSOFrom);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel7);
			this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			this.ultraTabPageControl4.Size = new System.Drawing.Size(531, 191);
			// 
			// checkEditorSO
			// 
			this.checkEditorSO.AutoSize = true;
			this.checkEditorSO.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorSO.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorSO.Location = new System.Drawing.Point(13, 8);
			this.checkEditorSO.Name = "checkEditorSO";
			this.checkEditorSO.Size = new System.Drawing.Size(258, 17);
			this.checkEditorSO.TabIndex = 7;
			this.checkEditorSO.Text = "Пропустить выгрузку из редактора объектов";
			// 
			// editorSOMask
			// 
			this.editorSOMask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorSOMask.AutoSize = false;
			this.editorSOMask.Location = new System.Drawing.Point(125, 113);
			this.editorSOMask.Multiline = true;
			this.editorSOMask.Name = "editorSOMask";
			this.editorSOMask.Size = new System.Drawing.Size(397, 60);
			this.editorSOMask.TabIndex = 15;
			// 
			// ultraLabel10
			// 
			appearance33.BackColor = System.Drawing.Color.Transparent;
			appearance33.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel10.Appearance = appearance33;
			this.ultraLabel10.AutoSize = true;
			this.ultraLabel10.Location = new System.Drawing.Point(13, 120);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(38, 14);
			this.ultraLabel10.TabIndex = 14;
			this.ultraLabel10.Text = "Маска";
			// 
			// editorSOHost
			// 
			this.editorSOHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorSOHost.AutoSize = false;
			this.editorSOHost.Location = new System.Drawing.Point(125, 86);
			this.editorSOHost.Name = "editorSOHost";
			this.editorSOHost.Size = new System.Drawing.Size(397, 21);
			this.editorSOHost.TabIndex = 13;
			// 
			// ultraLabel9
			// 
			appearance34.BackColor = System.Drawing.Color.Transparent;
			appearance34.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel9.Appearance = appearance34;
			this.ultraLabel9.AutoSize = true;
			this.ultraLabel9.Location = new System.Drawing.Point(13, 90);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(29, 14);
			this.ultraLabel9.TabIndex = 12;
			this.ultraLabel9.Text = "Хост";
			// 
			// editorSOTo
			// 
			this.editorSOTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorSOTo.AutoSize = false;
			this.editorSOTo.Location = new System.Drawing.Point(125, 59);
			this.editorSOTo.Name = "editorSOTo";
			this.editorSOTo.Size = new System.Drawing.Size(397, 21);
			this.editorSOTo.TabIndex = 11;
			// 
			// ultraLabel8
			// 
			appearance30.BackColor = System.Drawing.Color.Transparent;
			appearance30.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel8.Appearance = appearance30;
			this.ultraLabel8.AutoSize = true;
			this.ultraLabel8.Location = new System.Drawing.Point(13, 63);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(90, 14);
			this.ultraLabel8.TabIndex = 10;
			this.ultraLabel8.Text = "Конечная метка";
			// 
			// editorSOFrom
			// 
			this.editorSOFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorSOFrom.AutoSize = false;
			this.editorSOFrom.Location = new System.Drawing.Point(125, 32);
			this.editorSOFrom.Name = "editorSOFrom";
			this.editorSOFrom.Size = new System.Drawing.Size(397, 21);
			this.editorSOFrom.TabIndex = 9;
			// 
			// ultraLabel7
			// 
			appearance31.BackColor = System.Drawing.Color.Transparent;
			appearance31.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel7.Appearance = appearance31;
			this.ultraLabel7.AutoSize = true;
			this.ultraLabel7.Location = new System.Drawing.Point(13, 36);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(97, 14);
			this.ultraLabel7.TabIndex = 8;
			this.ultraLabel7.Text = "Начальная метка";
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.checkEditorSVN);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel1);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel2);
			this.ultraTabPageControl1.Controls.Add(this.editorSVNFrom);
			this.ultraTabPageControl1.Controls.Add(this.editorSVNTo);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(531, 191);
			// 
			// checkEditorSVN
			// 
			this.checkEditorSVN.AutoSize = true;
			this.checkEditorSVN.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorSVN.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorSVN.Location = new System.Drawing.Point(13, 8);
			this.checkEditorSVN.Name = "checkEditorSVN";
			this.checkEditorSVN.Size = new System.Drawing.Size(174, 17);
			this.checkEditorSVN.TabIndex = 6;
			this.checkEditorSVN.Text = "Пропустить выгрузку из SVN";
			// 
			// ultraLabel1
			// 
			appearance18.BackColor = System.Drawing.Color.Transparent;
			appearance18.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel1.Appearance = appearance18;
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(13, 36);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(97, 14);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Начальная метка";
			// 
			// ultraLabel2
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel2.Appearance = appearance1;
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(13, 63);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(90, 14);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "Конечная метка";
			// 
			// editorSVNFrom
			// 
			this.editorSVNFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorSVNFrom.AutoSize = false;
			this.editorSVNFrom.Location = new System.Drawing.Point(125, 32);
			this.editorSVNFrom.Name = "editorSVNFrom";
			this.editorSVNFrom.Size = new System.Drawing.Size(397, 21);
			this.editorSVNFrom.TabIndex = 2;
			// 
			// editorSVNTo
			// 
			this.editorSVNTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorSVNTo.AutoSize = false;
			this.editorSVNTo.Location = new System.Drawing.Point(125, 59);
			this.editorSVNTo.Name = "editorSVNTo";
			this.editorSVNTo.Size = new System.Drawing.Size(397, 21);
			this.editorSVNTo.TabIndex = 3;
			// 
			// ultraTabPageControl5
			// 
			this.ultraTabPageControl5.Controls.Add(this.checkEditorLoginCVS);
			this.ultraTabPageControl5.Controls.Add(this.checkEditorCVS);
			this.ultraTabPageControl5.Controls.Add(this.ultraLabel4);
			this.ultraTabPageControl5.Controls.Add(this.ultraLabel6);
			this.ultraTabPageControl5.Controls.Add(this.editorCVSFrom);
			this.ultraTabPageControl5.Controls.Add(this.editorCVSTo);
			this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl5.Name = "ultraTabPageControl5";
			this.ultraTabPageControl5.Size = new System.Drawing.Size(531, 191);
			// 
			// checkEditorLoginCVS
			// 
			this.checkEditorLoginCVS.AutoSize = true;
			this.checkEditorLoginCVS.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorLoginCVS.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorLoginCVS.Location = new System.Drawing.Point(13, 86);
			this.checkEditorLoginCVS.Name = "checkEditorLoginCVS";
			this.checkEditorLoginCVS.Size = new System.Drawing.Size(175, 17);
			this.checkEditorLoginCVS.TabIndex = 12;
			this.checkEditorLoginCVS.Text = "Залогиниться на сервер CVS";
			// 
			// checkEditorCVS
			// 
			this.checkEditorCVS.AutoSize = true;
			this.checkEditorCVS.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorCVS.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorCVS.Location = new System.Drawing.Point(13, 8);
			this.checkEditorCVS.Name = "checkEditorCVS";
			this.checkEditorCVS.Size = new System.Drawing.Size(174, 17);
			this.checkEditorCVS.TabIndex = 11;
			this.checkEditorCVS.Text = "Пропустить выгрузку из CVS";
			// 
			// ultraLabel4
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel4.Appearance = appearance2;
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(13, 36);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(97, 14);
			this.ultraLabel4.TabIndex = 7;
			this.ultraLabel4.Text = "Начальная метка";
			// 
			// ultraLabel6
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.BackColor2 = System.Drawing.Color.Transparent;
			this.ultraLabel6.Appearance = appearance4;
			this.ultraLabel6.AutoSize = true;
			this.ultraLabel6.Location = new System.Drawing.Point(13, 63);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(90, 14);
			this.ultraLabel6.TabIndex = 8;
			this.ultraLabel6.Text = "Конечная метка";
			// 
			// editorCVSFrom
			// 
			this.editorCVSFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorCVSFrom.AutoSize = false;
			this.editorCVSFrom.Location = new System.Drawing.Point(125, 32);
			this.editorCVSFrom.Name = "editorCVSFrom";
			this.editorCVSFrom.Size = new System.Drawing.Size(397, 21);
			this.editorCVSFrom.TabIndex = 9;
			// 
			// editorCVSTo
			// 
			this.editorCVSTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.editorCVSTo.AutoSize = false;
			this.editorCVSTo.Location = new System.Drawing.Point(125, 59);
			this.editorCVSTo.Name = "editorCVSTo";
			this.editorCVSTo.Size = new System.Drawing.Size(397, 21);
			this.editorCVSTo.TabIndex = 10;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.ksPanel2);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(531, 191);
			// 
			// ksPanel2
			// 
			this.ksPanel2.AutoScroll = false;
			this.ksPanel2.Controls.Add(this.ultraListView1);
			this.ksPanel2.Controls.Add(this.checkEditorFiles);
			this.ksPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ksPanel2.Location = new System.Drawing.Point(0, 0);
			this.ksPanel2.Name = "ksPanel2";
			this.ksPanel2.Size = new System.Drawing.Size(531, 191);
			this.ksPanel2.TabIndex = 9;
			// 
			// ultraListView1
			// 
			this.ultraListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ultraListView1.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Multi;
			this.ultraListView1.Location = new System.Drawing.Point(2, 36);
			this.ultraListView1.Name = "ultraListView1";
			this.ultraListView1.Size = new System.Drawing.Size(529, 155);
			this.ultraListView1.TabIndex = 0;
			this.ultraListView1.Text = "ultraListView1";
			this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
			// 
			// ultraListView1.ViewSettingsList
			// 
			this.ultraListView1.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
			this.ultraListView1.ViewSettingsList.MultiColumn = false;
			// 
			// checkEditorFiles
			// 
			this.checkEditorFiles.AutoSize = true;
			this.checkEditorFiles.BackColor = System.Drawing.Color.Transparent;
			this.checkEditorFiles.BackColorInternal = System.Drawing.Color.Transparent;
			this.checkEditorFiles.Location = new System.Drawing.Point(13, 8);
			this.checkEditorFiles.Name = "checkEditorFiles";
			this.checkEditorFiles.Size = new System.Drawing.Size(178, 17);
			this.checkEditorFiles.TabIndex = 8;
			this.checkEditorFiles.Text = "Пропустить создание файлов";
			// 
			// ksPanel1
			// 
			this.ksPanel1.AutoScroll = false;
			this.ksPanel1.Controls.Add(this.ultraTabControl1);
			this.ksPanel1.Controls.Add(this.ultraButton2);
			this.ksPanel1.Controls.Add(this.buttonBuild);
			this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ksPanel1.Location = new System.Drawing.Point(0, 0);
			this.ksPanel1.Name = "ksPanel1";
			this.ksPanel1.Size = new System.Drawing.Size(535, 258);
			this.ksPanel1.TabIndex = 0;
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl5);
			this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(535, 217);
			this.ultraTabControl1.TabIndex = 8;
			ultraTab3.Key = "PATH";
			ultraTab3.TabPage = this.ultraTabPageControl3;
			ultraTab3.Text = "Пути";
			ultraTab6.Key = "S_OBJECTS";
			ultraTab6.TabPage = this.ultraTabPageControl4;
			ultraTab6.Text = "Редактор объектов";
			ultraTab2.Key = "SVN";
			ultraTab2.TabPage = this.ultraTabPageControl1;
			ultraTab2.Text = "SVN";
			ultraTab1.Key = "CVS";
			ultraTab1.TabPage = this.ultraTabPageControl5;
			ultraTab1.Text = "CVS";
			ultraTab5.Key = "FILES";
			ultraTab5.TabPage = this.ultraTabPageControl2;
			ultraTab5.Text = "Файлы";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
			ultraTab3,
			ultraTab6,
			ultraTab2,
			ultraTab1,
			ultraTab5});
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(531, 191);
			// 
			// ultraButton2
			// 
			this.ultraButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraButton2.Location = new System.Drawing.Point(447, 223);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(76, 23);
			this.ultraButton2.TabIndex = 7;
			this.ultraButton2.Text = "Выход";
			// 
			// buttonBuild
			// 
			this.buttonBuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBuild.Location = new System.Drawing.Point(365, 223);
			this.buttonBuild.Name = "buttonBuild";
			this.buttonBuild.Size = new System.Drawing.Size(76, 23);
			this.buttonBuild.TabIndex = 6;
			this.buttonBuild.Text = "Собрать";
			// 
			// SmetaBuilderView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(535, 258);
			this.Controls.Add(this.ksPanel1);
			this.Name = "SmetaBuilderView";
			this.Text = "Суперсборщик сметы";
			this.ultraTabPageControl3.ResumeLayout(false);
			this.ultraTabPageControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editorDistributive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorSetup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorDistributive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorPathSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorPath)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			this.ultraTabPageControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorSO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOHost)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSOFrom)).EndInit();
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorSVN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSVNFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorSVNTo)).EndInit();
			this.ultraTabPageControl5.ResumeLayout(false);
			this.ultraTabPageControl5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorLoginCVS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorCVS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorCVSFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editorCVSTo)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ksPanel2.ResumeLayout(false);
			this.ksPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditorFiles)).EndInit();
			this.ksPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// This is the file-parts dialog waiting for a server object list. GetServerObjectsList
		/// sets it, BindServerList reads it, and OnFormViewClosed clears it.
		/// </summary>
		private FormBuilderScript m_formBuilderScript;
		/// <summary>
		/// Created in Configure and shared with the dialogs this view opens.
		/// </summary>
		protected Infragistics.Win.ToolTip m_tooltip;
		/// <summary>
		/// Files tab toolbar, created lazily by ToolbarFiles.
		/// </summary>
		private UltraToolbarsManager m_toolbar;
		private UltraToolbarsManager m_toolbarMain;
		/// <summary>
		/// Backing field for FileSetting. Null or empty means the current settings have no file
		/// yet, so saving asks for one.
		/// </summary>
		private string m_fileSetting;
		/// <summary>
		/// The standard component container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private UltraLabel ultraLabel2;
		private UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editorSVNTo;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editorSVNFrom;
		private Infragistics.Win.Misc.UltraButton ultraButton2;
		private Infragistics.Win.Misc.UltraButton buttonBuild;
		protected UltraTabControl ultraTabControl1;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl ultraTabPageControl1;
		private UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinListView.UltraListView ultraListView1;
		private UltraCheckEditor checkEditorSVN;
		protected UltraTabPageControl ultraTabPageControl3;
		protected UltraTextEditor editorPath;
		private UltraLabel ultraLabel3;
		protected UltraTextEditor editorPathSource;
		protected UltraLabel ultraLabel5;
		private UltraTabPageControl ultraTabPageControl4;
		protected Infragistics.Win.Misc.UltraLabel ultraLabel10;
		protected UltraTextEditor editorSOHost;
		protected UltraLabel ultraLabel9;
		private UltraTextEditor editorSOTo;
		private UltraLabel ultraLabel8;
		private UltraTextEditor editorSOFrom;
		private UltraLabel ultraLabel7;
		protected UltraTextEditor editorSOMask;
		private UltraCheckEditor checkEditorSO;
		private UltraCheckEditor checkEditorFiles;
		private KSPanel ksPanel2;
		protected UltraCheckEditor checkEditorSetup;
		protected UltraCheckEditor checkEditorDistributive;
		protected UltraTextEditor editorDistributive;
		protected UltraLabel ultraLabel13;
		private UltraTabPageControl ultraTabPageControl5;
		private UltraCheckEditor checkEditorCVS;
		private UltraLabel ultraLabel4;
		private UltraLabel ultraLabel6;
		private UltraTextEditor editorCVSFrom;
		private UltraTextEditor editorCVSTo;
		private UltraCheckEditor checkEditorLoginCVS;
		protected KSPanel ksPanel1;
	}
}
