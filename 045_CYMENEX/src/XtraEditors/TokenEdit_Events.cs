/*
 * Event data for a token edit's mouse enter and leave notifications, each holding the token's
 * description, value and bounds as captured when the arguments were created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors {
    public abstract class TokenEditTokenBasedEventArgsBase : EventArgs {
        string description;
        object valueCore;
        Rectangle bounds;
        public TokenEditTokenBasedEventArgsBase(string description, object value, Rectangle bounds) {
            this.description = description;
            this.valueCore = value;
            this.bounds = bounds;
        }
        /// <summary>
        /// Builds any derived type by reflection from a token's info, so T needs a public
        /// constructor taking exactly (string, object, Rectangle), or Activator.CreateInstance
        /// throws.
        /// </summary>
        internal static T Create<T>(TokenEditTokenInfo tokenInfo) where T : TokenEditTokenBasedEventArgsBase {
            object value = tokenInfo.Token.Value;
            return Activator.CreateInstance(typeof(T), new object[] { tokenInfo.Token.Description, value, tokenInfo.Bounds }) as T;
        }
        public override string ToString() {
            return string.Format("Token: {0}, Bounds: {1}", Description, Bounds.ToString());
        }
        public string Description { get { return description; } }
        public Rectangle Bounds { get { return bounds; } }
        public object Value { get { return valueCore; } }
    }
    /// <summary>
    /// Adds nothing to the base; the separate type is what distinguishes entering a token from
    /// leaving it.
    /// </summary>
    public class TokenEditTokenMouseEnterEventArgs : TokenEditTokenBasedEventArgsBase { 
        public TokenEditTokenMouseEnterEventArgs(string description, object value, Rectangle bounds): base(description, value, bounds) {
        }
    }
    public class TokenEditTokenMouseLeaveEventArgs : TokenEditTokenBasedEventArgsBase {
        public TokenEditTokenMouseLeaveEventArgs(string description, object value, Rectangle bounds) : base(description, value, bounds) {
        }
    }
}
