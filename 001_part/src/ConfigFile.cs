/*
 * Parses an INI-style text asset from Resources into a table of sections, each a table of string
 * values. Create returns null when the asset is missing. GetSetting returns an empty string for an
 * unknown section or key, and GetKeys and GetValues return null for an unknown section.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigFile
{
	private System.Collections.Hashtable m_data;
	
	private ConfigFile(TextAsset _data)
	{
		m_data = new System.Collections.Hashtable();
		int id = 0;
		string section = null;
		System.Collections.Hashtable section_contents = null;
		string[] lines = _data.text.Split(new char[]{'\n'});
		foreach (string line in lines) {
			// Skips blank lines and lines starting with '#' or '@'.
			if (line.Length <= 0 || line[0] == '#' || line[0] == '@')  {
				continue;
			}
			if (line[0] == '[' && line[line.Length - 1] == ']') {
				section = line.Substring(1, line.Length - 2);
				
				// A repeated header reopens the same table, so its entries merge.
				section_contents = m_data[section] as System.Collections.Hashtable;
				if (section_contents == null) { 
					section_contents = new System.Collections.Hashtable(); 
					m_data.Add(section, section_contents);
				}
				
			}else {
				// n > 0 needs a non-empty key: "speed = 5" gives key "speed" and value "5", while
				// "=5" goes to the numbered branch.
				int n = line.IndexOf("=");
				if (n > 0) {
					string key = line.Substring(0, n);
					string value = line.Substring(n+1);
					key = key.Trim(new char[]{' ', '\t'});
					value = value.Trim(new char[]{' ', '\t'});

					// A duplicate key in the same section makes Hashtable.Add throw.
					section_contents.Add(key, value);
				}else {
					// Lines without '=' are stored under a counter shared by all sections, so
					// numbering continues across sections.
					++id;
					section_contents.Add(id.ToString(), line);
				}
				
			}
		}
	}
	
	public static ConfigFile Create (string _file)
	{
		TextAsset data = (TextAsset)Resources.Load(_file, typeof(TextAsset));
		return ((data == null) ? null : new ConfigFile(data));
	}
	
	public virtual string GetSetting (string _key, string _section)
	{
		string result;
		if (m_data == null) result = string.Empty;
		else {
			System.Collections.Hashtable section = (m_data[_section] as System.Collections.Hashtable);
			result = section == null ? string.Empty : (!section.ContainsKey(_key) ? string.Empty : section[_key] as string);
		}
		return result;
	}
	
	public virtual string[] GetKeys (string _section)
	{
		string[] result;
		if (m_data == null) result = null;
		else {
			System.Collections.Hashtable section = (m_data[_section] as System.Collections.Hashtable);
			if (section == null) result = null;
			else {
				// Keys come in the Hashtable's enumeration order, not file order; GetValues uses
				// the same kind of order.
				UnityScript.Lang.Array array = new UnityScript.Lang.Array();
				System.Collections.IEnumerator enumerator = section.Keys.GetEnumerator();
				while (enumerator.MoveNext()) array.Add(enumerator.Current);
				result = array.ToBuiltin(typeof(string)) as string[];
			}
		}
		return result;
	}
	
	public virtual string[] GetValues (string _section)
	{
		string[] result;
		if (m_data == null) result = null; 
		else {
			System.Collections.Hashtable section = (m_data[_section] as System.Collections.Hashtable);
			if (section == null) result = null; 
			else {
				UnityScript.Lang.Array array = new UnityScript.Lang.Array();
				System.Collections.IEnumerator enumerator = section.Values.GetEnumerator();
				while (enumerator.MoveNext()) array.Add(enumerator.Current);
				result = array.ToBuiltin(typeof(string)) as string[];
			}
		}
		return result;
	}
}
