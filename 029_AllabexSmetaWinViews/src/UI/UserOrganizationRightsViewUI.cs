/*
 * Shows and edits a user's or group's access rights on organizations, as two trees and a column of
 * check boxes with one box per access option in the model. Draw runs Configure, which creates the
 * check boxes, fills both trees from the outcome and wires the events. Activating a node loads its
 * bit mask into the boxes. Toggling a box or a node writes a mask back, spreads it to other nodes
 * and records the item through SaveNode. The model's changed-items list drives the Apply and Save
 * controls, and OnOutcomeSavedAsync closes the form only after OK when the save succeeds.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Allabex.Core.Tree;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Smeta.Views.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews.UI
{
  using DomainControllers.Models;
  using Allabex.Core.Configuration;
  using Allabex.Core.DomainObjects.AccessOptions;
  using Allabex.Core.DomainObjects.OutcomeIdentifiers;
  using Allabex.Core.Views.UI.Abstract;
  using Allabex.Core.ResourceProvider;



  public partial class UserOrganizationRightsViewUI : NestedFormView, IUserOrganizationRightsView
  {
    /// <summary>
    /// Appearance instances shared by every folder node and every organization node, so the images
    /// are loaded once.
    /// </summary>
    private readonly Appearance m_folderImage;
    private readonly Appearance m_organizationImage;
    /// <summary>
    /// One check editor per access option, in the order of the model's option items; each editor's
    /// Tag holds its Option.
    /// </summary>
    private readonly System.Collections.Generic.List<UltraCheckEditor> m_checkEditors;
    /// <summary>
    /// Set by OK when there was something to save; OnOutcomeSavedAsync reads it to decide whether
    /// to close after saving.
    /// </summary>
    private bool m_needToClose;



    /// <summary>
    /// Direct casts, so a model or outcome of any other type throws InvalidCastException on first
    /// access.
    /// </summary>
    private UserOrganizationAccessOutcome Data
    {
      get { return (UserOrganizationAccessOutcome)Model.Outcome; }
    }
    private UserOrganizationRightsModel OutcomeInfoData
    {
      get { return (UserOrganizationRightsModel)Model; }
    }
    private ObjSettingsIdentifier Identifier
    {
      get { return (ObjSettingsIdentifier)Model.OutcomeIdentifier; }
    }



    public UserOrganizationRightsViewUI()
    {
      // Appearances and the editor list are created before InitializeComponent, so they exist
      // before any node is built.
      m_folderImage = new Appearance { Image = ResourceProvider.LoadImage("folder_open", null) };
      m_organizationImage = new Appearance { Image = ResourceProvider.LoadImage("org", null) };
      m_checkEditors = new System.Collections.Generic.List<UltraCheckEditor>();
      InitializeComponent();

      Icon = GdiImageUtils.ToIcon(ResourceProvider.LoadImage("key_primary", null));
    }



    public async Task OnOutcomeSavedAsync(bool success)
    {
      // Closes only when the save succeeded and OK set the flag; in every other case the flag is
      // cleared, so a later Apply does not close the form.
      if(success && m_needToClose)
      {
        // Закрываем форму только если сохранение прошло успешно и мы перед
        // этим приняли решение о закрытии формы

        await CloseViewAsync();
        return;
      }
      else
        // При удачном обновлении ничего делать не нужно
        m_needToClose = false;

      // After a save the model's changed list may have shrunk, so the Apply and Save controls are
      // refreshed.
      CheckChanges();
    }



    private void CheckChanges()
    {
      // Apply and the toolbar Save are enabled together, only while at least one item differs from
      // its base value.
      btnApply.Enabled = OutcomeInfoData.ChangedItems.Count > 0;
      mainToolbarsManager.Tools["btoolSave"].SharedProps.Enabled = btnApply.Enabled;
    }

    private void Configure()
    {
      uteObject.Text = Identifier.Name;

      ultraTabControl1.ActiveTabChanged += tabControl_ActiveTabChanged;

      ultraTabControl1.TabStop = false;

      ultraTabControl1.Font = CustomSettings<SystemSettings, PlatformConfigSection>.Config.Font; // изменить шрифт

      CheckChanges();

      ToolbarUtils.SetImage(mainToolbarsManager.Tools["btoolSave"], @"save");

      mainToolbarsManager.Tools["ptoolSet"].SharedProps.Visible = false;
      mainToolbarsManager.Tools["ptoolReset"].SharedProps.Visible = false;
      mainToolbarsManager.Tools["btoolToolbar"].SharedProps.Visible = false;
      ToolbarUtils.Configure(mainToolbarsManager, Text);

      TreeUtils.Configure(treeOrganizations);
      TreeUtils.Configure(treeOrganizationsZb);

      ToolbarUtils.Configure(objToolbarsManager, Text);
      objToolbarsManager.LockToolbars = true;
      objToolbarsManager.UseLargeImagesOnToolbar = false;
      ToolbarUtils.Configure(ultraToolbarsManager1, Text);
      ultraToolbarsManager1.LockToolbars = true;
      ultraToolbarsManager1.UseLargeImagesOnToolbar = false;
      // Editors are stacked 22 pixels apart from y = 22, so the third option sits at y = 66. They
      // stay hidden until a node with a check box is activated.
      int tabIndex = 0;
      int positionY = 22;
      foreach(var option in OutcomeInfoData.Options.Items)
      {
        UltraCheckEditor ultraCheckEditor1 = new UltraCheckEditor
        {
          ButtonStyle = UIElementButtonStyle.VisualStudio2005Button,
          Name = "ultraCheckEditor" + (tabIndex + 1).ToString(),
          Size = new System.Drawing.Size(158, 20),
          TabIndex = tabIndex,
          Text = option.Name,
          BackColor = System.Drawing.Color.Transparent,
          Tag = option,
          Location = new System.Drawing.Point(6, positionY),
          Visible = false
        }; //Визуализация чек боксов в зависимости от выборки из БД
        m_checkEditors.Add(ultraCheckEditor1);
        ugbBoxes.Controls.Add(ultraCheckEditor1);
        positionY += 22;
        tabIndex++;
      }

      FormUtils.SetPlatformSpecificFont(this);
      // CheckedChanged is attached only after all editors exist, because the handler looks up
      // sibling editors by text.
      foreach(var ultraCheckEditor in m_checkEditors)
      {
        ultraCheckEditor.CheckedChanged += editor_CheckedChanged;
      }

      // Trees are built before the tree events are attached, so filling the trees raises no
      // AfterActivate or AfterCheck work here.
      BuildUltraTree();

      treeOrganizations.AfterActivate += tree_AfterActivate;
      treeOrganizations.AfterCheck += tree_AfterCheck;
      treeOrganizationsZb.AfterActivate += tree_AfterActivate;
      treeOrganizationsZb.AfterCheck += tree_AfterCheck;

      // Each tree gets its own search toolbar on its own toolbars manager inside its tab page.
      SearchToolbar searchToolbar = new SearchToolbar(treeOrganizations.Parent, objToolbarsManager, treeOrganizations, false, false);
      searchToolbar.Activate(false);
      SearchToolbar searchToolbar1 = new SearchToolbar(treeOrganizationsZb.Parent, ultraToolbarsManager1, treeOrganizationsZb, false, false);
      searchToolbar1.Activate(false);

      mainToolbarsManager.ToolClick += toolbar_ToolClick;

      btnApply.Click += buttonApply_Click;
      btnOk.Click += buttonOK_Click;
    }

    private void tabControl_ActiveTabChanged(object sender, ActiveTabChangedEventArgs activeTabChangedEventArgs)
    {
      // GetActiveUltraNode reads the tree on the newly active tab, so the boxes follow that tree's
      // active node, or hide when it has none.
      UpdateChecked(GetActiveUltraNode());
    }

    private void Save()
    {
      // Only raises the saving event; the outcome comes back through OnOutcomeSavedAsync.
      FireSaving(new SavingViewEventArgs());
    }

    private void toolbar_ToolClick(object sender, ToolClickEventArgs e)
    {
      switch(e.Tool.Key)
      {
        case "btoolSave":
          Save();
          break;
      }
    }

    private void buttonApply_Click(object sender, EventArgs e)
    {
      Save();
    }

    private async void buttonOK_Click(object sender, EventArgs e)
    {
      // With changes pending, the form saves and sets the close flag; with none, it closes at
      // once.
      if(btnApply.Enabled)
      {
        // Сохраняем данные в любом случае
        Save();
      }
      else
      {
        // Закрываем только если нет данных для сохранения. В противном случае
        // ждем когда данные будут успешно сохранены
        await CloseViewAsync();
        return;
      }
      m_needToClose = true;
    }

    private void tree_AfterCheck(object sender, NodeEventArgs e)
    {
      // Activates and selects the clicked node so that later calls using the active node work on
      // it.
      var tree = (UltraTree)sender;

      tree.ActiveNode = e.TreeNode;
      tree.ActiveNode.Selected = true;
      // Indeterminate counts as unchecked here, so clicking a partly set node clears it.
      bool stateChecked = e.TreeNode.CheckedState == CheckState.Checked;

      //убрать все дочерние галочки при отмене в таблице органов СБ
      if(stateChecked && tree.Equals(treeOrganizationsZb))
        GiveReadRights(e.TreeNode.Nodes, false);
      else if(!stateChecked && tree.Equals(treeOrganizationsZb))
        ClearReadRights(e.TreeNode.Nodes, false);

      // Every box is set to the node's new state with its handler detached, so the node's value
      // becomes either all option bits or 0.
      foreach(var ed in m_checkEditors)
      {
        ed.CheckedChanged -= editor_CheckedChanged;
        ed.Checked = stateChecked;
        ed.CheckedChanged += editor_CheckedChanged;
      }


      BudgetHierarchyItem data = ((INode<BudgetHierarchyItem>)tree.ActiveNode.Tag).Data;

      data.Value = GetValueMask(m_checkEditors);

      // Checking a node grants the "Изменение" option, so that bit is removed from the other
      // nodes. ChangeSharedRights then copies the remaining options to the direct children only.
      SetDistinctRights(stateChecked);

      //Применение дочерних галочек
      ChangeSharedRights(stateChecked, tree.ActiveNode);

      // Записываем в модель выборку
      SaveNode(data);
    }

    private void SetDistinctRights(bool check)
    {
      //Исключительные галочки чтение только или изменение
      if(check)
      {
        // The value to exclude is found by editor text. With check false nothing is cleared.
        List<int> valsToExclude = m_checkEditors.Where(ed => ed.Text == "Изменение")
            .Select(editor => ((Option)editor.Tag).Value)
            .ToList();

        //Все понижается до исключения

        var currentNode = GetActiveUltraNode();

        // In the organizations tree only the active node keeps the bit, while its own children
        // lose it. In the ЦБ tree the whole subtree under the active node's root keeps it. The
        // other tree is cleared fully by passing null.
        if(currentNode.Control.Equals(treeOrganizations))
        {
          ClearAllNodesRights(currentNode.Control.Nodes, currentNode, valsToExclude);
          ClearAllNodesRightsCb(treeOrganizationsZb.Nodes, null, valsToExclude);
        }
        else if(currentNode.Control.Equals(treeOrganizationsZb))
        {
          ClearAllNodesRightsCb(currentNode.Control.Nodes, currentNode.RootNode, valsToExclude);
          ClearAllNodesRights(treeOrganizations.Nodes, null, valsToExclude);
        }
      }
    }

    private void ClearAllNodesRightsCb(TreeNodesCollection nodes, UltraTreeNode rootNode, List<int> rightsToExclude)
    {
      foreach(var node in nodes)
      {
        // A null rootNode never matches, so every node is cleared. Nodes under the matching root
        // are skipped but still walked.
        if(node.RootNode.Equals(rootNode))
        {
          ClearAllNodesRightsCb(node.Nodes, rootNode, rightsToExclude);
          continue;
        }

        BudgetHierarchyItem nodeData = ((INode<BudgetHierarchyItem>)node.Tag).Data;

        foreach(var right in rightsToExclude)
        {
          // For example, Value 7 with an excluded right of 4 becomes 3.
          nodeData.Value &= ~right;
        }

        SetNodeAccess(node);

        SaveNode(nodeData);

        ClearAllNodesRightsCb(node.Nodes, rootNode, rightsToExclude);
      }
    }

    private void ClearAllNodesRights(TreeNodesCollection nodes, UltraTreeNode activeNode, List<int> rightsToExclude)
    {
      foreach(var node in nodes)
      {
        // Only the node itself is skipped; its descendants are still walked and cleared.
        if(node.Equals(activeNode))
        {
          ClearAllNodesRights(node.Nodes, activeNode, rightsToExclude);
          continue;
        }

        BudgetHierarchyItem nodeData = ((INode<BudgetHierarchyItem>)node.Tag).Data;

        foreach(var right in rightsToExclude)
        {
          nodeData.Value &= ~right;
        }

        // Each visited node's check box is redrawn and the node is recorded, whatever its style.
        SetNodeAccess(node);

        SaveNode(nodeData);

        ClearAllNodesRights(node.Nodes, activeNode, rightsToExclude);
      }
    }

    private void GiveReadRights(TreeNodesCollection nodes, bool byCheckState)
    {
      foreach(var node in nodes)
      {
        BudgetHierarchyItem nodeData = ((INode<BudgetHierarchyItem>)node.Tag).Data;

        // Only check-box nodes are changed, but the recursion goes through every node, so
        // organizations under plain folders are reached.
        if(node.Override.NodeStyle == NodeStyle.CheckBox)
        {
          //чтение
          var readAccessEditor = m_checkEditors.FirstOrDefault(ed => ((Option)ed.Tag).Name == "Чтение");
          if(readAccessEditor != null)
          {
            // With byCheckState false the bit is always added; with true it is added only when the
            // matching box is ticked.
            if(!byCheckState || readAccessEditor.Checked)
              nodeData.Value |= ((Option)readAccessEditor.Tag).Value;
          }
          //изменение
          var writeAccessEditor = m_checkEditors.FirstOrDefault(ed => ((Option)ed.Tag).Name == "Изменение");
          if(writeAccessEditor != null)
          {
            if(!byCheckState || writeAccessEditor.Checked)
              nodeData.Value |= ((Option)writeAccessEditor.Tag).Value;
          }

          SetNodeAccess(node);

          SaveNode(nodeData);
        }

        GiveReadRights(node.Nodes, byCheckState);
      }
    }

    /// <summary>
    /// Only the "Изменение" bit is removed; the "Чтение" bit is left as it is.
    /// </summary>
    private void ClearReadRights(TreeNodesCollection nodes, bool byCheckState)
    {
      foreach(var node in nodes)
      {
        BudgetHierarchyItem nodeData = ((INode<BudgetHierarchyItem>)node.Tag).Data;

        if(node.Override.NodeStyle == NodeStyle.CheckBox)
        {
          //снимаем галку для изменений
          var writeAccessEditor = m_checkEditors.FirstOrDefault(ed => ((Option)ed.Tag).Name == "Изменение");
          if(writeAccessEditor != null)
          {
            // With byCheckState true the bit is removed only while the "Изменение" box is
            // unticked.
            if(!byCheckState || !writeAccessEditor.Checked)
              nodeData.Value &= ~((Option)writeAccessEditor.Tag).Value;
          }

          SetNodeAccess(node);

          SaveNode(nodeData);
        }

        ClearReadRights(node.Nodes, byCheckState);
      }
    }

    private void SaveNode(BudgetHierarchyItem nodeData)
    {
      // Adds the item once, then removes it again if its value is back to its base. For example,
      // toggling a box twice leaves the list as it was.
      if(!OutcomeInfoData.ChangedItems.Contains(nodeData))
        OutcomeInfoData.ChangedItems.Add(nodeData);

      if(nodeData.ValueBase == nodeData.Value)
        OutcomeInfoData.ChangedItems.Remove(nodeData);

      CheckChanges();
    }

    private void tree_AfterActivate(object sender, NodeEventArgs e)
    {
      UpdateChecked(e.TreeNode);
    }

    private void UpdateChecked(UltraTreeNode node)
    {
      foreach(var ed in m_checkEditors)
      {
        if(node == null)
        {
          ed.Visible = false;
        }
        else
        {
          BudgetHierarchyItem nodeData = ((INode<BudgetHierarchyItem>)node.Tag).Data;
          ed.CheckedChanged -= editor_CheckedChanged;
          Option option = (Option)ed.Tag;
          // Boxes are shown only for check-box nodes (types 3 and 8). For folders of type 2 they
          // are hidden but still updated.
          ed.Visible = node.Override.NodeStyle == NodeStyle.CheckBox;
          // & binds tighter than ^, so the test is (Value & option.Value) ^ Inv. With Value 5 and
          // option 4, the box is ticked when Inv is 0 and unticked when Inv is 4.
          ed.Checked = (nodeData.Value & option.Value ^ option.Inv) != 0;
          ed.CheckedChanged += editor_CheckedChanged;
        }
      }
    }

    private void editor_CheckedChanged(object sender, EventArgs e)
    {
      var ed = (UltraCheckEditor)sender;
      var node = GetActiveNode();
      // Keeps the two linked rights consistent: ticking "Изменение" ticks "Чтение", and unticking
      // "Чтение" unticks "Изменение". Both are done with the handler detached so it does not fire
      // again.
      if(ed.Checked && ed.Text == "Изменение")
      {
        var readAccessEditor = m_checkEditors.FirstOrDefault(e1 => e1.Text == "Чтение");
        if(readAccessEditor != null && !readAccessEditor.Checked)
        {
          readAccessEditor.CheckedChanged -= editor_CheckedChanged;
          readAccessEditor.Checked = true;
          readAccessEditor.CheckedChanged += editor_CheckedChanged;
        }
      }

      if(!ed.Checked && ed.Text == "Чтение")
      {
        var readAccessEditor = m_checkEditors.FirstOrDefault(e1 => e1.Text == "Изменение");
        if(readAccessEditor != null && readAccessEditor.Checked)
        {
          readAccessEditor.CheckedChanged -= editor_CheckedChanged;
          readAccessEditor.Checked = false;
          readAccessEditor.CheckedChanged += editor_CheckedChanged;
        }
      }

      // The active item's whole value is rebuilt from all boxes, not only the one that changed.
      node.Data.Value = GetValueMask(m_checkEditors);

      var ultraNode = GetActiveUltraNode();

      //снять или назначить дочерние блокиров
      if(ultraNode.Control.Equals(treeOrganizationsZb))
      {
        if(ed.Checked)
          GiveReadRights(ultraNode.Nodes, true);
        else
          ClearReadRights(ultraNode.Nodes, true);
      }

      SetNodeAccess(ultraNode);

      // Exclusion across nodes runs only when "Изменение" was just ticked.
      SetDistinctRights(ed.Checked && ed.Text == "Изменение");
      //Применение дочерних галочек
      if(ed.Text == "Контроль" || ed.Text == "Чтение")
        ChangeSharedRights(ed.Checked, ultraNode);

      // Записываем в модель выборку
      SaveNode(node.Data);
    }

    private void ChangeSharedRights(bool check, UltraTreeNode activeNode)
    {
      // The set of "Изменение" bits is never copied to children; every other option is set or
      // cleared together.
      var editors = m_checkEditors
          .Where(ed => ((Option)ed.Tag).Name != "Изменение")
          .ToList();

      // Если не найдены подходящие редакторы, выходим из метода
      if(!editors.Any())
        return;

      // Not recursive: grandchildren keep their values.
      foreach(var node in activeNode.Nodes)
      {
        BudgetHierarchyItem data = ((INode<BudgetHierarchyItem>)node.Tag).Data;

        if(node.Override.NodeStyle == NodeStyle.CheckBox)
        {
          //ставим или убираем галку для всех редакторов кроме ИЗМЕНЕНИЕ

          foreach(var editor in editors)
          {
            var value = ((Option)editor.Tag).Value;

            if(check)
              data.Value |= value;
            else
              data.Value &= ~value;
          }

          SetNodeAccess(node);

          SaveNode(data);
        }
      }
    }

    private INode<BudgetHierarchyItem> GetActiveNode()
    {
      UltraTreeNode ultraNode = GetActiveUltraNode();
      if(ultraNode != null)
        return (INode<BudgetHierarchyItem>)ultraNode.Tag;
      return null;
    }

    private UltraTreeNode GetActiveUltraNode()
    {
      // Uses the first UltraTree placed on the active tab page. It returns null when that tree has
      // no active node, and callers then hide the boxes.
      UltraTree tree = ultraTabControl1.ActiveTab.TabPage.Controls.OfType<UltraTree>().FirstOrDefault();
      if(tree != null && tree.ActiveNode != null)
        return tree.ActiveNode;
      return null;
    }

    /// <summary>
    /// ORs the Values of ticked options and ignores Inv. With options 1, 2 and 4, ticking the first
    /// and third gives 5.
    /// </summary>
    private static int GetValueMask(System.Collections.Generic.List<UltraCheckEditor> editors)
    {
      int value = 0;
      foreach(var editor in editors)
      {
        Option option = (Option)editor.Tag;
        value |= editor.Checked ? option.Value : 0;
      }
      return value;
    }

    private void BuildUltraTree()
    {
      treeOrganizations.BeginUpdate();
      try
      {
        BuildUltraTree(Data.TreeOrganizations.DirectChildren, treeOrganizations.Nodes);
      }
      finally
      {
        // Expansion and EndUpdate run in finally, so the tree is unfrozen even if building throws.
        if(treeOrganizations.Nodes.Count > 0)
        {
          treeOrganizations.ExpandAll();
        }
        treeOrganizations.EndUpdate();
      }
      // AfterActivate is not attached yet at this point, so the boxes are filled by calling the
      // handler directly.
      if(treeOrganizations.ActiveNode != null)
      {
        treeOrganizations.ActiveNode.Selected = true;
        tree_AfterActivate(treeOrganizations, new NodeEventArgs(treeOrganizations.ActiveNode));
      }

      treeOrganizationsZb.BeginUpdate();
      try
      {
        BuildUltraTree(Data.TreeOrganizationsCb.DirectChildren, treeOrganizationsZb.Nodes);
      }
      finally
      {
        if(treeOrganizationsZb.Nodes.Count > 0)
        {
          treeOrganizationsZb.ExpandAll();
        }
        treeOrganizationsZb.EndUpdate();
      }
      // The ЦБ tree's boxes are filled later, when its tab becomes active.
      if(treeOrganizationsZb.ActiveNode != null)
      {
        treeOrganizationsZb.ActiveNode.Selected = true;
      }
    }

    protected override void OnFormViewClosed(FormClosedEventArgs e)
    {
      // Detaches every handler that Configure attached.
      foreach(var ed in m_checkEditors)
      {
        ed.CheckedChanged -= editor_CheckedChanged;
      }

      ultraTabControl1.ActiveTabChanged -= tabControl_ActiveTabChanged;

      treeOrganizations.AfterActivate -= tree_AfterActivate;
      treeOrganizations.AfterCheck -= tree_AfterCheck;
      treeOrganizationsZb.AfterActivate -= tree_AfterActivate;
      treeOrganizationsZb.AfterCheck -= tree_AfterCheck;

      mainToolbarsManager.ToolClick -= toolbar_ToolClick;

      btnApply.Click -= buttonApply_Click;
      btnOk.Click -= buttonOK_Click;

      base.OnFormViewClosed(e);
    }

    private void BuildUltraTree(IEnumerableCollectionPair<BudgetHierarchyItem> nodes, TreeNodesCollection ultraNodes)
    {
      // Children are added depth-first, sorted by Data.Order at each level.
      foreach(var node in nodes.Nodes.OrderBy(i => i.Data.Order))
      {
        UltraTreeNode ultraNode = BuildUltraTreeNode(node);
        ultraNodes.Add(ultraNode);
        BuildUltraTree(node.DirectChildren, ultraNode.Nodes);
      }
    }

    private UltraTreeNode BuildUltraTreeNode(INode<BudgetHierarchyItem> node)
    {
      // Tag keeps the domain node; every other method casts it back to INode<BudgetHierarchyItem>
      // to read and write Data.Value.
      UltraTreeNode ultraNode = new UltraTreeNode(null, node.Data.Name) { DataKey = node.Data.Link };
      ultraNode.Tag = node;
      // Type 2 is a folder without a check box. Type 3 is an organization and type 8 a folder,
      // both with check boxes. Any other type gets neither an image nor a check box.
      switch(node.Data.Type)
      {
        case 2:
          ultraNode.Override.NodeAppearance = m_folderImage;
          break;
        case 3:
          {
            ultraNode.Override.NodeAppearance = m_organizationImage;
            ultraNode.Override.NodeStyle = NodeStyle.CheckBox;
            // The node is not in a tree yet, so node.Control is null and SetNodeAccess skips the
            // handler swap.
            SetNodeAccess(ultraNode);
          }
          break;

        case 8:
          {
            ultraNode.Override.NodeAppearance = m_folderImage;
            ultraNode.Override.NodeStyle = NodeStyle.CheckBox;
            SetNodeAccess(ultraNode);
            break;
          }
      }
      return ultraNode;
    }

    private void SetNodeAccess(UltraTreeNode node)
    {
      var item = (INode<BudgetHierarchyItem>)node.Tag;
      // Counts the options that read as granted, using the same test as UpdateChecked. With 3
      // options and 2 granted, the node shows Indeterminate.
      int nonInvertedEditorsCount = m_checkEditors
          .Select(editor => (Option)editor.Tag)
          .Count(option => (item.Data.Value & option.Value ^ option.Inv) != 0);
      // AfterCheck is detached while CheckedState is set, so the redraw is not taken as a user
      // click.
      if(node.Control != null)
        node.Control.AfterCheck -= tree_AfterCheck;
      node.CheckedState = nonInvertedEditorsCount == 0 ? CheckState.Unchecked
          : nonInvertedEditorsCount == m_checkEditors.Count ? CheckState.Checked
          : CheckState.Indeterminate;
      if(node.Control != null)
        node.Control.AfterCheck += tree_AfterCheck;
    }

    public override void Draw(IViewState viewState)
    {
      // Controls and trees are set up before the base view draws.
      Configure();
      base.Draw(viewState);
    }
  }
}
