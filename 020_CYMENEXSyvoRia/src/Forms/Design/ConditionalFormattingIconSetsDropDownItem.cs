/*
 * Builds a drop-down grid of icon check buttons, one per IconsAllRules value plus a full-width
 * text button at the top. The constructor lays out the designer controls first, then rescales the
 * control for the current DPI, then tags each button with its enum value and gives it tooltip and
 * accessible-name text. GetButton connects the enum to the controls by name. Each button's Name,
 * set in InitializeComponent, must read "btn" followed by an enum member name.
 */
using System.Windows.Forms;

namespace CYMENEX.SyvoRia.Forms.Design {
	#region ConditionalFormattingIconSetsDropDownItem

	[
	System.ComponentModel.DXToolboxItemAttribute(false)
	]
	public class ConditionalFormattingIconSetsDropDownItem : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The top button has no image, so its Text, set in InitializeButtons, is all it shows.
		/// CorrectSize stretches it across the icon grid.
		/// </summary>
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnNoIcon;
		/// <summary>
		/// Each remaining field name, minus the "btn" prefix, must match an IconsAllRules member
		/// exactly, because GetButton finds buttons by name.
		/// </summary>
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenUpArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowSideArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedDownArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGrayUpArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGraySideArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGrayDownArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenFlag;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowFlag;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedFlag;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedCircleWithBorder;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenTrafficLight;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowTrafficLight;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedTrafficLight;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowTriangle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedDiamond;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenCheckSymbol;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowExclamationSymbol;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedCrossSymbol;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenCheck;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowExclamation;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedCross;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowUpInclineArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowDownInclineArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGrayUpInclineArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGrayDownInclineArrow;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnPinkCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGrayCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnBlackCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnCircleWithOneWhiteQuarter;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnCircleWithTwoWhiteQuarters;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnCircleWithThreeWhiteQuarters;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnWhiteCircle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnSignalMeterWithNoFilledBars;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnSignalMeterWithOneFilledBar;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnSignalMeterWithTwoFilledBars;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnSignalMeterWithThreeFilledBars;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnSignalMeterWithFourFilledBars;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGoldStar;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnHalfGoldStar;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnSilverStar;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnGreenUpTriangle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnYellowDash;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnRedDownTriangle;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnFourFilledBoxes;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnThreeFilledBoxes;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnTwoFilledBoxes;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnOneFilledBox;
		private CYMENEX.SyvoRia.Forms.Design.CheckIconButton btnZeroFilledBoxes;

		public ConditionalFormattingIconSetsDropDownItem() {
			InitializeComponent();
			// This runs after InitializeComponent, because CorrectSize reads the sizes and
			// positions the designer code sets.
			CorrectSize();
			InitializeButtons();
		}
		void InitializeButtons() {
			// The loop visits every enum value, including NoIcon. A value with no matching control
			// gets null from GetButton, and the next line then throws.
			foreach (IconsAllRules iconType in System.Enum.GetValues(typeof(IconsAllRules))) {
				CYMENEX.XtraEditors.CheckButton btn = GetButton(iconType);
				// The Tag stores the enum value, so the icon type can be read back from a clicked
				// button.
				btn.Tag = iconType;
				string toolTip = ConditionalFormattingIconsAllRulesInfo.IconToolTips[iconType];
				btn.AccessibleName = toolTip;
				btn.ToolTip = toolTip;
			}
			// The loop already set NoIcon's tooltip. This line also makes the same text the
			// visible caption of the image-less top button.
			this.btnNoIcon.Text = ConditionalFormattingIconsAllRulesInfo.IconToolTips[IconsAllRules.NoIcon];
		}
		void CorrectSize() {
			// Only this control's own Height and Width are corrected for DPI here. The child
			// buttons keep the positions the designer gave them.
			Height = CYMENEX.SyvoRia.Model.HighDpiUnitCalculator.GetCorrectedHeight(Height, CYMENEX.Office.Model.DocumentModelBase<CYMENEX.Spreadsheet.DocumentFormat>.DpiY);
			Width = CYMENEX.SyvoRia.Model.HighDpiUnitCalculator.GetCorrectedWidth(Width, CYMENEX.Office.Model.DocumentModelBase<CYMENEX.Spreadsheet.DocumentFormat>.DpiX);
			// The top button spans to the right edge of btnYellowFlag, the last button in the
			// first icon row. With the designer values 227 + 26 and a left margin of 3, it gets a
			// width of 250, the same as its designer size.
			btnNoIcon.Width = btnYellowFlag.Location.X + btnYellowFlag.Width - Margin.Left;
		}
		public CYMENEX.XtraEditors.CheckButton GetButton(IconsAllRules iconType) { 
		 // The ControlCollection string indexer searches by control Name and returns null when
		 // nothing matches. The as-cast also yields null if the control is not a CheckButton.
		 return Controls["btn"+iconType.ToString()] as CYMENEX.XtraEditors.CheckButton;
		}
		#region Dispose

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			// The base Control.Dispose disposes the child buttons held in Controls, so they need
			// no separate disposal here.
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingIconSetsDropDownItem));
			this.btnNoIcon = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenUpArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowSideArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedDownArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGrayUpArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGraySideArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGrayDownArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenFlag = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowFlag = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedFlag = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedCircleWithBorder = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenTrafficLight = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowTrafficLight = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedTrafficLight = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowTriangle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedDiamond = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenCheckSymbol = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowExclamationSymbol = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedCrossSymbol = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenCheck = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowExclamation = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedCross = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowUpInclineArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowDownInclineArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGrayUpInclineArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGrayDownInclineArrow = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnPinkCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGrayCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnBlackCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnCircleWithOneWhiteQuarter = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnCircleWithTwoWhiteQuarters = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnCircleWithThreeWhiteQuarters = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnWhiteCircle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnSignalMeterWithNoFilledBars = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnSignalMeterWithOneFilledBar = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnSignalMeterWithTwoFilledBars = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnSignalMeterWithThreeFilledBars = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnSignalMeterWithFourFilledBars = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGoldStar = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnHalfGoldStar = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnSilverStar = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnGreenUpTriangle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnYellowDash = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnRedDownTriangle = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnFourFilledBoxes = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnThreeFilledBoxes = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnTwoFilledBoxes = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnOneFilledBox = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.btnZeroFilledBoxes = new CYMENEX.SyvoRia.Forms.Design.CheckIconButton();
			this.SuspendLayout();
			// 
			// btnNoIcon
			// 
			this.btnNoIcon.AccessibleName = "";
			this.btnNoIcon.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnNoIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnNoIcon.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnNoIcon.GroupIndex = 0;
			this.btnNoIcon.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnNoIcon.Location = new System.Drawing.Point(3, 3);
			this.btnNoIcon.Name = "btnNoIcon";
			this.btnNoIcon.Size = new System.Drawing.Size(250, 20);
			this.btnNoIcon.TabIndex = 0;
			this.btnNoIcon.TabStop = false;
			// 
			// btnGreenUpArrow
			// 
			this.btnGreenUpArrow.AccessibleName = "";
			this.btnGreenUpArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenUpArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenUpArrow.GroupIndex = 0;
			this.btnGreenUpArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenUpArrow.Image")));
			this.btnGreenUpArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenUpArrow.Location = new System.Drawing.Point(3, 32);
			this.btnGreenUpArrow.Name = "btnGreenUpArrow";
			this.btnGreenUpArrow.Size = new System.Drawing.Size(26, 22);
			this.btnGreenUpArrow.TabIndex = 1;
			this.btnGreenUpArrow.TabStop = false;
			// 
			// btnYellowSideArrow
			// 
			this.btnYellowSideArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowSideArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowSideArrow.GroupIndex = 0;
			this.btnYellowSideArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowSideArrow.Image")));
			this.btnYellowSideArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowSideArrow.Location = new System.Drawing.Point(35, 32);
			this.btnYellowSideArrow.Name = "btnYellowSideArrow";
			this.btnYellowSideArrow.Size = new System.Drawing.Size(26, 22);
			this.btnYellowSideArrow.TabIndex = 2;
			this.btnYellowSideArrow.TabStop = false;
			// 
			// btnRedDownArrow
			// 
			this.btnRedDownArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedDownArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedDownArrow.GroupIndex = 0;
			this.btnRedDownArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnRedDownArrow.Image")));
			this.btnRedDownArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedDownArrow.Location = new System.Drawing.Point(67, 32);
			this.btnRedDownArrow.Name = "btnRedDownArrow";
			this.btnRedDownArrow.Size = new System.Drawing.Size(26, 22);
			this.btnRedDownArrow.TabIndex = 3;
			this.btnRedDownArrow.TabStop = false;
			// 
			// btnGrayUpArrow
			// 
			this.btnGrayUpArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGrayUpArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGrayUpArrow.GroupIndex = 0;
			this.btnGrayUpArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnGrayUpArrow.Image")));
			this.btnGrayUpArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGrayUpArrow.Location = new System.Drawing.Point(99, 32);
			this.btnGrayUpArrow.Name = "btnGrayUpArrow";
			this.btnGrayUpArrow.Size = new System.Drawing.Size(26, 22);
			this.btnGrayUpArrow.TabIndex = 4;
			this.btnGrayUpArrow.TabStop = false;
			// 
			// btnGraySideArrow
			// 
			this.btnGraySideArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGraySideArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGraySideArrow.GroupIndex = 0;
			this.btnGraySideArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnGraySideArrow.Image")));
			this.btnGraySideArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGraySideArrow.Location = new System.Drawing.Point(131, 32);
			this.btnGraySideArrow.Name = "btnGraySideArrow";
			this.btnGraySideArrow.Size = new System.Drawing.Size(26, 22);
			this.btnGraySideArrow.TabIndex = 5;
			this.btnGraySideArrow.TabStop = false;
			// 
			// btnGrayDownArrow
			// 
			this.btnGrayDownArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGrayDownArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGrayDownArrow.GroupIndex = 0;
			this.btnGrayDownArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnGrayDownArrow.Image")));
			this.btnGrayDownArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGrayDownArrow.Location = new System.Drawing.Point(163, 32);
			this.btnGrayDownArrow.Name = "btnGrayDownArrow";
			this.btnGrayDownArrow.Size = new System.Drawing.Size(26, 22);
			this.btnGrayDownArrow.TabIndex = 6;
			this.btnGrayDownArrow.TabStop = false;
			// 
			// btnGreenFlag
			// 
			this.btnGreenFlag.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenFlag.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenFlag.GroupIndex = 0;
			this.btnGreenFlag.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenFlag.Image")));
			this.btnGreenFlag.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenFlag.Location = new System.Drawing.Point(195, 32);
			this.btnGreenFlag.Name = "btnGreenFlag";
			this.btnGreenFlag.Size = new System.Drawing.Size(26, 22);
			this.btnGreenFlag.TabIndex = 7;
			this.btnGreenFlag.TabStop = false;
			// 
			// btnYellowFlag
			// 
			this.btnYellowFlag.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowFlag.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowFlag.GroupIndex = 0;
			this.btnYellowFlag.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowFlag.Image")));
			this.btnYellowFlag.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowFlag.Location = new System.Drawing.Point(227, 32);
			this.btnYellowFlag.Name = "btnYellowFlag";
			this.btnYellowFlag.Size = new System.Drawing.Size(26, 22);
			this.btnYellowFlag.TabIndex = 8;
			this.btnYellowFlag.TabStop = false;
			// 
			// btnRedFlag
			// 
			this.btnRedFlag.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedFlag.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedFlag.GroupIndex = 0;
			this.btnRedFlag.Image = ((System.Drawing.Image)(resources.GetObject("btnRedFlag.Image")));
			this.btnRedFlag.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedFlag.Location = new System.Drawing.Point(3, 60);
			this.btnRedFlag.Name = "btnRedFlag";
			this.btnRedFlag.Size = new System.Drawing.Size(26, 22);
			this.btnRedFlag.TabIndex = 9;
			this.btnRedFlag.TabStop = false;
			// 
			// btnGreenCircle
			// 
			this.btnGreenCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenCircle.GroupIndex = 0;
			this.btnGreenCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenCircle.Image")));
			this.btnGreenCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenCircle.Location = new System.Drawing.Point(35, 60);
			this.btnGreenCircle.Name = "btnGreenCircle";
			this.btnGreenCircle.Size = new System.Drawing.Size(26, 22);
			this.btnGreenCircle.TabIndex = 10;
			this.btnGreenCircle.TabStop = false;
			// 
			// btnYellowCircle
			// 
			this.btnYellowCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowCircle.GroupIndex = 0;
			this.btnYellowCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowCircle.Image")));
			this.btnYellowCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowCircle.Location = new System.Drawing.Point(67, 60);
			this.btnYellowCircle.Name = "btnYellowCircle";
			this.btnYellowCircle.Size = new System.Drawing.Size(26, 22);
			this.btnYellowCircle.TabIndex = 11;
			this.btnYellowCircle.TabStop = false;
			// 
			// btnRedCircleWithBorder
			// 
			this.btnRedCircleWithBorder.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedCircleWithBorder.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedCircleWithBorder.GroupIndex = 0;
			this.btnRedCircleWithBorder.Image = ((System.Drawing.Image)(resources.GetObject("btnRedCircleWithBorder.Image")));
			this.btnRedCircleWithBorder.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedCircleWithBorder.Location = new System.Drawing.Point(99, 60);
			this.btnRedCircleWithBorder.Name = "btnRedCircleWithBorder";
			this.btnRedCircleWithBorder.Size = new System.Drawing.Size(26, 22);
			this.btnRedCircleWithBorder.TabIndex = 12;
			this.btnRedCircleWithBorder.TabStop = false;
			// 
			// btnGreenTrafficLight
			// 
			this.btnGreenTrafficLight.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenTrafficLight.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenTrafficLight.GroupIndex = 0;
			this.btnGreenTrafficLight.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenTrafficLight.Image")));
			this.btnGreenTrafficLight.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenTrafficLight.Location = new System.Drawing.Point(131, 60);
			this.btnGreenTrafficLight.Name = "btnGreenTrafficLight";
			this.btnGreenTrafficLight.Size = new System.Drawing.Size(26, 22);
			this.btnGreenTrafficLight.TabIndex = 13;
			this.btnGreenTrafficLight.TabStop = false;
			// 
			// btnYellowTrafficLight
			// 
			this.btnYellowTrafficLight.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowTrafficLight.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowTrafficLight.GroupIndex = 0;
			this.btnYellowTrafficLight.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowTrafficLight.Image")));
			this.btnYellowTrafficLight.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowTrafficLight.Location = new System.Drawing.Point(163, 60);
			this.btnYellowTrafficLight.Name = "btnYellowTrafficLight";
			this.btnYellowTrafficLight.Size = new System.Drawing.Size(26, 22);
			this.btnYellowTrafficLight.TabIndex = 14;
			this.btnYellowTrafficLight.TabStop = false;
			// 
			// btnRedTrafficLight
			// 
			this.btnRedTrafficLight.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedTrafficLight.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedTrafficLight.GroupIndex = 0;
			this.btnRedTrafficLight.Image = ((System.Drawing.Image)(resources.GetObject("btnRedTrafficLight.Image")));
			this.btnRedTrafficLight.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedTrafficLight.Location = new System.Drawing.Point(195, 60);
			this.btnRedTrafficLight.Name = "btnRedTrafficLight";
			this.btnRedTrafficLight.Size = new System.Drawing.Size(26, 22);
			this.btnRedTrafficLight.TabIndex = 15;
			this.btnRedTrafficLight.TabStop = false;
			// 
			// btnYellowTriangle
			// 
			this.btnYellowTriangle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowTriangle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowTriangle.GroupIndex = 0;
			this.btnYellowTriangle.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowTriangle.Image")));
			this.btnYellowTriangle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowTriangle.Location = new System.Drawing.Point(227, 60);
			this.btnYellowTriangle.Name = "btnYellowTriangle";
			this.btnYellowTriangle.Size = new System.Drawing.Size(26, 22);
			this.btnYellowTriangle.TabIndex = 16;
			this.btnYellowTriangle.TabStop = false;
			// 
			// btnRedDiamond
			// 
			this.btnRedDiamond.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedDiamond.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedDiamond.GroupIndex = 0;
			this.btnRedDiamond.Image = ((System.Drawing.Image)(resources.GetObject("btnRedDiamond.Image")));
			this.btnRedDiamond.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedDiamond.Location = new System.Drawing.Point(3, 88);
			this.btnRedDiamond.Name = "btnRedDiamond";
			this.btnRedDiamond.Size = new System.Drawing.Size(26, 22);
			this.btnRedDiamond.TabIndex = 17;
			this.btnRedDiamond.TabStop = false;
			// 
			// btnGreenCheckSymbol
			// 
			this.btnGreenCheckSymbol.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenCheckSymbol.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenCheckSymbol.GroupIndex = 0;
			this.btnGreenCheckSymbol.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenCheckSymbol.Image")));
			this.btnGreenCheckSymbol.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenCheckSymbol.Location = new System.Drawing.Point(35, 88);
			this.btnGreenCheckSymbol.Name = "btnGreenCheckSymbol";
			this.btnGreenCheckSymbol.Size = new System.Drawing.Size(26, 22);
			this.btnGreenCheckSymbol.TabIndex = 18;
			this.btnGreenCheckSymbol.TabStop = false;
			// 
			// btnYellowExclamationSymbol
			// 
			this.btnYellowExclamationSymbol.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowExclamationSymbol.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowExclamationSymbol.GroupIndex = 0;
			this.btnYellowExclamationSymbol.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowExclamationSymbol.Image")));
			this.btnYellowExclamationSymbol.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowExclamationSymbol.Location = new System.Drawing.Point(67, 88);
			this.btnYellowExclamationSymbol.Name = "btnYellowExclamationSymbol";
			this.btnYellowExclamationSymbol.Size = new System.Drawing.Size(26, 22);
			this.btnYellowExclamationSymbol.TabIndex = 19;
			this.btnYellowExclamationSymbol.TabStop = false;
			// 
			// btnRedCrossSymbol
			// 
			this.btnRedCrossSymbol.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedCrossSymbol.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedCrossSymbol.GroupIndex = 0;
			this.btnRedCrossSymbol.Image = ((System.Drawing.Image)(resources.GetObject("btnRedCrossSymbol.Image")));
			this.btnRedCrossSymbol.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedCrossSymbol.Location = new System.Drawing.Point(99, 88);
			this.btnRedCrossSymbol.Name = "btnRedCrossSymbol";
			this.btnRedCrossSymbol.Size = new System.Drawing.Size(26, 22);
			this.btnRedCrossSymbol.TabIndex = 20;
			this.btnRedCrossSymbol.TabStop = false;
			// 
			// btnGreenCheck
			// 
			this.btnGreenCheck.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenCheck.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenCheck.GroupIndex = 0;
			this.btnGreenCheck.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenCheck.Image")));
			this.btnGreenCheck.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenCheck.Location = new System.Drawing.Point(131, 88);
			this.btnGreenCheck.Name = "btnGreenCheck";
			this.btnGreenCheck.Size = new System.Drawing.Size(26, 22);
			this.btnGreenCheck.TabIndex = 21;
			this.btnGreenCheck.TabStop = false;
			// 
			// btnYellowExclamation
			// 
			this.btnYellowExclamation.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowExclamation.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowExclamation.GroupIndex = 0;
			this.btnYellowExclamation.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowExclamation.Image")));
			this.btnYellowExclamation.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowExclamation.Location = new System.Drawing.Point(163, 88);
			this.btnYellowExclamation.Name = "btnYellowExclamation";
			this.btnYellowExclamation.Size = new System.Drawing.Size(26, 22);
			this.btnYellowExclamation.TabIndex = 22;
			this.btnYellowExclamation.TabStop = false;
			// 
			// btnRedCross
			// 
			this.btnRedCross.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedCross.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedCross.GroupIndex = 0;
			this.btnRedCross.Image = ((System.Drawing.Image)(resources.GetObject("btnRedCross.Image")));
			this.btnRedCross.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedCross.Location = new System.Drawing.Point(195, 88);
			this.btnRedCross.Name = "btnRedCross";
			this.btnRedCross.Size = new System.Drawing.Size(26, 22);
			this.btnRedCross.TabIndex = 23;
			this.btnRedCross.TabStop = false;
			// 
			// btnYellowUpInclineArrow
			// 
			this.btnYellowUpInclineArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowUpInclineArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowUpInclineArrow.GroupIndex = 0;
			this.btnYellowUpInclineArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowUpInclineArrow.Image")));
			this.btnYellowUpInclineArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowUpInclineArrow.Location = new System.Drawing.Point(227, 88);
			this.btnYellowUpInclineArrow.Name = "btnYellowUpInclineArrow";
			this.btnYellowUpInclineArrow.Size = new System.Drawing.Size(26, 22);
			this.btnYellowUpInclineArrow.TabIndex = 24;
			this.btnYellowUpInclineArrow.TabStop = false;
			// 
			// btnYellowDownInclineArrow
			// 
			this.btnYellowDownInclineArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowDownInclineArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowDownInclineArrow.GroupIndex = 0;
			this.btnYellowDownInclineArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowDownInclineArrow.Image")));
			this.btnYellowDownInclineArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowDownInclineArrow.Location = new System.Drawing.Point(3, 116);
			this.btnYellowDownInclineArrow.Name = "btnYellowDownInclineArrow";
			this.btnYellowDownInclineArrow.Size = new System.Drawing.Size(26, 22);
			this.btnYellowDownInclineArrow.TabIndex = 25;
			this.btnYellowDownInclineArrow.TabStop = false;
			// 
			// btnGrayUpInclineArrow
			// 
			this.btnGrayUpInclineArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGrayUpInclineArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGrayUpInclineArrow.GroupIndex = 0;
			this.btnGrayUpInclineArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnGrayUpInclineArrow.Image")));
			this.btnGrayUpInclineArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGrayUpInclineArrow.Location = new System.Drawing.Point(35, 116);
			this.btnGrayUpInclineArrow.Name = "btnGrayUpInclineArrow";
			this.btnGrayUpInclineArrow.Size = new System.Drawing.Size(26, 22);
			this.btnGrayUpInclineArrow.TabIndex = 26;
			this.btnGrayUpInclineArrow.TabStop = false;
			// 
			// btnGrayDownInclineArrow
			// 
			this.btnGrayDownInclineArrow.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGrayDownInclineArrow.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGrayDownInclineArrow.GroupIndex = 0;
			this.btnGrayDownInclineArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnGrayDownInclineArrow.Image")));
			this.btnGrayDownInclineArrow.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGrayDownInclineArrow.Location = new System.Drawing.Point(67, 116);
			this.btnGrayDownInclineArrow.Name = "btnGrayDownInclineArrow";
			this.btnGrayDownInclineArrow.Size = new System.Drawing.Size(26, 22);
			this.btnGrayDownInclineArrow.TabIndex = 27;
			this.btnGrayDownInclineArrow.TabStop = false;
			// 
			// btnRedCircle
			// 
			this.btnRedCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedCircle.GroupIndex = 0;
			this.btnRedCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnRedCircle.Image")));
			this.btnRedCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedCircle.Location = new System.Drawing.Point(99, 116);
			this.btnRedCircle.Name = "btnRedCircle";
			this.btnRedCircle.Size = new System.Drawing.Size(26, 22);
			this.btnRedCircle.TabIndex = 28;
			this.btnRedCircle.TabStop = false;
			// 
			// btnPinkCircle
			// 
			this.btnPinkCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnPinkCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnPinkCircle.GroupIndex = 0;
			this.btnPinkCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnPinkCircle.Image")));
			this.btnPinkCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnPinkCircle.Location = new System.Drawing.Point(131, 116);
			this.btnPinkCircle.Name = "btnPinkCircle";
			this.btnPinkCircle.Size = new System.Drawing.Size(26, 22);
			this.btnPinkCircle.TabIndex = 29;
			this.btnPinkCircle.TabStop = false;
			// 
			// btnGrayCircle
			// 
			this.btnGrayCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGrayCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGrayCircle.GroupIndex = 0;
			this.btnGrayCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnGrayCircle.Image")));
			this.btnGrayCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGrayCircle.Location = new System.Drawing.Point(163, 116);
			this.btnGrayCircle.Name = "btnGrayCircle";
			this.btnGrayCircle.Size = new System.Drawing.Size(26, 22);
			this.btnGrayCircle.TabIndex = 30;
			this.btnGrayCircle.TabStop = false;
			// 
			// btnBlackCircle
			// 
			this.btnBlackCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnBlackCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnBlackCircle.GroupIndex = 0;
			this.btnBlackCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnBlackCircle.Image")));
			this.btnBlackCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnBlackCircle.Location = new System.Drawing.Point(195, 116);
			this.btnBlackCircle.Name = "btnBlackCircle";
			this.btnBlackCircle.Size = new System.Drawing.Size(26, 22);
			this.btnBlackCircle.TabIndex = 31;
			this.btnBlackCircle.TabStop = false;
			// 
			// btnCircleWithOneWhiteQuarter
			// 
			this.btnCircleWithOneWhiteQuarter.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnCircleWithOneWhiteQuarter.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnCircleWithOneWhiteQuarter.GroupIndex = 0;
			this.btnCircleWithOneWhiteQuarter.Image = ((System.Drawing.Image)(resources.GetObject("btnCircleWithOneWhiteQuarter.Image")));
			this.btnCircleWithOneWhiteQuarter.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnCircleWithOneWhiteQuarter.Location = new System.Drawing.Point(227, 116);
			this.btnCircleWithOneWhiteQuarter.Name = "btnCircleWithOneWhiteQuarter";
			this.btnCircleWithOneWhiteQuarter.Size = new System.Drawing.Size(26, 22);
			this.btnCircleWithOneWhiteQuarter.TabIndex = 32;
			this.btnCircleWithOneWhiteQuarter.TabStop = false;
			// 
			// btnCircleWithTwoWhiteQuarters
			// 
			this.btnCircleWithTwoWhiteQuarters.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnCircleWithTwoWhiteQuarters.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnCircleWithTwoWhiteQuarters.GroupIndex = 0;
			this.btnCircleWithTwoWhiteQuarters.Image = ((System.Drawing.Image)(resources.GetObject("btnCircleWithTwoWhiteQuarters.Image")));
			this.btnCircleWithTwoWhiteQuarters.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnCircleWithTwoWhiteQuarters.Location = new System.Drawing.Point(3, 144);
			this.btnCircleWithTwoWhiteQuarters.Name = "btnCircleWithTwoWhiteQuarters";
			this.btnCircleWithTwoWhiteQuarters.Size = new System.Drawing.Size(26, 22);
			this.btnCircleWithTwoWhiteQuarters.TabIndex = 33;
			this.btnCircleWithTwoWhiteQuarters.TabStop = false;
			// 
			// btnCircleWithThreeWhiteQuarters
			// 
			this.btnCircleWithThreeWhiteQuarters.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnCircleWithThreeWhiteQuarters.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnCircleWithThreeWhiteQuarters.GroupIndex = 0;
			this.btnCircleWithThreeWhiteQuarters.Image = ((System.Drawing.Image)(resources.GetObject("btnCircleWithThreeWhiteQuarters.Image")));
			this.btnCircleWithThreeWhiteQuarters.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnCircleWithThreeWhiteQuarters.Location = new System.Drawing.Point(35, 144);
			this.btnCircleWithThreeWhiteQuarters.Name = "btnCircleWithThreeWhiteQuarters";
			this.btnCircleWithThreeWhiteQuarters.Size = new System.Drawing.Size(26, 22);
			this.btnCircleWithThreeWhiteQuarters.TabIndex = 34;
			this.btnCircleWithThreeWhiteQuarters.TabStop = false;
			// 
			// btnWhiteCircle
			// 
			this.btnWhiteCircle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnWhiteCircle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnWhiteCircle.GroupIndex = 0;
			this.btnWhiteCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnWhiteCircle.Image")));
			this.btnWhiteCircle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnWhiteCircle.Location = new System.Drawing.Point(67, 144);
			this.btnWhiteCircle.Name = "btnWhiteCircle";
			this.btnWhiteCircle.Size = new System.Drawing.Size(26, 22);
			this.btnWhiteCircle.TabIndex = 35;
			this.btnWhiteCircle.TabStop = false;
			// 
			// btnSignalMeterWithNoFilledBars
			// 
			this.btnSignalMeterWithNoFilledBars.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnSignalMeterWithNoFilledBars.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnSignalMeterWithNoFilledBars.GroupIndex = 0;
			this.btnSignalMeterWithNoFilledBars.Image = ((System.Drawing.Image)(resources.GetObject("btnSignalMeterWithNoFilledBars.Image")));
			this.btnSignalMeterWithNoFilledBars.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSignalMeterWithNoFilledBars.Location = new System.Drawing.Point(99, 144);
			this.btnSignalMeterWithNoFilledBars.Name = "btnSignalMeterWithNoFilledBars";
			this.btnSignalMeterWithNoFilledBars.Size = new System.Drawing.Size(26, 22);
			this.btnSignalMeterWithNoFilledBars.TabIndex = 36;
			this.btnSignalMeterWithNoFilledBars.TabStop = false;
			// 
			// btnSignalMeterWithOneFilledBar
			// 
			this.btnSignalMeterWithOneFilledBar.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnSignalMeterWithOneFilledBar.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnSignalMeterWithOneFilledBar.GroupIndex = 0;
			this.btnSignalMeterWithOneFilledBar.Image = ((System.Drawing.Image)(resources.GetObject("btnSignalMeterWithOneFilledBar.Image")));
			this.btnSignalMeterWithOneFilledBar.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSignalMeterWithOneFilledBar.Location = new System.Drawing.Point(131, 144);
			this.btnSignalMeterWithOneFilledBar.Name = "btnSignalMeterWithOneFilledBar";
			this.btnSignalMeterWithOneFilledBar.Size = new System.Drawing.Size(26, 22);
			this.btnSignalMeterWithOneFilledBar.TabIndex = 37;
			this.btnSignalMeterWithOneFilledBar.TabStop = false;
			// 
			// btnSignalMeterWithTwoFilledBars
			// 
			this.btnSignalMeterWithTwoFilledBars.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnSignalMeterWithTwoFilledBars.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnSignalMeterWithTwoFilledBars.GroupIndex = 0;
			this.btnSignalMeterWithTwoFilledBars.Image = ((System.Drawing.Image)(resources.GetObject("btnSignalMeterWithTwoFilledBars.Image")));
			this.btnSignalMeterWithTwoFilledBars.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSignalMeterWithTwoFilledBars.Location = new System.Drawing.Point(163, 144);
			this.btnSignalMeterWithTwoFilledBars.Name = "btnSignalMeterWithTwoFilledBars";
			this.btnSignalMeterWithTwoFilledBars.Size = new System.Drawing.Size(26, 22);
			this.btnSignalMeterWithTwoFilledBars.TabIndex = 38;
			this.btnSignalMeterWithTwoFilledBars.TabStop = false;
			// 
			// btnSignalMeterWithThreeFilledBars
			// 
			this.btnSignalMeterWithThreeFilledBars.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnSignalMeterWithThreeFilledBars.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnSignalMeterWithThreeFilledBars.GroupIndex = 0;
			this.btnSignalMeterWithThreeFilledBars.Image = ((System.Drawing.Image)(resources.GetObject("btnSignalMeterWithThreeFilledBars.Image")));
			this.btnSignalMeterWithThreeFilledBars.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSignalMeterWithThreeFilledBars.Location = new System.Drawing.Point(195, 144);
			this.btnSignalMeterWithThreeFilledBars.Name = "btnSignalMeterWithThreeFilledBars";
			this.btnSignalMeterWithThreeFilledBars.Size = new System.Drawing.Size(26, 22);
			this.btnSignalMeterWithThreeFilledBars.TabIndex = 39;
			this.btnSignalMeterWithThreeFilledBars.TabStop = false;
			// 
			// btnSignalMeterWithFourFilledBars
			// 
			this.btnSignalMeterWithFourFilledBars.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnSignalMeterWithFourFilledBars.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnSignalMeterWithFourFilledBars.GroupIndex = 0;
			this.btnSignalMeterWithFourFilledBars.Image = ((System.Drawing.Image)(resources.GetObject("btnSignalMeterWithFourFilledBars.Image")));
			this.btnSignalMeterWithFourFilledBars.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSignalMeterWithFourFilledBars.Location = new System.Drawing.Point(227, 144);
			this.btnSignalMeterWithFourFilledBars.Name = "btnSignalMeterWithFourFilledBars";
			this.btnSignalMeterWithFourFilledBars.Size = new System.Drawing.Size(26, 22);
			this.btnSignalMeterWithFourFilledBars.TabIndex = 40;
			this.btnSignalMeterWithFourFilledBars.TabStop = false;
			// 
			// btnGoldStar
			// 
			this.btnGoldStar.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGoldStar.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGoldStar.GroupIndex = 0;
			this.btnGoldStar.Image = ((System.Drawing.Image)(resources.GetObject("btnGoldStar.Image")));
			this.btnGoldStar.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGoldStar.Location = new System.Drawing.Point(3, 169);
			this.btnGoldStar.Name = "btnGoldStar";
			this.btnGoldStar.Size = new System.Drawing.Size(26, 22);
			this.btnGoldStar.TabIndex = 41;
			this.btnGoldStar.TabStop = false;
			// 
			// btnHalfGoldStar
			// 
			this.btnHalfGoldStar.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnHalfGoldStar.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnHalfGoldStar.GroupIndex = 0;
			this.btnHalfGoldStar.Image = ((System.Drawing.Image)(resources.GetObject("btnHalfGoldStar.Image")));
			this.btnHalfGoldStar.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnHalfGoldStar.Location = new System.Drawing.Point(35, 169);
			this.btnHalfGoldStar.Name = "btnHalfGoldStar";
			this.btnHalfGoldStar.Size = new System.Drawing.Size(26, 22);
			this.btnHalfGoldStar.TabIndex = 42;
			this.btnHalfGoldStar.TabStop = false;
			// 
			// btnSilverStar
			// 
			this.btnSilverStar.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnSilverStar.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnSilverStar.GroupIndex = 0;
			this.btnSilverStar.Image = ((System.Drawing.Image)(resources.GetObject("btnSilverStar.Image")));
			this.btnSilverStar.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSilverStar.Location = new System.Drawing.Point(67, 169);
			this.btnSilverStar.Name = "btnSilverStar";
			this.btnSilverStar.Size = new System.Drawing.Size(26, 22);
			this.btnSilverStar.TabIndex = 43;
			this.btnSilverStar.TabStop = false;
			// 
			// btnGreenUpTriangle
			// 
			this.btnGreenUpTriangle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnGreenUpTriangle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnGreenUpTriangle.GroupIndex = 0;
			this.btnGreenUpTriangle.Image = ((System.Drawing.Image)(resources.GetObject("btnGreenUpTriangle.Image")));
			this.btnGreenUpTriangle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnGreenUpTriangle.Location = new System.Drawing.Point(99, 169);
			this.btnGreenUpTriangle.Name = "btnGreenUpTriangle";
			this.btnGreenUpTriangle.Size = new System.Drawing.Size(26, 22);
			this.btnGreenUpTriangle.TabIndex = 44;
			this.btnGreenUpTriangle.TabStop = false;
			// 
			// btnYellowDash
			// 
			this.btnYellowDash.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnYellowDash.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnYellowDash.GroupIndex = 0;
			this.btnYellowDash.Image = ((System.Drawing.Image)(resources.GetObject("btnYellowDash.Image")));
			this.btnYellowDash.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnYellowDash.Location = new System.Drawing.Point(131, 169);
			this.btnYellowDash.Name = "btnYellowDash";
			this.btnYellowDash.Size = new System.Drawing.Size(26, 22);
			this.btnYellowDash.TabIndex = 45;
			this.btnYellowDash.TabStop = false;
			// 
			// btnRedDownTriangle
			// 
			this.btnRedDownTriangle.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnRedDownTriangle.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnRedDownTriangle.GroupIndex = 0;
			this.btnRedDownTriangle.Image = ((System.Drawing.Image)(resources.GetObject("btnRedDownTriangle.Image")));
			this.btnRedDownTriangle.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRedDownTriangle.Location = new System.Drawing.Point(163, 169);
			this.btnRedDownTriangle.Name = "btnRedDownTriangle";
			this.btnRedDownTriangle.Size = new System.Drawing.Size(26, 22);
			this.btnRedDownTriangle.TabIndex = 46;
			this.btnRedDownTriangle.TabStop = false;
			// 
			// btnFourFilledBoxes
			// 
			this.btnFourFilledBoxes.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnFourFilledBoxes.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnFourFilledBoxes.GroupIndex = 0;
			this.btnFourFilledBoxes.Image = ((System.Drawing.Image)(resources.GetObject("btnFourFilledBoxes.Image")));
			this.btnFourFilledBoxes.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnFourFilledBoxes.Location = new System.Drawing.Point(195, 169);
			this.btnFourFilledBoxes.Name = "btnFourFilledBoxes";
			this.btnFourFilledBoxes.Size = new System.Drawing.Size(26, 22);
			this.btnFourFilledBoxes.TabIndex = 47;
			this.btnFourFilledBoxes.TabStop = false;
			// 
			// btnThreeFilledBoxes
			// 
			this.btnThreeFilledBoxes.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnThreeFilledBoxes.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnThreeFilledBoxes.GroupIndex = 0;
			this.btnThreeFilledBoxes.Image = ((System.Drawing.Image)(resources.GetObject("btnThreeFilledBoxes.Image")));
			this.btnThreeFilledBoxes.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnThreeFilledBoxes.Location = new System.Drawing.Point(227, 169);
			this.btnThreeFilledBoxes.Name = "btnThreeFilledBoxes";
			this.btnThreeFilledBoxes.Size = new System.Drawing.Size(26, 22);
			this.btnThreeFilledBoxes.TabIndex = 48;
			this.btnThreeFilledBoxes.TabStop = false;
			// 
			// btnTwoFilledBoxes
			// 
			this.btnTwoFilledBoxes.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnTwoFilledBoxes.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnTwoFilledBoxes.GroupIndex = 0;
			this.btnTwoFilledBoxes.Image = ((System.Drawing.Image)(resources.GetObject("btnTwoFilledBoxes.Image")));
			this.btnTwoFilledBoxes.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnTwoFilledBoxes.Location = new System.Drawing.Point(3, 197);
			this.btnTwoFilledBoxes.Name = "btnTwoFilledBoxes";
			this.btnTwoFilledBoxes.Size = new System.Drawing.Size(26, 22);
			this.btnTwoFilledBoxes.TabIndex = 49;
			this.btnTwoFilledBoxes.TabStop = false;
			// 
			// btnOneFilledBox
			// 
			this.btnOneFilledBox.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnOneFilledBox.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnOneFilledBox.GroupIndex = 0;
			this.btnOneFilledBox.Image = ((System.Drawing.Image)(resources.GetObject("btnOneFilledBox.Image")));
			this.btnOneFilledBox.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnOneFilledBox.Location = new System.Drawing.Point(35, 197);
			this.btnOneFilledBox.Name = "btnOneFilledBox";
			this.btnOneFilledBox.Size = new System.Drawing.Size(26, 22);
			this.btnOneFilledBox.TabIndex = 50;
			this.btnOneFilledBox.TabStop = false;
			// 
			// btnZeroFilledBoxes
			// 
			this.btnZeroFilledBoxes.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.btnZeroFilledBoxes.ButtonStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.btnZeroFilledBoxes.GroupIndex = 0;
			this.btnZeroFilledBoxes.Image = ((System.Drawing.Image)(resources.GetObject("btnZeroFilledBoxes.Image")));
			this.btnZeroFilledBoxes.ImageLocation = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			this.btnZeroFilledBoxes.Location = new System.Drawing.Point(67, 197);
			this.btnZeroFilledBoxes.Name = "btnZeroFilledBoxes";
			this.btnZeroFilledBoxes.Size = new System.Drawing.Size(26, 22);
			this.btnZeroFilledBoxes.TabIndex = 51;
			this.btnZeroFilledBoxes.TabStop = false;
			// 
			// ConditionalFormattingIconSetsDropDownItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnZeroFilledBoxes);
			this.Controls.Add(this.btnOneFilledBox);
			this.Controls.Add(this.btnTwoFilledBoxes);
			this.Controls.Add(this.btnThreeFilledBoxes);
			this.Controls.Add(this.btnFourFilledBoxes);
			this.Controls.Add(this.btnRedDownTriangle);
			this.Controls.Add(this.btnYellowDash);
			this.Controls.Add(this.btnGreenUpTriangle);
			this.Controls.Add(this.btnSilverStar);
			this.Controls.Add(this.btnHalfGoldStar);
			this.Controls.Add(this.btnGoldStar);
			this.Controls.Add(this.btnSignalMeterWithFourFilledBars);
			this.Controls.Add(this.btnSignalMeterWithThreeFilledBars);
			this.Controls.Add(this.btnSignalMeterWithTwoFilledBars);
			this.Controls.Add(this.btnSignalMeterWithOneFilledBar);
			this.Controls.Add(this.btnSignalMeterWithNoFilledBars);
			this.Controls.Add(this.btnWhiteCircle);
			this.Controls.Add(this.btnCircleWithThreeWhiteQuarters);
			this.Controls.Add(this.btnCircleWithTwoWhiteQuarters);
			this.Controls.Add(this.btnCircleWithOneWhiteQuarter);
			this.Controls.Add(this.btnBlackCircle);
			this.Controls.Add(this.btnGrayCircle);
			this.Controls.Add(this.btnPinkCircle);
			this.Controls.Add(this.btnRedCircle);
			this.Controls.Add(this.btnGrayDownInclineArrow);
			this.Controls.Add(this.btnGrayUpInclineArrow);
			this.Controls.Add(this.btnYellowDownInclineArrow);
			this.Controls.Add(this.btnYellowUpInclineArrow);
			this.Controls.Add(this.btnRedCross);
			this.Controls.Add(this.btnYellowExclamation);
			this.Controls.Add(this.btnGreenCheck);
			this.Controls.Add(this.btnRedCrossSymbol);
			this.Controls.Add(this.btnYellowExclamationSymbol);
			this.Controls.Add(this.btnGreenCheckSymbol);
			this.Controls.Add(this.btnRedDiamond);
			this.Controls.Add(this.btnYellowTriangle);
			this.Controls.Add(this.btnRedTrafficLight);
			this.Controls.Add(this.btnYellowTrafficLight);
			this.Controls.Add(this.btnGreenTrafficLight);
			this.Controls.Add(this.btnRedCircleWithBorder);
			this.Controls.Add(this.btnYellowCircle);
			this.Controls.Add(this.btnGreenCircle);
			this.Controls.Add(this.btnRedFlag);
			this.Controls.Add(this.btnYellowFlag);
			this.Controls.Add(this.btnGreenFlag);
			this.Controls.Add(this.btnGrayDownArrow);
			this.Controls.Add(this.btnGraySideArrow);
			this.Controls.Add(this.btnGrayUpArrow);
			this.Controls.Add(this.btnRedDownArrow);
			this.Controls.Add(this.btnYellowSideArrow);
			this.Controls.Add(this.btnGreenUpArrow);
			this.Controls.Add(this.btnNoIcon);
			this.Name = "ConditionalFormattingIconSetsDropDownItem";
			this.Size = new System.Drawing.Size(256, 222);
			this.ResumeLayout(false);
		}
		#endregion
	}
	#endregion
}
