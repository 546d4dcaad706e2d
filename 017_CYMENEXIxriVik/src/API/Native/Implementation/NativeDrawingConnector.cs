/*
 * Exposes a model connector as an API shape and pairs it with a connector-format wrapper created
 * once in the constructor. Rotation is allowed unless the connector's no-rotate lock is set. When
 * the model object is released, the format wrapper is released before the base cleanup runs.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using System;
using System.Collections.Immutable;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDrawingConnector
	internal class NativeDrawingConnector : NativeDrawingShapeBase {
		internal NativeDrawingConnector(NativeSubDocument subDocument, ModelConnector modelConnector, NativeShape owner)
			: base(subDocument, modelConnector, owner) {
			ModelConnector = modelConnector;
			this.NativeConnectorFormat = new NativeConnectorFormat(this.Document, modelConnector);
		}
		#region Properties
		NativeConnectorFormat NativeConnectorFormat { get; }
		ModelConnector ModelConnector { get; }
		#endregion

		public override ShapeType Type { get { return ShapeType.Connector; } }
		public override ConnectorFormat ConnectorFormat { get { return NativeConnectorFormat; } }

		protected override bool CanRotate() {
			return !ModelConnector.NonVisualConnectorProperties.Locks.NoRotate;
		}
		protected override void OnModelObjectReleased() {
			this.NativeConnectorFormat.ReleaseModelObject();
			base.OnModelObjectReleased();
		}
	}
	#endregion
}
