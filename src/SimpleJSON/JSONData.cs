/*
 * Holds a JSON leaf value as a string, and the numeric and boolean constructors store through the
 * base class's As* setters. Text output always quotes the value, and binary output picks the
 * narrowest tag that matches it.
 */
using SimpleJSON;
using System.IO;
namespace SimpleJSON
{
	/* * * * *
		
	JSONData -- a single node that hold data (string)
	=================================================


	* * * * */
	public class JSONData : JSONNode
	{
		//数据存储
		private string m_Data;

		public JSONData(string aData)
		{
			m_Data = aData;
		}
		
		public JSONData(float aData)
		{
			AsFloat = aData;
		}
		
		public JSONData(double aData)
		{
			AsDouble = aData;
		}
		
		public JSONData(bool aData)
		{
			AsBool = aData;
		}
		
		public JSONData(int aData)
		{
			AsInt = aData;
		}

		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value; }
		}
		
		/// <summary>
		/// Numbers and booleans are printed quoted as well, and the indent prefix is ignored.
		/// </summary>
		public override string ToString()
		{
			return "\"" + JSONNode.Escape(m_Data) + "\"";
		}
		public override string ToString(string aPrefix)
		{
			return "\"" + JSONNode.Escape(m_Data) + "\"";
		}


		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			JSONData tmp = new JSONData("");
			
			// Each test converts through an As* getter, writes the result into a scratch node and
			// requires its text to match m_Data exactly; int is tried before float, double and
			// bool, and a value matching none is written as a plain string.
			tmp.AsInt = AsInt;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.IntValue);
				aWriter.Write(AsInt);
				return;
			}
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.FloatValue);
				aWriter.Write(AsFloat);
				return;
			}
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write(AsDouble);
				return;
			}

			tmp.AsBool = AsBool;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.BoolValue);
				aWriter.Write(AsBool);
				return;
			}
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}

	} // End of JSONData
}
