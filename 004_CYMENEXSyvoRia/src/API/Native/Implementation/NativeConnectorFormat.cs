/*
 * Wraps a connection shape for the public API. Its connector kind and handle count are both
 * derived from the model's shape preset, and changing either one swaps that preset inside a
 * document update batch. Connecting an end first validates the target shape and site, then passes
 * the shape id and site to the model's start or end connect call. The arrow settings wrapper is
 * created on first use, shares the connector's shape properties, and has its validity kept in step
 * with this object.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeConnectorFormat
	internal class NativeConnectorFormat : NativeObjectBase, ConnectorFormat {
		readonly ConnectionShape modelConnector;
		NativeArrowSettings nativeArrowSettings;
		public NativeConnectorFormat(ConnectionShape modelConnector) {
			this.modelConnector = modelConnector;
		}
		protected internal ConnectionShape ModelConnector { get { return modelConnector; } }
		/// <summary>
		/// Classifies by preset family: BentConnector2 to 5 are Elbow, CurvedConnector2 to 5 are
		/// Curved, and any other preset, StraightConnector1 included, is reported as Straight.
		/// </summary>
		public ConnectorType ConnectorType {
			get {
				CheckValid();
				ShapePreset shapePreset = ModelConnector.ShapeProperties.ShapeType;
				switch (shapePreset) {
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
			// Setting the current kind again does nothing. Switching between Elbow and Curved
			// keeps the handle count: a Curved connector with CurvedConnector4 set to Elbow
			// becomes BentConnector4. A straight connector that becomes Elbow or Curved starts at
			// the 2-handle preset.
			set {
				CheckValid();
				ConnectorType oldValue = ConnectorType;
				if (value != oldValue) {
					ShapePreset newShapePreset = ModelConnector.ShapeProperties.ShapeType;
					if (oldValue == ConnectorType.Straight) {
						if (value == ConnectorType.Elbow)
							newShapePreset = ShapePreset.BentConnector2;
						else if (value == ConnectorType.Curved)
							newShapePreset = ShapePreset.CurvedConnector2;
					}
					else if (oldValue == ConnectorType.Elbow && value == ConnectorType.Curved) {
						if (newShapePreset == ShapePreset.BentConnector3)
							newShapePreset = ShapePreset.CurvedConnector3;
						else if (newShapePreset == ShapePreset.BentConnector4)
							newShapePreset = ShapePreset.CurvedConnector4;
						else if (newShapePreset == ShapePreset.BentConnector5)
							newShapePreset = ShapePreset.CurvedConnector5;
						else
							newShapePreset = ShapePreset.CurvedConnector2;
					}
					else if (oldValue == ConnectorType.Curved && value == ConnectorType.Elbow) {
						if (newShapePreset == ShapePreset.CurvedConnector3)
							newShapePreset = ShapePreset.BentConnector3;
						else if (newShapePreset == ShapePreset.CurvedConnector4)
							newShapePreset = ShapePreset.BentConnector4;
						else if (newShapePreset == ShapePreset.CurvedConnector5)
							newShapePreset = ShapePreset.BentConnector5;
						else
							newShapePreset = ShapePreset.BentConnector2;
					}
					else
						newShapePreset = ShapePreset.StraightConnector1;
					// Any change to Straight lands on StraightConnector1, and only that case
					// clears the adjust values, so a switch between bent and curved keeps its
					// adjustments.
					SetModelShapePreset(newShapePreset, newShapePreset == ShapePreset.StraightConnector1);
				}
			}
		}
		/// <summary>
		/// Wraps the preset change and the optional adjust-list clear in BeginUpdate and EndUpdate.
		/// EndUpdate sits in finally, so the batch is closed even if a setter throws.
		/// </summary>
		void SetModelShapePreset(ShapePreset modelShapePreset, bool clearAdjustList) {
			ModelConnector.DocumentModel.BeginUpdate();
			try {
				ModelConnector.ShapeProperties.ShapeType = modelShapePreset;
				if (clearAdjustList)
					ModelConnector.ShapeProperties.PresetAdjustList.Clear();
			} finally {
				ModelConnector.DocumentModel.EndUpdate();
			}
		}
		public int HandleCount {
			get {
				CheckValid();
				ShapePreset shapePreset = ModelConnector.ShapeProperties.ShapeType;
				switch (shapePreset) {
					case ShapePreset.BentConnector3: 
					case ShapePreset.CurvedConnector3:
						return 3;
					case ShapePreset.BentConnector4: 
					case ShapePreset.CurvedConnector4:
						return 4;
					case ShapePreset.BentConnector5: 
					case ShapePreset.CurvedConnector5:
						return 5;
					default:
						return 2;
				}
			}
			// A straight connector is checked against the range 2 to 2. That value equals its
			// current count, so the setter returns early. Elbow and Curved connectors are checked
			// against 2 to 5 and get the matching Bent or Curved preset; for example, 4 on a
			// curved connector gives CurvedConnector4. Every change made here clears the adjust
			// list.
			set {
				CheckValid();
				if (HandleCount == value)
					return;
				ConnectorType connectorType = ConnectorType;
				ValueChecker.CheckValue(value, 2, connectorType == Spreadsheet.ConnectorType.Straight ? 2 : 5, nameof(HandleCount));
				ShapePreset newShapePreset = ShapePreset.StraightConnector1;
				if (connectorType == Spreadsheet.ConnectorType.Elbow) {
					if (value == 3)
						newShapePreset = ShapePreset.BentConnector3;
					else if (value == 4)
						newShapePreset = ShapePreset.BentConnector4;
					else if (value == 5)
						newShapePreset = ShapePreset.BentConnector5;
					else
						newShapePreset = ShapePreset.BentConnector2;
				}
				else if (connectorType == Spreadsheet.ConnectorType.Curved) {
					if (value == 3)
						newShapePreset = ShapePreset.CurvedConnector3;
					else if (value == 4)
						newShapePreset = ShapePreset.CurvedConnector4;
					else if (value == 5)
						newShapePreset = ShapePreset.CurvedConnector5;
					else
						newShapePreset = ShapePreset.CurvedConnector2;
				}
				SetModelShapePreset(newShapePreset, true);
			}
		}
		#region Connections
		public void ConnectStartPoint(Shape connectedShape, int connectionSite) {
			ConnectCore(connectedShape, connectionSite, modelConnector.StartConnect);
		}
		public void ConnectEndPoint(Shape connectedShape, int connectionSite) {
			ConnectCore(connectedShape, connectionSite, modelConnector.EndConnect);
		}
		/// <summary>
		/// A null target and any connector, group or chart target are ignored silently. This type
		/// check comes before ShapeGeometry is read, which a group wrapper returns as null. A shape
		/// from another worksheet throws ArgumentException, and so does a site outside 0 to
		/// ConnectionSiteCount minus 1; for example, site 4 on a shape with four sites.
		/// </summary>
		void ConnectCore(Shape connectedShape, int connectionSite, Action<int, int> connectAction) {
			CheckValid();
			if (connectedShape == null)
				return;
			if (connectedShape.ShapeType == ShapeType.Connector || connectedShape.ShapeType == ShapeType.Group || connectedShape.ShapeType == ShapeType.Chart)
				return;
			NativeDrawingObject nativeShape = (NativeDrawingObject)connectedShape;
			if (nativeShape.ModelDrawingObject.Worksheet != modelConnector.Worksheet)
				throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseShapeFromAnotherWorksheet));
			int sitesCount = connectedShape.ShapeGeometry.ConnectionSiteCount;
			if (connectionSite < 0 || connectionSite >= sitesCount)
				throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorConnectionSiteOutOfRange));
			connectAction.Invoke(connectedShape.Id, connectionSite);
		}
		/// <summary>
		/// Disconnecting goes straight to the model without any target checks.
		/// </summary>
		public void DisconnectStartPoint() {
			CheckValid();
			modelConnector.StartDisconnect();
		}
		public void DisconnectEndPoint() {
			CheckValid();
			modelConnector.EndDisconnect();
		}
		public bool StartPointConnected {
			get {
				CheckValid();
				return modelConnector.StartConnected;
			}
		}
		public bool EndPointConnected {
			get {
				CheckValid();
				return modelConnector.EndConnected;
			}
		}
		public int StartConnectedShapeId {
			get {
				CheckValid();
				return modelConnector.StartConnectionId;
			}
		}
		public int EndConnectedShapeId {
			get {
				CheckValid();
				return modelConnector.EndConnectionId;
			}
		}
		#endregion
		/// <summary>
		/// Created once and cached; SetIsValid below passes later validity changes on to it.
		/// </summary>
		public ArrowSettings Arrows {
			get {
				CheckValid();
				return nativeArrowSettings ?? (nativeArrowSettings = new NativeArrowSettings(modelConnector.ShapeProperties));
			}
		}
		protected override void SetIsValid(bool value) {
			base.SetIsValid(value);
			if (nativeArrowSettings != null)
				nativeArrowSettings.IsValid = value;
		}
	}
	#endregion
}
