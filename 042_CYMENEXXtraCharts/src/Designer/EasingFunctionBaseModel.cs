/*
 * Wraps each easing-function element in a designer model so its settings can be edited as
 * properties. The abstract EasingFunctionBaseModel exposes EasingMode for every kind, and each
 * concrete model adds only the parameters of its own element. Reads reach the wrapped element
 * through a chain of casts: first from ChartElement to EasingFunctionBase, then to the concrete
 * type. Every setter hands a property-name string and the value to the inherited SetProperty
 * instead of writing the element itself. The Linear, Circle, Cubic, Quadratic, Quartic, Quintic
 * and Sine models add nothing beyond EasingMode.
 */
using System.ComponentModel;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
    /// <summary>
    /// Abstract root of the easing models. It carries ModelOf but no DXDisplayName, and it is the
    /// only class in this file with the TypeConverter attribute.
    /// </summary>
    [ModelOf(typeof(EasingFunctionBase))]
    [TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))]
    public abstract class EasingFunctionBaseModel : ChartElementModel
    {         
        /// <summary>
        /// Throws InvalidCastException if the wrapped element is not an EasingFunctionBase. The
        /// subclass accessors below cast this result again, so a change here affects all of them.
        /// </summary>
        protected EasingFunctionBase EasingFunction
        {
            get { return (EasingFunctionBase)this.ChartElement; }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.EasingFunctionBase.EasingMode")]
        public EasingMode EasingMode
        {
            get { return EasingFunction.EasingMode; }
            // Like every setter in this file, it passes a string spelled as the property's own
            // name. Renaming the property leaves that string unchanged unless it is edited too.
            set { SetProperty("EasingMode", value); }
        }

        /// <summary>
        /// Because the constructor is protected internal, only code in this assembly or a derived
        /// model can call it. The element is passed on to ChartElementModel as given.
        /// </summary>
        protected internal EasingFunctionBaseModel(EasingFunctionBase easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }

    /// <summary>
    /// Exposes only the inherited EasingMode.
    /// </summary>
    [ModelOf(typeof(LinearEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.LinearEasingFunction")]
    public class LinearEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal LinearEasingFunctionModel(LinearEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #region BackEasingFunctionModel
    [ModelOf(typeof(BackEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BackEasingFunction")]
    public class BackEasingFunctionModel : EasingFunctionBaseModel
    {
        /// <summary>
        /// Casts the already cast EasingFunction a second time, so an element that is not a
        /// BackEasingFunction throws InvalidCastException on the first read of Amplitude.
        /// </summary>
        BackEasingFunction BackEasingFunction
        {
            get { return (BackEasingFunction)this.EasingFunction; }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BackEasingFunction.Amplitude")]
        public double Amplitude
        {
            get { return BackEasingFunction.Amplitude; }
            // The value is read from the element on every get and the model stores no copy, so a
            // get after a set shows whatever the element now holds.
            set { SetProperty("Amplitude", value); }
        }

        protected internal BackEasingFunctionModel(BackEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }

    #endregion

    #region BounceEasingFunctionModel
    [ModelOf(typeof(BounceEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BounceEasingFunction")]
    public class BounceEasingFunctionModel : EasingFunctionBaseModel
    {
        BounceEasingFunction BounceEasingFunction
        {
            get { return (BounceEasingFunction)this.EasingFunction; }
        }

        /// <summary>
        /// BounceCount is an int while Bounciness is a double, matching the types read from the
        /// wrapped BounceEasingFunction.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BounceEasingFunction.BounceCount")]
        public int BounceCount
        {
            get { return BounceEasingFunction.BounceCount; }
            set { SetProperty("BounceCount", value); }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.BounceEasingFunction.Bounciness")]
        public double Bounciness
        {
            get { return BounceEasingFunction.Bounciness; }
            set { SetProperty("Bounciness", value); }
        }

        protected internal BounceEasingFunctionModel(BounceEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion
    #region CircleEasingFunctionModel
    /// <summary>
    /// Like the linear model, it adds no parameters and relies on EasingMode from the base.
    /// </summary>
    [ModelOf(typeof(CircleEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CircleEasingFunction")]
    public class CircleEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal CircleEasingFunctionModel(CircleEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion    
    #region CubicEasingFunctionModel
    /// <summary>
    /// Adds no parameters; only the inherited EasingMode is exposed.
    /// </summary>
    [ModelOf(typeof(CubicEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CubicEasingFunction")]
    public class CubicEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal CubicEasingFunctionModel(CubicEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion    
    #region ElasticEasingFunctionModel
    [ModelOf(typeof(ElasticEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ElasticEasingFunction")]
    public class ElasticEasingFunctionModel : EasingFunctionBaseModel
    {
        /// <summary>
        /// Uses the same two-step cast as the other parameterised models, and throws
        /// InvalidCastException for any element other than an ElasticEasingFunction.
        /// </summary>
        ElasticEasingFunction ElasticEasingFunction
        {
            get { return (ElasticEasingFunction)this.EasingFunction; }
        }

        /// <summary>
        /// OscillationCount is an int and Springiness a double; both setters route through
        /// SetProperty with their own names.
        /// </summary>
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ElasticEasingFunction.OscillationCount")]
        public int OscillationCount
        {
            get { return ElasticEasingFunction.OscillationCount; }
            set { SetProperty("OscillationCount", value); }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ElasticEasingFunction.Springiness")]
        public double Springiness
        {
            get { return ElasticEasingFunction.Springiness; }
            set { SetProperty("Springiness", value); }
        }

        protected internal ElasticEasingFunctionModel(ElasticEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion
    #region ExponentialEasingFunctionModel
    [ModelOf(typeof(ExponentialEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ExponentialEasingFunction")]
    public class ExponentialEasingFunctionModel : EasingFunctionBaseModel
    {
        /// <summary>
        /// Exponent is the single parameter of this model, exposed as a double and cast from
        /// EasingFunction like the others.
        /// </summary>
        ExponentialEasingFunction ExponentialEasingFunction
        {
            get { return (ExponentialEasingFunction)this.EasingFunction; }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ExponentialEasingFunction.Exponent")]
        public double Exponent
        {
            get { return ExponentialEasingFunction.Exponent; }
            set { SetProperty("Exponent", value); }
        }

        protected internal ExponentialEasingFunctionModel(ExponentialEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion
    #region PowerEasingFunctionModel
    [ModelOf(typeof(PowerEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PowerEasingFunction")]
    public class PowerEasingFunctionModel : EasingFunctionBaseModel
    {
        /// <summary>
        /// Power mirrors Exponent: a single double read through a cast of EasingFunction and
        /// written through SetProperty.
        /// </summary>
        PowerEasingFunction PowerEasingFunction
        {
            get { return (PowerEasingFunction)this.EasingFunction; }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PowerEasingFunction.Power")]
        public double Power
        {
            get { return PowerEasingFunction.Power; }
            set { SetProperty("Power", value); }
        }

        protected internal PowerEasingFunctionModel(PowerEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion
    #region QuadraticEasingFunctionModel
    /// <summary>
    /// Adds no parameters beyond the inherited EasingMode.
    /// </summary>
    [ModelOf(typeof(QuadraticEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.QuadraticEasingFunction")]
    public class QuadraticEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal QuadraticEasingFunctionModel(QuadraticEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion    
    #region QuarticEasingFunctionModel
    /// <summary>
    /// Adds no parameters beyond the inherited EasingMode.
    /// </summary>
    [ModelOf(typeof(QuarticEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.QuarticEasingFunction")]
    public class QuarticEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal QuarticEasingFunctionModel(QuarticEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion    
    #region QuinticEasingFunctionModel
    /// <summary>
    /// Adds no parameters beyond the inherited EasingMode.
    /// </summary>
    [ModelOf(typeof(QuinticEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.QuinticEasingFunction")]
    public class QuinticEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal QuinticEasingFunctionModel(QuinticEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion
    #region SineEasingFunctionModel
    /// <summary>
    /// Adds no parameters beyond the inherited EasingMode.
    /// </summary>
    [ModelOf(typeof(SineEasingFunction))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SineEasingFunction")]
    public class SineEasingFunctionModel : EasingFunctionBaseModel
    {
        protected internal SineEasingFunctionModel(SineEasingFunction easingFunction, CustomModelProvider customModelProvider) : base(easingFunction, customModelProvider)
        {
        }
    }
    #endregion
}
