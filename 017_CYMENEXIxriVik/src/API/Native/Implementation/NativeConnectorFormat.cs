/*
 * Implements the public connector format over a model connector. The connector's kind (straight,
 * elbow or curved) is read from and written to its shape preset, and its two ends are exposed as
 * connection points. The start and end point wrappers are created once over the connector's
 * non-visual properties and differ only in whether they use the Start or the End connection.
 * Connect and disconnect calls receive a shape and a site index and end up replacing that
 * connection value. Releasing the connector's model object also releases both point wrappers.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
using ModelConnection = CYMENEX.IxriVik.Model.Connection;
using SdkNonVisualConnectorProperties = CYMENEX.IxriVik.Model.NonVisualConnectorProperties;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	internal class NativeConnectorFormat : ModelObjectWrapper<ModelConnector>, ConnectorFormat {
		/// <summary>
		/// Ordered by suffix 2 to 5 and kept parallel to curvedPresetTypes, so an index found in
		/// one array selects the preset with the same number in the other when the kind changes.
		/// </summary>
		private static readonly ShapePreset[] elbowPresetTypes = new[] {
			ShapePreset.BentConnector2, ShapePreset.BentConnector3, ShapePreset.BentConnector4, ShapePreset.BentConnector5,
		};

		private static readonly ShapePreset[] curvedPresetTypes = new[] {
			ShapePreset.CurvedConnector2, ShapePreset.CurvedConnector3, ShapePreset.CurvedConnector4, ShapePreset.CurvedConnector5,
		};

		private readonly NativeSubDocument document;

		internal NativeConnectorFormat(NativeSubDocument document, ModelConnector connector) : base(connector) {
			this.document = document;
			NativeStartPoint = new NativeShapeStartConnectionPoint(ModelObject.NonVisualConnectorProperties);
			NativeEndPoint = new NativeShapeEndConnectionPoint(ModelObject.NonVisualConnectorProperties);
		}

		private DocumentModel DocumentModel {
			get { return document.DocumentModel; }
		}

		private NativeShapeStartConnectionPoint NativeStartPoint { get; }

		private NativeShapeEndConnectionPoint NativeEndPoint { get; }

		public ConnectorType ConnectorType {
			get {
				return GetConnectorType();
			}
			set {
				SetConnectorType(value);
			}
		}

		public ShapeConnectionPoint StartPoint { get { return NativeStartPoint; } }
		public ShapeConnectionPoint EndPoint { get { return NativeEndPoint; } }

		/// <summary>
		/// Only the target shape's Id and the site index are stored; the shape object itself is not
		/// kept.
		/// </summary>
		internal void ConnectEndPoint(Shape connectedShape, int connectionSite) {
			NativeEndPoint.Connect(connectedShape.Id, connectionSite);
		}

		internal void ConnectStartPoint(Shape connectedShape, int connectionSite) {
			NativeStartPoint.Connect(connectedShape.Id, connectionSite);
		}

		internal void DisconnectEndPoint() {
			NativeEndPoint.Disconnect();
		}

		internal void DisconnectStartPoint() {
			NativeStartPoint.Disconnect();
		}

		/// <summary>
		/// The point wrappers share the connector's non-visual properties, so they are released
		/// together with the connector.
		/// </summary>
		protected override void OnModelObjectReleased() {
			base.OnModelObjectReleased();
			NativeStartPoint.ReleaseModelObject();
			NativeEndPoint.ReleaseModelObject();
		}

		/// <summary>
		/// Any preset outside the bent and curved connector families reads as Straight, including
		/// the Line preset written for straight connectors.
		/// </summary>
		private ConnectorType GetConnectorType() {
			switch (ModelObject.ShapeProperties.ShapeType) {
				case ShapePreset.BentConnector2:
				case ShapePreset.BentConnector3:
				case ShapePreset.BentConnector4:
				case ShapePreset.BentConnector5:
					return ConnectorType.Elbow;
				case ShapePreset.CurvedConnector2:
				case ShapePreset.CurvedConnector3:
				case ShapePreset.CurvedConnector4:
				case ShapePreset.CurvedConnector5:
					return ConnectorType.Curved;
				default:
					return ConnectorType.Straight;
			}
		}

		private void SetConnectorType(ConnectorType newValue) {
			// The preset change runs inside one BeginUpdate/EndUpdate pair, and finally makes sure
			// EndUpdate runs even if a step throws.
			DocumentModel.BeginUpdate();
			try {
				// Straight becomes the Line preset, and the adjust values are cleared so none
				// carry over from a bent or curved preset.
				if (newValue == ConnectorType.Straight) {
					ModelObject.ShapeProperties.ShapeType = ShapePreset.Line;
					ModelObject.ShapeProperties.PresetAdjustList.Clear();
				} else {
					ConnectorType oldType = ConnectorType;
					ShapePreset shapePrest = ModelObject.ShapeProperties.ShapeType;
					int index;
					// The number suffix is kept across kinds: BentConnector4 (index 2) changed to
					// Curved becomes CurvedConnector4. A straight connector has no suffix, so
					// index 0 turns it into BentConnector2 or CurvedConnector2. Setting the same
					// kind writes the same preset back.
					if (oldType == ConnectorType.Curved) {
						index = Array.IndexOf(curvedPresetTypes, shapePrest);
					} else if (oldType == ConnectorType.Elbow) {
						index = Array.IndexOf(elbowPresetTypes, shapePrest);
					} else {
						index = 0;
					}
					if (newValue == ConnectorType.Elbow) {
						ModelObject.ShapeProperties.ShapeType = elbowPresetTypes[index];
					} else {
						ModelObject.ShapeProperties.ShapeType = curvedPresetTypes[index];
					}
				}
			} finally {
				DocumentModel.EndUpdate();
			}
		}

		private abstract class NativeShapeConnectionPoint : ModelObjectWrapper<SdkNonVisualConnectorProperties>, ShapeConnectionPoint {
			protected NativeShapeConnectionPoint(SdkNonVisualConnectorProperties properties) : base(properties) {
			}

			public int ShapeId {
				get { return Connection.Id; }
			}

			public int ConnectionSite {
				get { return Connection.Idx; }
			}

			public bool Connected {
				// Disconnect writes (-1, -1), so afterwards ConnectionSite is -1 and Connected is
				// false whether or not that value equals ModelConnection.Empty. A site index of 0
				// counts as connected.
				get { return Connection != ModelConnection.Empty && ConnectionSite > -1; }
			}

			protected abstract ModelConnection Connection { get; set; }

			internal void Connect(int shapeId, int connectionSiteIndex) {
				Connection = new ModelConnection(shapeId, connectionSiteIndex);
			}

			internal void Disconnect() {
				Connection = new ModelConnection(-1, -1);
			}
		}

		private class NativeShapeStartConnectionPoint : NativeShapeConnectionPoint {
			public NativeShapeStartConnectionPoint(SdkNonVisualConnectorProperties properties) : base(properties) {
			}

			protected override ModelConnection Connection {
				get { return ModelObject.Start; }
				set { ModelObject.Start = value; }
			}
		}

		private class NativeShapeEndConnectionPoint : NativeShapeConnectionPoint {
			public NativeShapeEndConnectionPoint(SdkNonVisualConnectorProperties properties) : base(properties) {
			}

			protected override ModelConnection Connection {
				get { return ModelObject.End; }
				set { ModelObject.End = value; }
			}
		}
	}
}
