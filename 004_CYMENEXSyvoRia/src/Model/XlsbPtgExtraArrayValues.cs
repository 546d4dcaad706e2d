/*
 * Holds the typed values of an extra array in the binary workbook formula format: string, boolean
 * and error values, each converting to and from a VariantValue. A static factory maps one-byte
 * type codes to value classes. Callers read the code byte, create the matching empty value, then
 * let it read its own payload. On writing, GetSize reports the base size plus the payload bytes
 * that WriteCore emits.
 */
namespace CYMENEX.SyvoRia.Model {
	public class XlsbPtgExtraArrayValueStr : XlsbPtgExtraArrayValueBase {
		string stringValue;
		public override VariantValue Value {
			get {
				VariantValue value = new VariantValue();
				value.InlineTextValue = stringValue;
				return value;
			}
			set {
				if(!value.IsInlineText)
					throw new System.ArgumentException("Non inline text value");
				// Text set through Value is cut to its first 255 characters, so a 300-character
				// string is stored as 255.
				if(value.InlineTextValue.Length > 255)
					stringValue = value.InlineTextValue.Substring(0, 255);
				else
					stringValue = value.InlineTextValue;
			}
		}
		public override void Read(CYMENEX.Office.Utils.BinaryDataReaderBase reader) {
			ushort strLen = reader.ReadUInt16();
			// The length prefix counts UTF-16 code units, so the payload is two bytes per unit; a
			// length of 3 reads 6 bytes.
			stringValue = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(strLen * 2));
		}
		public override void Read(System.IO.BinaryReader reader) {
			ushort strLen = reader.ReadUInt16();
			stringValue = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(strLen * 2));
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			// The prefix is the character count, not the byte count, which keeps it in step with
			// Read.
			writer.Write((ushort)stringValue.Length);
			writer.Write(System.Text.Encoding.Unicode.GetBytes(stringValue));
		}
		public override int GetSize() {
			// The payload is a two-byte prefix plus two bytes per character: "abc" adds 2 + 6 = 8
			// bytes to the base size.
			return base.GetSize() + stringValue.Length * 2 + 2;
		}
	}
	public class XlsbPtgExtraArrayValueBool : XlsbPtgExtraArrayValueBase {
		bool value;
		public override VariantValue Value {
			get {
				VariantValue value = new VariantValue();
				value.BooleanValue = this.value;
				return value;
			}
			set {
				if(!value.IsBoolean)
					throw new System.ArgumentException("Non boolean value");
				this.value = value.BooleanValue;
			}
		}
		public override void Read(CYMENEX.Office.Utils.BinaryDataReaderBase reader) {
			// Any nonzero byte reads as true; writing always emits 1 or 0.
			value = System.Convert.ToBoolean(reader.ReadByte());
		}
		public override void Read(System.IO.BinaryReader reader) {
			value = System.Convert.ToBoolean(reader.ReadByte());
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write((byte)(value ? 1 : 0));
		}
		public override int GetSize() {
			return base.GetSize() + 1;
		}
	}
	public class XlsbPtgExtraArrayValueErr : XlsbPtgExtraArrayValueBase {
		int errorCode;
		public override VariantValue Value {
			get { return ErrorConverter.ErrorCodeToValue(errorCode); }
			set {
				if(!value.IsError)
					throw new System.ArgumentException("Non error value");
				errorCode = ErrorConverter.ValueToErrorCode(value);
			}
		}
		public override void Read(CYMENEX.Office.Utils.BinaryDataReaderBase reader) {
			// An error entry takes four bytes: the code byte, then three bytes read and discarded
			// so the reader ends after the record.
			errorCode = reader.ReadByte();
			reader.ReadByte();
			reader.ReadUInt16();
		}
		public override void Read(System.IO.BinaryReader reader) {
			errorCode = reader.ReadByte();
			reader.ReadByte();
			reader.ReadUInt16();
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write((byte)errorCode);
			writer.Write((byte)0);
			writer.Write((ushort)0);
		}
		public override int GetSize() {
			return base.GetSize() + 4;
		}
	}
	#region XlsbPtgExtraArrayFactory
	public static class XlsbPtgExtraArrayFactory {
		#region Inner Types
		internal class ItemInfo {
			readonly short typeCode;
			readonly System.Type itemType;
			public ItemInfo(short typeCode, System.Type itemType) {
				this.typeCode = typeCode;
				this.itemType = itemType;
			}
			public short TypeCode { get { return typeCode; } }
			public System.Type ItemType { get { return itemType; } }
		}
		#endregion
		static readonly System.Collections.Generic.List<ItemInfo> infos;
		static readonly System.Collections.Generic.Dictionary<short, System.Reflection.ConstructorInfo> itemTypes;
		static readonly System.Collections.Generic.Dictionary<System.Type, short> typeCodes;
		/// <summary>
		/// Registers type codes 0, 1, 2 and 4, each to a value class. Code 3 has no entry, so
		/// creating it from that code fails at the dictionary lookup.
		/// </summary>
		static XlsbPtgExtraArrayFactory() {
			infos = new System.Collections.Generic.List<ItemInfo>();
			itemTypes = new System.Collections.Generic.Dictionary<short, System.Reflection.ConstructorInfo>();
			typeCodes = new System.Collections.Generic.Dictionary<System.Type, short>();
			infos.Add(new ItemInfo(0, typeof(XlsbPtgExtraArrayValueNum)));
			infos.Add(new ItemInfo(1, typeof(XlsbPtgExtraArrayValueStr)));
			infos.Add(new ItemInfo(2, typeof(XlsbPtgExtraArrayValueBool)));
			infos.Add(new ItemInfo(4, typeof(XlsbPtgExtraArrayValueErr)));
			for(int i = 0; i < infos.Count; i++) {
				// The constructor looked up here takes no arguments, so creation by code yields an
				// empty value for Read to fill.
				itemTypes.Add(infos[i].TypeCode, infos[i].ItemType.GetConstructor(global::EmptyArray<System.Type>.Instance));
				typeCodes.Add(infos[i].ItemType, infos[i].TypeCode);
			}
		}
		public static short GetTypeCodeByType(System.Type itemType) {
			short typeCode;
			// Unregistered types give -1 rather than an exception.
			if(!typeCodes.TryGetValue(itemType, out typeCode))
				typeCode = -1;
			return typeCode;
		}
		public static IPtgExtraArrayValue CreateArrayValue(short typeCode) {
			// An unknown code throws KeyNotFoundException from the indexer.
			System.Reflection.ConstructorInfo ctor = itemTypes[typeCode];
			IPtgExtraArrayValue obj = ctor.Invoke(global::EmptyArray<object>.Instance) as IPtgExtraArrayValue;
			return obj;
		}
		public static IPtgExtraArrayValue CreateArrayValue(System.IO.BinaryReader reader) {
			// Only the one-byte type code is consumed here; the returned value's Read must then be
			// called on the same reader for the payload.
			short typeCode = reader.ReadByte();
			return CreateArrayValue(typeCode);
		}
		public static IPtgExtraArrayValue CreateArrayValue(CYMENEX.Office.Utils.BinaryDataReaderBase reader) {
			short typeCode = reader.ReadByte();
			return CreateArrayValue(typeCode);
		}
		public static IPtgExtraArrayValue CreateArrayValue(VariantValue value) {
			// The order of checks decides which class a value gets; values matching none of the
			// four kinds give null.
			if(value.IsBoolean)
				return new XlsbPtgExtraArrayValueBool();
			else if(value.IsError)
				return new XlsbPtgExtraArrayValueErr();
			else if(value.IsInlineText)
				return new XlsbPtgExtraArrayValueStr();
			else if(value.IsNumeric)
				return new XlsbPtgExtraArrayValueNum();
			return null;
		}
	}
	#endregion
}
