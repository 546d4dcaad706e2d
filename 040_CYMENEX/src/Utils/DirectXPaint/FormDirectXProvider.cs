/*
 * Form-level provider that acts as the composition root for DirectX child controls. It enables
 * direct composition, marks itself as the top-most target and keeps a list of registered child
 * providers. When the device has to be rebuilt, every registered provider is reset and blocked
 * from initializing itself. The device is recreated, then the providers of child controls are
 * initialized depth-first while commits are locked. Finally internal initialization is allowed
 * again and the form is refreshed. ForceInitialize also lets a DirectXFormBase owner force DirectX
 * on.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
namespace CYMENEX.Utils.DirectXPaint
{
    public class FormDirectXProvider : DirectXProvider
    {
        public FormDirectXProvider(IDirectXClient owner) : base(owner)
        {
            EnableDirectComposition();
            IsTopMostTarget = true;
            ProviderList = new List<DirectXProvider>();
        }
        protected override DirectXPaint CreateDirectXPaint()
        {
            var p = new DirectXPaint(Owner);
            // Children read this flag on their parent's provider in
            // DirectXProviderContainer.GetUseDirectXPaint to turn on their own DirectX painting.
            CompositionModeEnabled = true;
            return p;
        }
        public void RegisterDirectXProvider(DirectXProvider dxProvider)
        {
            // Duplicates are ignored, so each provider appears once and is reset once during
            // recovery.
            if (ProviderList.Contains(dxProvider))
                return;
            ProviderList.Add(dxProvider);
        }
        public void UnregisterDirectXProvider(DirectXProvider dxProvider)
        {
            ProviderList.Remove(dxProvider);
        }
        internal List<DirectXProvider> ProviderList { get; }

        protected internal override void TryRecreateDirectXDeviceCore()
        {
            // The providers that are re-enabled below come from this copy, not from ProviderList,
            // which may change during the rebuild.
            var providerList = new List<DirectXProvider>();
            foreach (var p in ProviderList)
            {
                p.TurnToStateReset();
                p.AllowInternalInitialize = false;
                providerList.Add(p);
            }

            RecreateDirectXDeviceCore(false);
            // Commits stay locked until every child provider is initialized; UnlockCommit is in
            // finally so the lock is released even when an Initialize throws.
            DirectXPaint.LockCommit();
            try
            {
                InitChildControlProviders(Owner.Control);
                foreach (var p in providerList)
                    p.AllowInternalInitialize = true;
            }
            finally { DirectXPaint.UnlockCommit(); }
            Owner.Control.Refresh();
        }

        /// <summary>
        /// Recursion descends only into children that have a DirectX client, so controls nested
        /// under a plain control are not visited.
        /// </summary>
        private void InitChildControlProviders(Control control)
        {
            for (int i = 0; i < control.Controls.Count; i++)
            {
                var child = control.Controls[i];
                var container = GetDirectXClient(child)?.DirectXProvider;
                if (container != null)
                {
                    container.Initialize();
                    InitChildControlProviders(child);
                    child.Invalidate();
                }
            }
        }

        internal protected override bool ForceInitialize
        {
            get
            {
                // Only DefaultBoolean.True forces initialization; other values, or an owner that
                // is not a DirectXFormBase, fall back to the base rule.
                if ((Owner as DirectXFormBase)?.ForceDirectX == DefaultBoolean.True)
                    return true;
                return base.ForceInitialize;
            }
        }
    }
}
