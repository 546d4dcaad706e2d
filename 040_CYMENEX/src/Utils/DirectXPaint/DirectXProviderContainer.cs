/*
 * Wraps a control owner with one lazily created DirectXProvider and forwards handle lifecycle,
 * window messages and painting to it. On handle creation the provider is initialized only if the
 * owner asks for DirectX painting or the parent control's provider runs in composition mode.
 * Handle destruction and Dispose release the provider, and the next access to DirectXProvider
 * builds a fresh one. ProcessPaintAction runs a drawing action between BeginDraw and EndDraw, and
 * the explicit IDirectXClient members answer the provider's queries from the owner's Control and
 * callbacks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.DirectXPaint
{
    public class DirectXProviderContainer : IDirectXClient, IDisposable
    {
        public DirectXProviderContainer(IDirectXProviderOwner owner)
        {
            Owner = owner;
        }

        protected IDirectXProviderOwner Owner { get; }
        /// <summary>
        /// Backing field for the lazy property below; it is released through
        /// DestroyDirectXProvider.
        /// </summary>
        DirectXProvider directXProvider;
        /// <summary>
        /// Created on first access with this container as its client, so the provider reaches the
        /// control only through the IDirectXClient members below.
        /// </summary>
        protected internal virtual DirectXProvider DirectXProvider
            => directXProvider ?? (directXProvider = new DirectXProvider(this));


        public void OnHandleCreated()
        {
            // When neither the owner nor a composing parent asks for DirectX, the provider is
            // still created here but Initialize is skipped.
            if (GetUseDirectXPaint())
                DirectXProvider.Initialize();
        }
        /// <summary>Включен ли DirectXPaint.</summary>
        public bool Enabled => DirectXProvider.Enabled;

        Control Control => Owner.Control;

        /// <summary>
        /// Child controls follow their parent: if the owner does not request DirectX, the result is
        /// true only when Control.Parent has a DirectX client whose provider has
        /// CompositionModeEnabled set, as FormDirectXProvider does. With no client, ?. gives null
        /// and the result is false.
        /// </summary>
        protected virtual bool GetUseDirectXPaint()
        {
            if (Owner.GetUseDirectXPaint())
                return true;
            var parent = Control.Parent;
            var dxParent = DirectXProvider.GetDirectXClient(parent);
            var parentProvider = dxParent?.DirectXProvider;
            return parentProvider != null && parentProvider.CompositionModeEnabled;
        }

        public void OnHandleDestroyed()
        {
            DestroyDirectXProvider();
        }

        public void ProcessPaintAction(CYMENEX.Utils.Drawing.GraphicsCache cache, Action action)
        {
            // One local instance is used for BeginDraw, device recovery and EndDraw.
            DirectXProvider provider = DirectXProvider;
            try
            {
                // When BeginDraw reports Busy the action is skipped, but the finally block still
                // calls EndDraw.
                if (provider.BeginDraw(cache) == RenderOperationState.Busy)
                    return;
                action();
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM errors the provider maps to a lost device cause a device rebuild and are
                // swallowed; any other COM error is rethrown after EndDraw has run.
                if (provider.ShouldRecreateDevice(ex.ErrorCode))
                    provider.RecreateDirectXDevice();
                else throw;
            }
            finally { provider.EndDraw(); }
        }
        public virtual bool BeforeWndProc(ref Message m)
        {
            return DirectXProvider.BeforeWndProc(ref m);
        }
        public virtual void AfterWndProc(ref Message m)
        {
            DirectXProvider.AfterWndProc(ref m);
        }

        #region IDirectXClient Members
        IntPtr IDirectXClient.Handle => Control.Handle;
        Size IDirectXClient.ClientSize { get => Control.ClientSize; set => Control.ClientSize = value; }
        DirectXProvider IDirectXClient.DirectXProvider => this.DirectXProvider;
        Color IDirectXClient.BackColor => Control.BackColor;
        bool IDirectXClient.IsHandleCreated => Control.IsHandleCreated;
        Graphics IDirectXClient.CreateGraphics() => Control.CreateGraphics();
        void IDirectXClient.GdipInvalidate() => Control.Invalidate();
        /// <summary>
        /// The base class supplies no scroller; subclasses may override.
        /// </summary>
        protected internal virtual DirectXScroller DirectXScroller => null;
        DirectXScroller IDirectXClient.GetDirectXScroller() => DirectXScroller;

        /// <summary>
        /// With no Site the control counts as not in design mode.
        /// </summary>
        bool IDirectXClient.IsDesignMode => Control.Site?.DesignMode ?? false;
        void IDirectXClient.RecreateHandle()
        {
            this.Owner.RecreateHandle();
        }
        /// <summary>
        /// Assignments are ignored; the value always comes from the provider's Enabled state.
        /// </summary>
        bool IDirectXClient.UseDirectXPaint
        {
            get => DirectXProvider.Enabled;
            set
            {
            }
        }
        void IDirectXClient.OnDirectXPaintDisabled() { OnDirectXPaintDisabled(); }
        void IDirectXClient.OnDirectXPaintEnabled() { OnDirectXPaintEnabled(); }
        protected virtual void OnDirectXPaintDisabled() { }
        protected virtual void OnDirectXPaintEnabled() { }
        protected virtual void ReleaseDirectXResources() { }
        void IDirectXClient.ReleaseDirectXResources() { ReleaseDirectXResources(); }
        void IDirectXClient.ProcessDirectXPaint(PaintEventArgs args)
        {
            Owner.OnPaint(args);
        }
        Control IDirectXClient.Control => Control;
        bool IDirectXClient.InvokeRequired => Control.InvokeRequired;
        #endregion
        void DestroyDirectXProvider()
        {
            DisposeHelper.Dispose(ref directXProvider);
        }
        public void Dispose()
        {
            DisposeCore();
        }
        /// <summary>
        /// Subclasses override to add their own cleanup; GdiDirectXProviderContainer calls this
        /// base first.
        /// </summary>
        protected virtual void DisposeCore()
        {
            DestroyDirectXProvider();
        }
    }
}
