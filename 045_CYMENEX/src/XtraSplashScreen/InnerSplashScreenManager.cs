/*
 * A splash screen manager, hidden from the toolbox, whose three constructors pass every argument
 * unchanged to the matching SplashScreenManager constructor. The only thing it adds is reporting
 * IsInnerManager as true.
 */
using CYMENEX.XtraSplashForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;

namespace CYMENEX.XtraSplashScreen {
    [ToolboxItem(false)]
    class InnerSplashScreenManager : SplashScreenManager {
        public InnerSplashScreenManager(Type type, SplashFormStartPosition startPos, Point loc, SplashFormProperties stateInfo)
            : base(type, startPos, loc, stateInfo) {
        }
        public InnerSplashScreenManager(Form form, Type splashFormType, bool useFadeIn, bool useFadeOut, SplashFormStartPosition startPos, Point loc, int pendingTime, Form parentForm, ParentFormState parentFormDesiredState, bool allowGlowEffect)
            : base(form, splashFormType, useFadeIn, useFadeOut, startPos, loc, pendingTime, parentForm, parentFormDesiredState, allowGlowEffect) {
        }
        public InnerSplashScreenManager(Form form, Type splashFormType, bool useFadeIn, bool useFadeOut, SplashFormStartPosition startPos, Point loc, int pendingTime, Form parentForm, ParentFormState parentFormDesiredState, bool allowGlowEffect, Func<SplashFormBase> createFormFunction)
            : base(form, splashFormType, useFadeIn, useFadeOut, startPos, loc, pendingTime, parentForm, parentFormDesiredState, allowGlowEffect, createFormFunction) {
        }

        /// <summary>
        /// This is the only override here, so any difference from a plain SplashScreenManager comes
        /// from code that reads this flag.
        /// </summary>
        protected internal override bool IsInnerManager { get { return true; } }
    }
}
