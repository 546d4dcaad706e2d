/*
 * Describes a drawing layer by either a GDI+ path with its point data or a DirectX path, plus the
 * context matrix it was pushed under and a path index. Two layers count as equal when their
 * context matrices and path indexes match, without comparing geometry.
 */
namespace CYMENEX.Utils.DirectXPaint
{
	using System;
	using System.Drawing.Drawing2D;
	using CYMENEX.Utils.Drawing;

	public class DirectXLayerInfo : IDisposable
	{
		public DirectXLayerInfo(GraphicsPath path, PathData pathData, DxMatrix contextMatrix, int pathIndex)
		{
			this.PathData = pathData;
			this.ContextMatrix = contextMatrix;
			this.PathIndex = pathIndex;
			// Cloned so that Dispose here cannot dispose the caller's path; null stays null.
			this.Path = path?.Clone() as GraphicsPath;
		}

		public DirectXLayerInfo(IDxGraphicsPath directXPath, DxMatrix contextMatrix, int pathIndex)
		{
			this.DirectXPath = directXPath;
			this.PathIndex = pathIndex;
			this.ContextMatrix = contextMatrix;
		}

		public GraphicsPath Path { get; internal set; }

		public IDxGraphicsPath DirectXPath { get; internal set; }

		public PathData PathData { get; internal set; }

		public DxMatrix? Matrix { get; internal set; }

		public DxMatrix ContextMatrix { get; set; }

		public bool InitFromBackground { get; set; }

		private int PathIndex { get; set; }

		public DirectXLayerInfo Clone()
		{
			// The constructor clones Path again, so the copy owns its own GraphicsPath but shares
			// DirectXPath.
			return new DirectXLayerInfo(this.Path, this.PathData, this.ContextMatrix, this.PathIndex)
			{
				Matrix = this.Matrix,
				DirectXPath = this.DirectXPath,
				InitFromBackground = this.InitFromBackground,
			};
		}

		public bool IsEqualLayer(DirectXLayerInfo layerInfo)
		{
			if (layerInfo == null || layerInfo.ContextMatrix != this.ContextMatrix)
			{
				return false;
			}

			return this.PathIndex == layerInfo.PathIndex;
		}

		/// <summary>
		/// Only the cloned GraphicsPath is disposed; DirectXPath is left untouched.
		/// </summary>
		public void Dispose()
		{
			this.PathData = null;
			if (this.Path != null)
			{
				this.Path.Dispose();
				this.Path = null;
			}
		}
	}
}
