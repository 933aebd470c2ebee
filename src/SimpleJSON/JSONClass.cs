/*
 * Implements the JSON object node on a string-keyed dictionary. Missing keys read as a
 * lazy-creator node, and keyed writes overwrite or insert. Positional access walks the
 * dictionary's enumeration order. Output is compact text, indented text or a tagged binary stream
 * in which each key comes before its value.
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
		
	JSONClass -- a HashTable of JSONNodes
	=====================================


	* * * * */
	public class JSONClass : JSONNode, IEnumerable
	{
		//KV与JSON文件存储匹配
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string,JSONNode> ();
		
		public JSONClass()
		{
		}

		public override JSONNode this[string aKey] 
		{
			get
			{
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set 
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}

		public override JSONNode this[int aIndex] 
		{ 
			get 
			{
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				// ElementAt walks the dictionary on each call, so access by position follows
				// enumeration order and costs time in proportion to the index; out-of-range reads
				// give null and out-of-range writes are ignored.
				return m_Dict.ElementAt(aIndex).Value;
			}
			set 
			{
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict [key] = value;
			}
		}

		public override int Count
		{
			get { return m_Dict.Count; }
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}

		public override JSONNode Remove(string aKey) 
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}
		
		public override JSONNode Remove(int aIndex) 
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		public override JSONNode Remove(JSONNode aNode) 
		{
			try
			{
				// First throws when no value compares equal with ==, and that exception turns into
				// the null return below.
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch 
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Childs  
		{
			get
			{
				foreach(KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}

		public IEnumerator GetEnumerator()
		{
			// Unlike Childs, this yields the key-value pairs themselves, not just the values.
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString()
		{
			string tmp = "{";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// "{" is one character and the first entry adds its quoted key, so only later
				// entries get a comma; two pairs give {"a":"1", "b":"2"}.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();
			}
			tmp += "}";
			return tmp;
		}

		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}


		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write(m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
		
	} // End of JSONClass
	
}
