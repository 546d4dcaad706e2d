/*
 * Contracts that connect Windows Forms controls to DirectX painting. IDirectXClient exposes a
 * control's handle, size, colour and paint hooks, the provider interfaces hand such a client out,
 * and ISupportAsyncScrollAnimation lets an animation clamp, step and finish a scroll value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.DirectXPaint
{
	public interface IDirectXClient
	{
		bool IsDesignMode { get; }

		IntPtr Handle { get; }

		Size ClientSize { get; set; }

		bool UseDirectXPaint { get; set; }

		DirectXScroller GetDirectXScroller();

		DirectXProvider DirectXProvider { get; }

		Color BackColor { get; }

		void GdipInvalidate();

		void RecreateHandle();

		void OnDirectXPaintDisabled();

		void OnDirectXPaintEnabled();

		void ReleaseDirectXResources();

		bool IsHandleCreated { get; }

		Graphics CreateGraphics();

		void ProcessDirectXPaint(PaintEventArgs args);

		bool InvokeRequired { get; }

		Control Control { get; }
	}

	public interface IDirectXClientProvider
	{
		IDirectXClient DirectXClient { get; }
	}

	public interface IDirectXGeometryContainer
	{
		void ReleaseGeometry(bool remove);
	}

	/// <summary>
	/// Adds a method for creating the client, alongside the DirectXClient property inherited from
	/// IDirectXClientProvider.
	/// </summary>
	public interface IDirectXClientProviderEx : IDirectXClientProvider
	{
		IDirectXClient InitDirectXClient();
	}


	public interface IDirectXProviderOwner : IDirectXClientProvider
	{
		void RecreateHandle();

		void OnPaint(PaintEventArgs args);

		Control Control { get;}

		bool GetUseDirectXPaint();
	}

	public interface ISupportAsyncScrollAnimation
	{
		/// <summary>
		/// Called on a proposed scroll value so that each animation frame stays within the range
		/// the implementer allows.
		/// </summary>
		double ConstrainScrollValue(double value);

		void OnScrollFrameStep(double value);

		void OnFinish();

		double GetScrollValue();

		IDirectXClient Control { get; }
	}
}
