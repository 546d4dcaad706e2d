/*
 * View model for a gradient fill-effects dialog. It reads the current fill from a format-cells
 * view model, picks a shading style index from 0 to 5, and builds up to four gradient variant
 * previews for that style. Initialize writes the fields directly, without change notifications.
 * SetGradientIndex then goes through the GradientIndex setter, which rebuilds the variants and
 * raises the visibility notifications. GradientVariantInfo is the plain data for one variant,
 * built from explicit values or from a gradient fill.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using System;
using System.Drawing;

namespace CYMENEX.SyvoRia.Forms {
	public class FillEffectsFormatCellsViewModel : ViewModelBase {
		readonly ISpreadsheetControl control;
		MergedConvergence convergence;
		ModelGradientFillType? gradientType;
		double? degree;
		/// <summary>
		/// Stays -1 until SetGradientIndex matches a style; while it is -1, all variant properties
		/// stay null.
		/// </summary>
		int gradientIndex = -1;
		Color firstColor;
		Color secondColor;
		/// <summary>
		/// This constructor only stores the control: no fill is read and no style or variants are
		/// set.
		/// </summary>
		public FillEffectsFormatCellsViewModel(ISpreadsheetControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
		}  
		public FillEffectsFormatCellsViewModel(FormatCellsViewModelBase viewModel) {
			this.control = viewModel.Control;
			// Initialize must run first, because SetGradientIndex reads the gradient type, degree
			// and convergence that it stores.
			Initialize(viewModel.Fill);
			SetGradientIndex();
		}
		public ISpreadsheetControl Control { get { return control; } }
		public MergedConvergence Convergence {
			get { return convergence; }
			set {
				if (Convergence == value)
					return;
				convergence = value;
				OnPropertyChanged("Convergence");
			}
		}
		public ModelGradientFillType? GradientType {
			get { return gradientType; }
			set {
				if (GradientType == value)
					return;
				gradientType = value;
				OnPropertyChanged("GradientType");
			}
		}
		public double? Degree {
			get { return degree; }
			set {
				if (Degree == value)
					return;
				degree = value;
				OnPropertyChanged("Degree");
			}
		}
		/// <summary>
		/// Variants are rebuilt before any notification is raised, so listeners see the new
		/// variants. The variant properties raise no notifications of their own.
		/// </summary>
		public int GradientIndex {
			get { return gradientIndex; }
			set {
				if (GradientIndex == value)
					return;
				gradientIndex = value;
				CreateGradientVariantInfos();
				OnPropertyChanged("GradientIndex");
				OnPropertyChanged("IsFirstGradientVariantVisible");
				OnPropertyChanged("IsSecondGradientVariantVisible");
				OnPropertyChanged("IsThirdGradientVariantVisible");
				OnPropertyChanged("IsFourthGradientVariantVisible");
			}
		}
		public Color FirstColor {
			get { return firstColor; }
			set {
				if (FirstColor == value)
					return;
				firstColor = value;
				OnPropertyChanged("FirstColor");
			}
		}
		public Color SecondColor {
			get { return secondColor; }
			set {
				if (SecondColor == value)
					return;
				secondColor = value;
				OnPropertyChanged("SecondColor");
			}
		}
		public GradientVariantInfo FirstGradientVariant { get; set; }
		public GradientVariantInfo SecondGradientVariant { get; set; }
		public GradientVariantInfo ThirdGradientVariant { get; set; }
		public GradientVariantInfo FourthGradientVariant { get; set; }
		public bool IsFirstGradientVariantVisible {
			get { return true; }
		}
		public bool IsSecondGradientVariantVisible {
			// Index 5, the centered path style, shows only the first variant; the fourth variant
			// is shown only for index 4.
			get { return GradientIndex != 5; }
		}
		public bool IsThirdGradientVariantVisible {
			get { return GradientIndex != 5; }
		}
		public bool IsFourthGradientVariantVisible {
			get { return GradientIndex == 4; }
		}
		public bool IsSingleColorBothEnds { get; set; }
		public bool IsUpdateAllowed { get; set; }
		void Initialize(MergedFillInfo fill) {
			// A non-gradient fill gets linear defaults with zero convergence and a stop count of
			// 0, so IsSingleColorBothEnds becomes false.
			if (fill.FillType == ModelFillType.Gradient)
				InitializeFromGradientFill(fill.GradientFill);
			else
				InitializeProperties(MergedConvergence.Create(0, 0, 0, 0), ModelGradientFillType.Linear, MergedGradientFill.DefaultDegree, 0, MergedGradientFill.DefaultFirstColor, MergedGradientFill.DefaultSecondColor);
		}
		void InitializeFromGradientFill(MergedGradientFill gradientFill) {
			DocumentModel documentModel = control.InnerControl.DocumentModel;
			int stopsCount = gradientFill.GradientStops.Count;
			// With no stops, the default degree replaces the fill's own degree.
			double? degree = stopsCount == 0 ? MergedGradientFill.DefaultDegree : gradientFill.Degree;
			Color firstColor = gradientFill.GetFirstStopColor(documentModel);
			Color secondColor = gradientFill.GetSecondStopColor(documentModel);
			InitializeProperties(gradientFill.Convergence, gradientFill.Type, degree, stopsCount, firstColor, secondColor);
		}
		void InitializeProperties(MergedConvergence convergence, ModelGradientFillType? gradientType, double? degree, int stopsCount, Color firstColor, Color secondColor) {
			this.convergence = convergence;
			this.gradientType = gradientType;
			this.degree = degree;
			this.firstColor = firstColor;
			this.secondColor = secondColor;
			// Set only when the fill has exactly three stops.
			IsSingleColorBothEnds = stopsCount == 3;
		}
		/// <summary>
		/// A linear fill at 225 degrees gives index 2. A linear fill at 30 degrees, or a null
		/// degree, matches no branch, so the index stays unchanged. A path fill with all four
		/// convergence sides at 0.5 gives 5, and any other path fill gives 4. A null gradient type
		/// leaves the index untouched.
		/// </summary>
		void SetGradientIndex() {
			if (GradientType.HasValue) {
				if (GradientType.Value == ModelGradientFillType.Linear) {
					if (Degree == 90 || Degree == 270)
						GradientIndex = 0;
					else if (Degree == 0 || Degree == 180)
						GradientIndex = 1;
					else if (Degree == 45 || Degree == 225)
						GradientIndex = 2;
					else if (Degree == 135 || Degree == 315)
						GradientIndex = 3;
				}
				else if (Convergence.Left == 0.5 && Convergence.Right == 0.5 && Convergence.Top == 0.5 && Convergence.Bottom == 0.5)
					GradientIndex = 5;
				else
					GradientIndex = 4;
			}
		}
		/// <summary>
		/// Indexes 0 to 3 build three linear variants: the base degree, the opposite direction
		/// (degree + 180), and the base degree with one color at both ends. Index 2 therefore gives
		/// 45, 225 and 45. Index 4 builds four path variants with different convergence values;
		/// index 5 builds one centered path variant. Any other index leaves the variants as they
		/// were.
		/// </summary>
		void CreateGradientVariantInfos() {
			double degree = GetDegree();
			if (gradientIndex == 0 || gradientIndex == 1 || gradientIndex == 2 || gradientIndex == 3) {
				FirstGradientVariant = CreateGradientInfo(0, 0, 0, 0, ModelGradientFillType.Linear, degree, false);
				SecondGradientVariant = CreateGradientInfo(0, 0, 0, 0, ModelGradientFillType.Linear, degree + 180, false);
				ThirdGradientVariant = CreateGradientInfo(0, 0, 0, 0, ModelGradientFillType.Linear, degree, true);
				FourthGradientVariant = null;
			}
			else if (gradientIndex == 4) {
				FirstGradientVariant = CreateGradientInfo(0, 0, 0, 0, ModelGradientFillType.Path, degree, false);
				SecondGradientVariant = CreateGradientInfo(1, 0, 1, 0, ModelGradientFillType.Path, degree, false);
				ThirdGradientVariant = CreateGradientInfo(0, 1, 0, 1, ModelGradientFillType.Path, degree, false);
				FourthGradientVariant = CreateGradientInfo(1, 1, 1, 1, ModelGradientFillType.Path, degree, false);
			}
			else if (gradientIndex == 5) {
				FirstGradientVariant = CreateGradientInfo(0.5f, 0.5f, 0.5f, 0.5f, ModelGradientFillType.Path, degree, false);
				SecondGradientVariant = null;
				ThirdGradientVariant = null;
				FourthGradientVariant = null;
			}
		}
		/// <summary>
		/// Index 0 gives 90, 2 gives 45 and 3 gives 135; every other index, including 1, gives 0.
		/// </summary>
		double GetDegree() {
			if (gradientIndex == 0)
				return 90.0;
			else if (gradientIndex == 2)
				return 45.0;
			else if (gradientIndex == 3)
				return 135;
			else
				return 0;
		}
		/// <summary>
		/// Requires gradientType and degree to have values; otherwise Value throws
		/// InvalidOperationException.
		/// </summary>
		public GradientVariantInfo CreateGradientInfo() {
			return CreateGradientInfo(convergence, gradientType.Value, degree.Value, IsSingleColorBothEnds);
		}
		GradientVariantInfo CreateGradientInfo(float left, float top, float right, float bottom, ModelGradientFillType gradientType, double degree, bool isSingleColorBothEnds) {
			// The arguments are passed to MergedConvergence.Create in the order left, right, top,
			// bottom.
			return CreateGradientInfo(MergedConvergence.Create(left, right, top, bottom), gradientType, degree, isSingleColorBothEnds);
		}
		GradientVariantInfo CreateGradientInfo(MergedConvergence convergence, ModelGradientFillType gradientType, double degree, bool isSingleColorBothEnds) {
			return new GradientVariantInfo(convergence, gradientType, degree, isSingleColorBothEnds);
		}
	}
	public class GradientVariantInfo {
		public GradientVariantInfo(MergedConvergence convergence, ModelGradientFillType gradientType, double degree, bool isSingleColorBothEnds) {
			Convergence = convergence;
			GradientType = gradientType;
			Degree = degree;
			IsSingleColorBothEnds = isSingleColorBothEnds;
		}
		public GradientVariantInfo(MergedGradientFill gradientFill)
			: this(gradientFill.Convergence, gradientFill.Type.Value, gradientFill.Degree.Value, gradientFill.GradientStops.Count == 3) { }
		public GradientVariantInfo(IActualGradientFillInfo gradientFill)
			: this(new MergedConvergence(gradientFill.Convergence), gradientFill.Type, gradientFill.Degree, gradientFill.GradientStops.Count == 3) { }
		public MergedConvergence Convergence { get; set; }
		public ModelGradientFillType GradientType { get; set; }
		public double Degree { get; set; }
		public bool IsSingleColorBothEnds { get; set; }
	}
}
