/*
 * Implements the JSON array node as an ordered list of child nodes. Reads outside the list return
 * a lazy-creator node instead of throwing, while out-of-range and keyed writes append. The node
 * prints itself as compact or indented text and writes a tagged binary form.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
namespace SimpleJSON
{
	/* * * * *
		
	JSONArray -- an ordered list of JSONNodes
	==========================================


	* * * * */
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		//构造函数
		public JSONArray()
		{
		}

		public override JSONNode this[int aIndex] 
		{ 
			get 
			{
				// An out-of-range read hands back a JSONLazyCreator tied to this array rather than
				// null.
				if (aIndex < 0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
			set 
			{
				// Any out-of-range index, including a negative one, appends; with Count 2, both
				// arr[5] = x and arr[-1] = x add x as the third item.
				if (aIndex < 0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex] = value; ;
			}
		}

		/// <summary>
		/// The key is ignored: reads return a lazy creator and writes append, the same as Add
		/// below.
		/// </summary>
		public override JSONNode this[string aKey] 
		{
			get { return new JSONLazyCreator(this); }
			set { m_List.Add(value); }
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}
		
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count)
				return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}

		/// <summary>
		/// Only the first equal item is removed, and the node is returned even if it was not in the
		/// list.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode)
		{
			m_List.Remove(aNode);
			return aNode;
		}
		
		public override IEnumerable<JSONNode> Childs  
		{
			get
			{
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}

		public IEnumerator GetEnumerator()
		{
			foreach(JSONNode N in m_List)
				yield return N;
		}


		public override string ToString()
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				// The opening "[ " is two characters, so every element except the first gets a
				// comma before it; an empty array prints as "[  ]".
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}

		public override string ToString(string aPrefix)
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix+"   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}


		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}

	} // End of JSONArray
}
