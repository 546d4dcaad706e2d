/*
 * Reads, writes and measures the query parameters of an external data connection in an XLS binary
 * stream. Each parameter record is a segmented Unicode name, then three 16-bit fields (type in the
 * low three bits, SQL data type, a flag), then a body that depends on the type. Reading creates a
 * parameter object from the type and then visits it with itself to read the body. Writing and
 * sizing walk the same list with two separate visitor classes. Read or SetFromConnection must fill
 * the list before Count, Write or GetSize are used.
 */
namespace CYMENEX.SyvoRia.Import.Xls { 
	using System;
	using System.Collections.Generic;
	using System.IO;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;
	using CYMENEX.XtraExport.Xls;

	public class XlsExternalConnectionQueryParameters : IConnectionParameterVisitor
	{
		/// <summary>
		/// Kept by Read so that the Visit methods, which receive only the parameter, keep reading
		/// from the same stream position.
		/// </summary>
		private XlReader reader;
		/// <summary>
		/// Set from bit 0 of each record's third field and overwritten per record; Write emits this
		/// one value for every parameter.
		/// </summary>
		private bool defaultName;
		private List<ConnectionParameterBase> parameters;

		public short Count { get { return (short)parameters.Count; } }

		/// <summary>
		/// Records are read strictly in order, and each body is read inside parameter.Visit(this),
		/// which dispatches back to one of the Visit methods below.
		/// </summary>
		public void Read(XlReader reader, int count)
		{
			this.reader = reader;
			this.parameters = new List<ConnectionParameterBase>(count);
			for (int i = 0; i < count; i++)
			{
				string name = XLUnicodeStringSegmented.FromStream(reader);
				// Only the low three bits select the parameter type; higher bits are dropped.
				ConnectionParameterType type = (ConnectionParameterType)(reader.ReadInt16() & 0x7);
				var sqlDataType = (SqlDataType)reader.ReadInt16();
				this.defaultName = ((reader.ReadInt16() & 1) > 0);
				// For a Value parameter this also consumes a further 16-bit data type field, so it
				// must come after the three header fields and before Visit.
				ConnectionParameterBase parameter = CreateParameter(reader, type);
				parameter.SQLDataType = sqlDataType;
				parameter.Name = name;
				parameter.Visit(this);
				this.parameters.Add(parameter);
			}
		}

		public void ApplyContent(Connection connection)
		{
			connection.Parameters = this.parameters;
		}

		public void Write(BinaryWriter writer)
		{
			XlsExternalConnectionQueryParametersWriter paramWriter = new XlsExternalConnectionQueryParametersWriter(writer);
			// Header fields go out in the order Read expects; the data type field of value
			// parameters is written by paramWriter inside Visit.
			for (int i = 0; i < this.Count; i++)
			{
				XLUnicodeStringSegmented.Write(writer, this.parameters[i].Name);
				writer.Write((short)this.parameters[i].Type);
				writer.Write((short)this.parameters[i].SQLDataType);
				writer.Write((short)(defaultName ? 1 : 0));
				this.parameters[i].Visit(paramWriter);
			}
		}

		public void SetFromConnection(Connection connection)
		{
			this.parameters = connection.Parameters;
		}

		public int GetSize()
		{
			int size = 0;
			XlsExternalConnectionQueryParametersSizeCalculator psc = new XlsExternalConnectionQueryParametersSizeCalculator();
			foreach (ConnectionParameterBase parameter in this.parameters)
			{
				size += XLUnicodeStringSegmented.GetSize(parameter.Name);
				// Six bytes for the three 16-bit header fields; a Double parameter adds 2 + 8 from
				// the calculator, giving the name size plus 16.
				size += 6;
				parameter.Visit(psc);
				// The calculator is reused, and each Visit overwrites Size rather than adding to
				// it, so it holds only this parameter's body size.
				size += psc.Size;
			}
			return size;
		}

		#region IConnectionParameterVisitor Members
		public void Visit(ConnectionParameterPrompt prompt)
		{
			prompt.Prompt = XLUnicodeStringSegmented.FromStream(reader);
		}

		public void Visit(ConnectionParameterBoolean booleanParameter)
		{
			booleanParameter.Value = (reader.ReadByte() == 1) ? true : false;
			// One flag byte plus seven skipped bytes makes an 8-byte value area.
			reader.Seek(7, SeekOrigin.Current);
		}

		public void Visit(ConnectionParameterInteger integerParameter)
		{
			integerParameter.Value = reader.ReadInt32();
			// Four value bytes plus four skipped bytes, also 8 in total.
			reader.Seek(4, SeekOrigin.Current);
		}

		public void Visit(ConnectionParameterDouble doubleParameter) 
		{
			doubleParameter.Value = reader.ReadDouble();
		}

		public void Visit(ConnectionParameterString stringParameter) 
		{
			reader.Seek(8, SeekOrigin.Current);//ignore performance string length data
			stringParameter.Value = XLUnicodeStringSegmented.FromStream(reader);
		}

		/// <summary>
		/// Cell parameters carry no body here.
		/// </summary>
		public void Visit(ConnectionParameterFormula prompt)
		{
		}
		#endregion

		/// <summary>
		/// Returns null for any type or data type not listed below.
		/// </summary>
		ConnectionParameterBase CreateParameter(XlReader reader, ConnectionParameterType parameterType)
		{
			switch (parameterType)
			{
				case ConnectionParameterType.Prompt:
					return new ConnectionParameterPrompt();
				case ConnectionParameterType.Value:
					ConnectionParameterDataType dataType = (ConnectionParameterDataType)reader.ReadInt16();
					switch (dataType)
					{
						case ConnectionParameterDataType.Double:
							return new ConnectionParameterDouble();
						case ConnectionParameterDataType.String:
							return new ConnectionParameterString();
						case ConnectionParameterDataType.Boolean:
							return new ConnectionParameterBoolean();
						case ConnectionParameterDataType.Integer:
							return new ConnectionParameterInteger();
					}
					break;
				case ConnectionParameterType.Cell:
					return new ConnectionParameterFormula();
			}
			return null;
		}
	}

	public class XlsExternalConnectionQueryParametersWriter : IConnectionParameterVisitor
	{
		readonly BinaryWriter writer;
		public XlsExternalConnectionQueryParametersWriter(BinaryWriter writer)
		{
			this.writer = writer;
		}

		#region IConnectionParameterVisitor Members
		public void Visit(ConnectionParameterPrompt prompt)
		{
			XLUnicodeStringSegmented.Write(writer, prompt.Prompt);
		}

		public void Visit(ConnectionParameterBoolean booleanParameter)
		{
			// The data type short followed by two 4-byte ints makes 10 bytes, matching the
			// calculator.
			writer.Write((short)booleanParameter.DataType);
			writer.Write(booleanParameter.Value ? 1 : 0);
			writer.Write(0); //ignore performance string length data
		}

		public void Visit(ConnectionParameterInteger integerParameter)
		{
			writer.Write((short)integerParameter.DataType);
			writer.Write(integerParameter.Value);
			writer.Write(0); //ignore performance string length data
		}

		public void Visit(ConnectionParameterDouble doubleParameter)
		{
			writer.Write((short)doubleParameter.DataType);
			writer.Write(doubleParameter.Value);
		}

		public void Visit(ConnectionParameterString stringParameter)
		{
			writer.Write((short)stringParameter.DataType);
			// Eight zero bytes fill the area that Read skips before the string.
			writer.Write((ulong)0); //ignore performance string length data
			XLUnicodeStringSegmented.Write(writer, stringParameter.Value);
		}

		public void Visit(ConnectionParameterFormula prompt) { 
			
		}

		#endregion
	}

	public class XlsExternalConnectionQueryParametersSizeCalculator : IConnectionParameterVisitor
	{
		/// <summary>
		/// The body size of the most recently visited parameter only.
		/// </summary>
		public int Size { get; set; }
		public void Visit(ConnectionParameterPrompt prompt)
		{
			Size = XLUnicodeStringSegmented.GetSize(prompt.Prompt);
		}

		public void Visit(ConnectionParameterBoolean booleanParameter)
		{
			// 2 + 4 + 4 = 10 bytes, the data type field plus the two ints the writer emits.
			Size = sizeof(short) + 2 * sizeof(int); // int for ignore performance string length data
		}

		public void Visit(ConnectionParameterInteger integerParameter)
		{
			Size = sizeof(short) + 2 * sizeof(int); // int for ignore performance string length data
		}

		public void Visit(ConnectionParameterDouble doubleParameter)
		{
			Size = sizeof(short) + sizeof(double);
		}

		public void Visit(ConnectionParameterString stringParameter)
		{
			// For example, the body of a string value is 2 + 8 bytes plus the segmented string's
			// size.
			Size = sizeof(short) + sizeof(ulong) + XLUnicodeStringSegmented.GetSize(stringParameter.Value);//ignore performance string length data
		}

		public void Visit(ConnectionParameterFormula prompt)
		{
			// Zero bytes, matching the writer, which emits nothing for a formula.
			Size = 0;
		}
	}
}
