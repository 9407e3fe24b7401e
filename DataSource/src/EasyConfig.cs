/*
 * Reads and writes an INI-like text format: a "[title]" line opens a section, "key = value" lines
 * set entries in the current section, lines starting with "#" are skipped, and any other non-empty
 * line is stored under a numbered key. Parser.ParseDoc turns text into an EasyConfig of titled
 * Nodes, each a string-to-string map whose typed getters parse on read. WriteTo turns the config
 * back into text, writing the untitled section first. MergeBoolOr and Filter treat values as
 * booleans, combining two configs by OR and listing the entries set to true.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class EasyConfig
{
    public class Node
    {
        /// <summary>
        /// Every value is held as a string: the typed setters store ToString output and the typed
        /// getters parse it back, so a missing key reads as an empty string and makes GetInt,
        /// GetFloat and GetBool throw from Parse.
        /// </summary>
        private Dictionary<string, string> m_dict = new Dictionary<string, string>();
        /// <summary>
        /// With equal counts, checking that every key of this node maps to the same string in the
        /// other also proves the key sets match. A null other throws when its dictionary is read.
        /// </summary>
        public bool Equals(Node other)
        {
            if (m_dict.Count == other.m_dict.Count)
            {
                foreach (var pair in m_dict)
                {
                    if (other.m_dict.ContainsKey(pair.Key) == false)
                    {
                        return false;
                    }
                    else
                    {
                        if (pair.Value != other.m_dict[pair.Key])
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The copy gets its own dictionary, so later edits to either node leave the other
        /// unchanged; only the immutable strings are shared.
        /// </summary>
        public Node Clone()
        {
            return new Node()
            {
                m_dict = new Dictionary<string, string>(m_dict),
            };
        }
        //合并入同父节点配置;
        //只处理bool类型;
        //或操作:其中任意为true,结果为true;
        public void MergeBoolOr( Node dest )
        {
            // For each key here, an existing dest value becomes True when this value parses as
            // true and is otherwise left alone; a key dest lacks is copied as the raw string. E.g.
            // this {a=True, b=False} into dest {a=False, b=True} gives dest {a=True, b=True}. Only
            // this node's value is parsed, and a non-boolean one throws.
            foreach ( var kvp in m_dict )
            {
                if ( dest.ContainsKey( kvp.Key ) )
                {
                    //or操作
                    if ( this.GetBool( kvp.Key ) )
                    {
                        dest.SetBool( kvp.Key , true );
                    }
                }
                else
                {
                    dest.SetString( kvp.Key , kvp.Value );
                }
            }
        }
        /// <summary>
        /// Reading a missing key returns string.Empty instead of throwing; writing adds or
        /// overwrites, so repeated keys never fail.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (m_dict.ContainsKey(key))
                {
                    return m_dict[key];
                }
                return string.Empty;
            }
            set
            {
                if (m_dict.ContainsKey(key))
                {
                    m_dict[key] = value;
                }
                else
                {
                    m_dict.Add(key, value);
                }
            }
        }
        public int GetInt(string key)
        {
            return int.Parse(this[key]);
        }
        public void SetInt(string key, int value)
        {
            this[key] = value.ToString();
        }
        /// <summary>
        /// float.Parse and float.ToString both follow the current culture, so text written under
        /// one decimal separator may not parse under another.
        /// </summary>
        public float GetFloat(string key)
        {
            return float.Parse(this[key]);
        }
        public void SetFloat(string key, float value)
        {
            this[key] = value.ToString();
        }
        public bool GetBool(string key)
        {
            return bool.Parse(this[key]);
        }
        public void SetBool(string key, bool value)
        {
            this[key] = value.ToString();
        }
        public string GetString(string key)
        {
            return this[key];
        }
        public void SetString(string key, string value)
        {
            this[key] = value.ToString();
        }
        public bool ContainsKey(string key)
        {
            return m_dict.ContainsKey(key);
        }
        /// <summary>
        /// ParseDoc splits at the first '=' and trims both sides, so these lines read back as the
        /// same pairs when the key has no '=' and neither side has outer spaces.
        /// </summary>
        public void WriteTo(TextWriter stream)
        {
            foreach (KeyValuePair<string, string> pair in m_dict)
            {
                stream.WriteLine(pair.Key + " = " + pair.Value);
            }
        }
        /// <summary>
        /// func must not add or remove keys of this node while it runs, because Dictionary
        /// enumeration throws on modification.
        /// </summary>
        public void Foreach( Action<KeyValuePair<string,string>> func )
        {
            foreach( var kvp in m_dict )
            {
                func( kvp );
            }
        }
    }

    /// <summary>
    /// Sections by title; the empty title holds entries that come before any "[title]" line.
    /// </summary>
    private Dictionary<string, Node> m_nodes = new Dictionary<string, Node>();
    /// <summary>
    /// Contains is checked before Get so the comparison never adds empty sections to other.
    /// </summary>
    public bool Equals(EasyConfig other)
    {
        if (other != null && count == other.count)
        {
            foreach (var pair in m_nodes)
            {
                if (other.Contains(pair.Key) == false)
                {
                    return false;
                }
                else
                {
                    if (pair.Value.Equals(other.Get(pair.Key)) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }
    //合并入同父节点配置;
    //或操作:其中任意为true,结果为true;
    public static EasyConfig MergeBoolOr( EasyConfig a , EasyConfig b )
    {
        // Walks a and then b; the first occurrence of a title is cloned into the result, and later
        // occurrences are OR-merged into that clone, so neither input is modified. E.g.
        // a[x]{f=False} and b[x]{f=True, g=False} give [x]{f=True, g=False}. Both arguments must
        // be non-null.
        var result = new EasyConfig();
        var objs = new EasyConfig[] { a , b };
        foreach ( var cfg in objs )
        {
            foreach ( var kvp in cfg.m_nodes )
            {
                if ( result.m_nodes.ContainsKey( kvp.Key ) )
                {
                    kvp.Value.MergeBoolOr( result.Get( kvp.Key ) );
                }
                else
                {
                    result.m_nodes.Add( kvp.Key , kvp.Value.Clone() );
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Goes through Get, so reading an unknown title creates and stores an empty section; use
    /// Contains to test without that side effect.
    /// </summary>
    public Node this[string title]
    {
        get
        {
            return Get(title);
        }
    }
    public int count
    {
        get
        {
            return m_nodes.Count;
        }
    }
    public void Clear()
    {
        m_nodes.Clear();
    }
    public bool Contains(string title)
    {
        return m_nodes.ContainsKey(title);
    }
    public Node Get(string title)
    {
        // Missing titles are stored as empty nodes, so the returned node belongs to this config
        // and edits to it persist.
        if (m_nodes.ContainsKey(title) == false)
        {
            m_nodes.Add(title, new Node());
        }
        return m_nodes[title];
    }
    public void Remove(string title)
    {
        if (m_nodes.ContainsKey(title))
        {
            m_nodes.Remove(title);
        }
    }
    /// <summary>
    /// Replaces any section with this title; the node is stored by reference, not copied.
    /// </summary>
    public void Add( string title , Node node )
    {
        Remove( title );
        m_nodes.Add( title , node );
    }
    public void WriteTo(TextWriter stream)
    {
        // The untitled section is written first and without a header, because entries written
        // after any "[title]" line would parse back into that section.
        if (m_nodes.ContainsKey(string.Empty))
        {
            m_nodes[string.Empty].WriteTo(stream);
        }
        foreach (KeyValuePair<string, Node> pair in m_nodes)
        {
            if (string.IsNullOrEmpty(pair.Key) == false)
            {
                stream.WriteLine("[" + pair.Key + "]");
                pair.Value.WriteTo(stream);
            }
        }
    }
    public void WriteTo(EasyAssets.LocalFile file)
    {
        // The writer is disposed when writing ends, also when WriteTo throws.
        using (TextWriter stream = file.CreateTextWriter())
        {
            WriteTo(stream);
        }
    }
    public string WriteToString()
    {
        using (StringWriter stream = new StringWriter())
        {
            WriteTo(stream);
            return stream.ToString();
        }
    }
    public void Foreach( Action<KeyValuePair<string,Node>> func )
    {
        foreach( var kvp in m_nodes )
        {
            func( kvp );
        }
    }

    /// <summary>
    /// Flattens every section into one array without titles, so a key used in several sections
    /// appears several times; any value that is not "true" or "false" in some letter case makes
    /// bool.Parse throw.
    /// </summary>
    public KeyValuePair<string , bool>[] ToKeyBooleanPair()
    {
        List<KeyValuePair<string, bool>> result = new List<KeyValuePair<string, bool>>();
        foreach ( var node in m_nodes )
        {
            node.Value.Foreach( ( valuePair ) =>
            {
                result.Add( new KeyValuePair<string, bool>(valuePair.Key, bool.Parse(valuePair.Value) ));
            });
        }
        return result.ToArray();
    }

    public static class Filter
    {
        //获取第一层激活的条目
        public static string[] GetAllEnableItem( EasyConfig cfg )
        {
            // Collects the keys whose values parse as true from all sections, titles dropped; a
            // non-boolean value throws.
            List<string> result = new List<string>();
            cfg.Foreach((node)=>{
                node.Value.Foreach((pair)=>{
                    if(node.Value.GetBool(pair.Key))
                    {
                        result.Add(pair.Key);
                    }
                });
            });
            return result.ToArray();
        }
    }
    
    public class Parser
    {
        static string[] ParseToLine(string str)
        {
            // Splits on '\n' and '\r' separately and keeps empty entries, so "a\r\nb" yields "a",
            // "", "b".
            return str.Split(new char[] { '\n', '\r' }, StringSplitOptions.None);
        }
        /// <summary>
        /// Splits at the first '=' only, so "a = b = c" gives key "a" and value "b = c", and "=x"
        /// gives an empty key. Without '=' it returns false and leaves both refs untouched.
        /// </summary>
        static bool ParseNode(string str, ref string destKey, ref string destValue)
        {
            int pos = str.IndexOf('=');
            if (0 <= pos)
            {
                destKey = str.Substring(0, pos).Trim();
                destValue = str.Substring(pos + 1).Trim();
                return true;
            }
            return false;
        }
        /// <summary>
        /// After trimming, the line must start with '[' and end with ']'; the inner text is trimmed
        /// too, so "[ name ]" gives "name" and "[]" gives the empty title. On failure title keeps
        /// its previous value.
        /// </summary>
        static bool ParseTitle(string str, ref string title)
        {
            str = str.Trim();
            if (str.StartsWith("[") && str.EndsWith("]"))
            {
                title = str.Substring(1, str.Length - 2).Trim();
                return true;
            }
            return false;
        }
        static bool ParseComment(string str)
        {
            // TrimStart with an empty array strips leading white space, so indented "#" lines are
            // comments too.
            return str.TrimStart(new char[0]).StartsWith("#");
        }
        public static EasyConfig ParseDoc(TextReader reader)
        {
            EasyConfig cfg = new EasyConfig();
            // Starting with the empty title makes entries before the first header land in the
            // untitled section.
            string title = string.Empty;
            string key = string.Empty;
            string val = string.Empty;
            // Next number to try for keyless lines; each header resets it to 1, while before any
            // header it starts at 0.
            int index = 0;
            int line = 0;
            // Peek returns -1 at end of input; ReadLine already ends lines at "\r\n", "\n" or
            // "\r".
            while (0 <= reader.Peek())
            {
                line++;
                string readStr = reader.ReadLine();
                if (string.IsNullOrEmpty(readStr))
                {
                    continue;
                }
                else if( ParseComment(readStr) )
                {
                    continue;
                }
                else
                {
                    // The header test runs first, so "[a=b]" opens a section instead of setting
                    // key "[a".
                    if (ParseTitle(readStr, ref title))
                    {
                        index = 1;
                    }
                    else if (ParseNode(readStr, ref key, ref val))
                    {
                        // A repeated key in a section overwrites the earlier value, and a title
                        // repeated later adds to the same section.
                        cfg[title][key] = val;
                    }
                    else
                    {
                        // Keyless lines take the next free number, skipping numbers already used
                        // as explicit keys. E.g. after "[s]" and "1 = x", a bare line "foo" finds
                        // "1" taken and is stored as "2". The untrimmed line is stored.
                        var node = cfg[title];
                        while (true)
                        {
                            string strIndex = index.ToString();
                            if (node.ContainsKey(strIndex) == false)
                            {
                                node[strIndex] = readStr;
                                break;
                            }
                            index += 1;
                        }
                    }
                }
            }
            return cfg;
        }
        public static EasyConfig ParseDoc(string text)
        {
            // Both the string and file overloads dispose their reader once parsing returns.
            using (TextReader reader = new StringReader(text))
            {
                return ParseDoc(reader);
            }
        }
        public static EasyConfig ParseDoc(EasyAssets.LocalFile file)
        {
            using (TextReader reader = file.CreateTextReader())
            {
                return ParseDoc(reader);
            }
        }
    }
}
