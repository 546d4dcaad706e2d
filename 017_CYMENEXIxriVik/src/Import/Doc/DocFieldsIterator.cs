using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Characters;
#if !SL
using System.Diagnostics;
#else
using CYMENEX.Data.Native;
#endif

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocFieldsIterator : IDocFieldDescriptorProcessor {
		static readonly List<string> unsupportedFieldCodes = new List<string>();
		int currentFieldIndex;
		readonly Stack<DocFieldBeginDescriptor> fieldBeginDescriptors;
		readonly DocFieldTable fieldTable;
		bool shapeField;
		bool controlField;
		bool embeddedObject;
		string objectId;
		internal static string ShapeFieldCode = @" SHAPE  \* MERGEFORMAT ";
		internal static string EmbeddedFieldCode = @" EMBED ";
		internal static string ControlFieldCode = @" CONTROL ";
		internal static string LinkedFieldCode = @" LINK ";
		readonly string shapeFieldName = "SHAPE";
		readonly string controlFieldName = "CONTROL";
		string objectType = string.Empty;

		static DocFieldsIterator() {
			unsupportedFieldCodes.Add(ShapeFieldCode);
			unsupportedFieldCodes.Add(" FORMDROPDOWN ");
		}
		public DocFieldsIterator(System.IO.BinaryReader reader, int offset, int size) {
			fieldTable = DocFieldTable.FromStream(reader, offset, size);
			fieldBeginDescriptors = new Stack<DocFieldBeginDescriptor>();
		}
		public bool ShapeField { get { return shapeField; } }
		public bool ControlField { get { return controlField; } }
		public bool EmbeddedObject { get { return embeddedObject; } }
		public string EmbeddedObjectId { get { return objectId; } }
		public string EmbeddedObjectType { get { return objectType; } }
		public bool MoveNext(DocPropertyContainer propertyContainer) {
			IDocFieldDescriptor descriptor = fieldTable.GetFieldDescriptorByIndex(currentFieldIndex);
			currentFieldIndex++;
			if (descriptor != null)
				return descriptor.Accept(this, propertyContainer);
			return true;
		}
		public bool ProcessFieldBegin(DocFieldBeginDescriptor fieldBegin, DocPropertyContainer propertyContainer) {
			fieldBeginDescriptors.Push(fieldBegin);
			return true;
		}
		public bool ProcessFieldSeparator(DocFieldSeparatorDescriptor separator, DocPropertyContainer propertyContainer) {
			if (propertyContainer!=null && propertyContainer.CharacterInfo != null) {
				if (propertyContainer.CharacterInfo.EmbeddedObject && propertyContainer.CharacterInfo.Ole2Object) {
					embeddedObject = true;
					objectId = propertyContainer.OleObjectId;
				}
			}
			return true;
		}
		public bool ProcessFieldEnd(DocFieldEndDescriptor fieldEnd, DocPropertyContainer propertyContainer) {
			if (fieldBeginDescriptors.Count == 0)
				return false;
			if (propertyContainer != null)
				propertyContainer.FieldProperties = fieldEnd.Properties;
			fieldBeginDescriptors.Pop();
			return true;
		}
		public FieldType GetCurrentFieldType() {
			if (fieldBeginDescriptors.Count == 0)
				return FieldType.None;
			DocFieldBeginDescriptor descriptor = fieldBeginDescriptors.Peek();
			return descriptor.CalcFieldType();
		}
		public void CheckFieldCompatibility(DocObjectCollection destination) {
			Stack<IDocObject> fieldObjects = GetFieldObjects(destination);
			int count = fieldObjects.Count;
			string fieldCode = GetFieldCode(fieldObjects);
			if (unsupportedFieldCodes.Contains(fieldCode) || EmbeddedObject) {
				int removeCount = destination.Count - count;
				int begin = destination[destination.Count - count].Position;
				IDocObject last = destination[destination.Count - 1];
				int end = last.Position + last.Length;
				destination.RemoveRange(removeCount, count);
				for (int i = fieldObjects.Count; i > 1; --i) {
					IDocObject o = fieldObjects.Pop();
					destination.Add(o);
					if (o.DocObjectType == DocObjectType.UnsupportedObject) {
						UnsupportedObject unsupportedObject = o as UnsupportedObject;
						if (unsupportedObject != null) {
							unsupportedObject.Position = begin;
							unsupportedObject.Length = end - begin;
						}
					}
				}
				Debug.Assert(fieldObjects.Count == 0 || fieldObjects.Count == 1);
				if (fieldObjects.Count == 1)
					Debug.Assert(fieldObjects.Pop().DocObjectType == DocObjectType.FieldEnd);
			}
		}
		public void Reset() {
			currentFieldIndex = 0;
			fieldBeginDescriptors.Clear();
		}
		Stack<IDocObject> GetFieldObjects(DocObjectCollection docObjects) {
			Debug.Assert(docObjects.Count > 0);
			Stack<IDocObject> fieldObjects = new Stack<IDocObject>();
			int last = docObjects.Count - 1;
			for (int i = last; i >= 0; --i) {
				fieldObjects.Push(docObjects[i]);
				if (docObjects[i].DocObjectType == DocObjectType.FieldBegin)
					break;
			}
			return fieldObjects; 
		}
		string GetFieldCode(Stack<IDocObject> fieldObjects) {
			Debug.Assert(fieldObjects.Count > 0);
			Debug.Assert(fieldObjects.Pop().DocObjectType == DocObjectType.FieldBegin);
			StringBuilder sb = new StringBuilder();
			for (int i = fieldObjects.Count; i > 0; --i) {
				IDocObject docObject = fieldObjects.Pop();
				DocTextRun textRun = docObject as DocTextRun;
				if (textRun != null)
					sb.Append(textRun.Text);
				if (docObject.DocObjectType == DocObjectType.FieldSeparator)
					break;
			}
			return sb.ToString();
		}
		public void SetCurrentField(DocObjectCollection destination) {
			Stack<IDocObject> fieldObjects = GetFieldObjects(destination);
			string fieldCode = GetFieldCode(fieldObjects);
			if (fieldCode != null) {
				fieldCode = fieldCode.TrimStart();
				shapeField = fieldCode.StartsWith(shapeFieldName, StringComparison.OrdinalIgnoreCase);
				controlField = fieldCode.StartsWith(controlFieldName, StringComparison.OrdinalIgnoreCase);
			}
			else {
				shapeField = false;
				controlField = false;
			}
			fieldCode = fieldCode.TrimStart(' ');
			if (EmbeddedObject) {
				string[] splits = fieldCode.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (splits.Length > 1)
					objectType = splits[1];
			}
		}
		public void ResetCurrentField() {
			shapeField = false;
			controlField = false;
			embeddedObject = false;
			objectId = null;
			objectType = string.Empty;
		}
	}
}
