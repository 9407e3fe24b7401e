/*
 * Turns configuration XML into typed values for the table classes that derive from it. A
 * subclass's LoadData typically calls LoadXml, which reads "<name>.xml" through AssetFile and
 * parses it, then passes the document to Parse, which walks the rows and fills fields through the
 * static Convert helpers. Cells that hold groups are cut into groups by SplitDataSetGroup, and
 * each group into comma fields by ConvertDataSetByString. The scalar helpers report failure with a
 * bool and write a default. The pair and list helpers either log and skip bad input or throw, each
 * as noted below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Text.RegularExpressions;

namespace DataSource
{
    using ItemPair = Items.ItemPair;
    public abstract class TableBase
    {
        /// <summary>
        /// The overrides in these tables return true at once when the data is already loaded, and
        /// false when the file yields no document.
        /// </summary>
        public abstract bool LoadData(string strFileName);
        public abstract void Parse(XmlDocument xmldoc);

        /// <summary>
        /// Example: "item" reads "item.xml". Empty or malformed text gives null. An XmlException is
        /// logged as a warning with the file name instead of propagating, so callers only need a
        /// null check.
        /// </summary>
        protected static XmlDocument LoadXml(string strFileName)
        {
            string t = AssetFile.ReadText(strFileName + ".xml");
            try
            {
                return LoadDataFromMemory(t);
            }
            catch (XmlException xml)
            {
                UnityEngine.Debug.LogWarning("[Xml Error]" + strFileName + ", " + xml.ToString());
            }
            return null;
        }

        private static XmlDocument LoadDataFromMemory(string data)
        {
            XmlDocument tDocument = new XmlDocument();
            // With the resolver cleared, the parser does not fetch external DTDs or entities the
            // text may reference.
            tDocument.XmlResolver = null;
            // Null or empty text returns null rather than an empty document. Other parse errors
            // surface as XmlException, which LoadXml catches.
            if (false == System.String.IsNullOrEmpty(data))
            {
                tDocument.LoadXml(data);
                return tDocument;
            }
            return null;
        }

        /// <summary>
        /// Reads groups like "(a,1)(b,2)" into targetTable as "a"→1 and "b"→2. Groups with fewer
        /// than two fields are skipped, and fields after the second are ignored. A duplicate key or
        /// a non-integer second field throws out of this method, because neither Add nor int.Parse
        /// is guarded here.
        /// </summary>
        protected static void ConvertEnumDataSetGroupToHashTable<T>(XmlNode node, Dictionary<string, int> targetTable)
        {
            if (node == null)
                return;

            string[] textSet = SplitDataSetGroup(node.InnerText);
            for (int i = 0; i < textSet.Length; ++i)
            {
                if (textSet[i].Length > 0)
                {
                    List<string> list = new List<string>();
                    ConvertDataSetByString<string>(textSet[i], list);
                    if (list.Count >= 2)
                    {
                        targetTable.Add(list[0], int.Parse(list[1]));
                    }
                }
            }
        }
        /// <summary>
        /// Only when the node is present does this replace the caller's list with a new one, so a
        /// null node leaves targetTable as it was. It then adds one ItemPair per "name,count"
        /// group. A group with any other field count is logged and skipped. A non-integer count
        /// throws.
        /// </summary>
        protected static void ConvertEnumDataSetGroupToItemPairs(XmlNode node, ref List<ItemPair> targetTable)
        {
            if (node == null)
                return;

            targetTable = new List<ItemPair>();

            string[] textSet = SplitDataSetGroup(node.InnerText);
            for (int i = 0; i < textSet.Length; ++i)
            {
                if (textSet[i].Length > 0)
                {
                    List<string> list = new List<string>();
                    ConvertDataSetByString<string>(textSet[i], list);
                    if (list.Count == 2)
                    {
                        targetTable.Add(new ItemPair(list[0], int.Parse(list[1])));
                    }
                    else
                    {
                        Debug.LogError("格式错误!");
                    }
                }
            }
        }
        /// <summary>
        /// Parses "name,count" into target; for example "gem,100" gives ItemPair("gem", 100). Empty
        /// text yields new ItemPair(). A null node or a wrong field count only logs and leaves
        /// target unchanged, whereas ConvertXmlNodeToItemPair throws in those cases.
        /// </summary>
        protected static void ConvertStringToItemPair(XmlNode node, ref ItemPair target)
        {
            if (node == null)
            {
                Debug.LogError("node == null!!");
                return;
            }
            if (string.IsNullOrEmpty(node.InnerText))
            {
                target = new ItemPair();
                return;
            }
            string[] kv = node.InnerText.Split(new char[] { ',' });
            if (kv.Length == 2)
            {
                target = new ItemPair(kv[0], int.Parse(kv[1]));
            }
            else
            {
                Debug.LogError("Invalid xmlNode text : " + node.InnerText);
            }
        }
        /// <summary>
        /// Enum-keyed variant. Each group's first field is parsed as a T name (case-sensitive), and
        /// its second field is stored as a string. Enum.Parse also accepts numeric text, so "7"
        /// yields a value even when T has no member at 7; IsDefined drops such values. Parse
        /// failures and duplicate keys are logged per group, and the remaining groups still load.
        /// </summary>
        protected static void ConvertEnumDataSetGroupToHashTable<T>(XmlNode node, Hashtable targetTable)
        {
            if (node == null)
                return;

            string[] textSet = SplitDataSetGroup(node.InnerText);
            for (int i = 0; i < textSet.Length; ++i)
            {
                if (textSet[i].Length > 0)
                {
                    List<string> list = new List<string>();
                    ConvertDataSetByString<string>(textSet[i], list);
                    if (list.Count >= 2)
                    {
                        try
                        {
                            T tempType = (T)Enum.Parse(typeof(T), list[0]);

                            if (Enum.IsDefined(typeof(T), tempType))
                                targetTable.Add(tempType, list[1]);
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogWarning("ConvertEnumDataSetGroupToHashTable Error" + e.Message);
                        }
                    }
                }
            }
        }

        protected static string[] SplitDataSetGroup(string strText)
        {
            // The pattern is a character class, so every '/', '(', '|' and ')' is a separator. For
            // example, "(a,1)|(b,2)" gives "", "a,1", "", "", "b,2", "". Callers skip the empty
            // pieces.
            return System.Text.RegularExpressions.Regex.Split(strText, @"[//(|//)]");
        }
        protected static void ConvertDataSetGroupToListListString(XmlNode node, List<List<String>> rListList)
        {
            if (node == null)
                return;

            string[] textSet = SplitDataSetGroup(node.InnerText);
            // j counts the groups added so far. rListList[j++] names the list just added only when
            // rListList starts empty, so callers must pass an empty list. Example: "(a,b)(c)"
            // gives [["a","b"],["c"]].
            for (int i = 0, j = 0; i < textSet.Length; ++i)
            {
                if (textSet[i].Length > 0)
                {
                    rListList.Add(new List<String>());
                    ConvertDataSetByString<string>(textSet[i], rListList[j++]);
                }
            }
        }
        /// <summary>
        /// Stores each group's first two fields as a string key and a string value. A duplicate key
        /// is logged and skipped, so the first occurrence wins.
        /// </summary>
        protected static void ConvertDataSetGroupToHashTable(XmlNode node, Hashtable targetTable)
        {
            if (node == null)
                return;

            string[] textSet = SplitDataSetGroup(node.InnerText);
            for (int i = 0; i < textSet.Length; ++i)
            {
                if (textSet[i].Length > 0)
                {
                    List<string> list = new List<string>();
                    ConvertDataSetByString<string>(textSet[i], list);
                    if (list.Count >= 2)
                    {
                        try
                        {
                            targetTable.Add(list[0], list[1]);
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogWarning("ConvertEnumDataSetGroupToHashTable Error" + e.Message);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Converts the whole node text as one comma list, with no group splitting. A null node
        /// leaves targetList as it is.
        /// </summary>
        protected static void ConvertDataSet<T>(XmlNode node, List<T> targetList)
        {
            if (node == null)
                return;

            ConvertDataSetByString<T>(node.InnerText, targetList);
        }


        /// <summary>
        /// Clears and refills intList in place. A null node throws, a null list makes the call a
        /// no-op, and empty text leaves the list empty. Empty fields are skipped, so "1,,3" gives
        /// [1, 3]. A non-integer field throws FormatException, after the values before it were
        /// already added.
        /// </summary>
        protected static void ConvertXmlNodeToIntList(XmlNode node, ref List<int> intList)
        {
            if (node == null)
                throw new ArgumentNullException();

            if (intList == null)
                return;

            intList.Clear();

            if (string.IsNullOrEmpty(node.InnerText))
                return;

            string[] array = node.InnerText.Split(new char[] { ',' });
            for (int i = 0; i < array.Length; ++i)
            {
                if (array[i].CompareTo(string.Empty) == 0)
                {
                    continue;
                }
                else
                {
                    int valueTemp = int.Parse(array[i]);
                    intList.Add(valueTemp);
                }
            }
        }


        protected static void ConvertXmlNodeToPackageItemList(XmlNode node, ref List<PackageItem> packitemList)
        {
            if (node == null)
                throw new ArgumentNullException();

            if (packitemList == null)
                return;

            packitemList.Clear();

            if (string.IsNullOrEmpty(node.InnerText))
                return;

            // Removing '(' and splitting on ')' turns "(gem,5,1)(key,2,0)" into "gem,5,1",
            // "key,2,0" and a trailing "".
            string text = node.InnerText.Replace("(", string.Empty);
            string[] array = text.Split(new char[] { ')' });
            for (int i = 0; i < array.Length; ++i)
            {
                string[] itemSet = array[i].Split(new char[] { ',' });
                // Pieces with fewer than three fields are skipped, including the trailing empty
                // one. Fields map in order to m_strItem, m_nValue and m_nType, and any field after
                // the third is ignored.
                if (itemSet.Length < 3)
                {
                    continue;
                }

                PackageItem item = new PackageItem();
                item.m_strItem = itemSet[0];
                item.m_nValue = int.Parse(itemSet[1]);
                item.m_nType = int.Parse(itemSet[2]);

                packitemList.Add(item);
            }
        }

        /// <summary>
        /// Strict form of ConvertStringToItemPair. A null node throws ArgumentNullException, and
        /// any field count other than two throws ArgumentException. Empty text still gives new
        /// ItemPair().
        /// </summary>
        protected static void ConvertXmlNodeToItemPair(XmlNode node, ref ItemPair targetList)
        {
            if (node == null)
                throw new ArgumentNullException();

            if (string.IsNullOrEmpty(node.InnerText))
            {
                targetList = new ItemPair();
                return;
            }

            string[] array = node.InnerText.Split(new char[] { ',' });
            if (array.Length == 2)
            {
                targetList = new ItemPair(array[0], int.Parse(array[1]));
            }
            else
            {
                throw new ArgumentException();
            }
        }
        protected static void ConvertXmlNodeToEffectPair(XmlNode node, ref EffectPair output)
        {
            if (node == null)
                throw new ArgumentNullException();

            // ConvertToEffectPair both writes output through ref and returns it, so this
            // assignment stores the same value again.
            output = ConvertToEffectPair(node.InnerText, ref output);
        }

        /// <summary>
        /// Reads one child element per key, in order, and appends its pair. It stops at the first
        /// key whose child is missing or empty, so later keys are ignored even if present. For
        /// example, with keys a, b, c where b is empty, only a's pair is added.
        /// </summary>
        protected static void ConvertXmlNodeToEffectPairs(XmlNode node, string[] keys, List<EffectPair> output)
        {
            if (node == null)
                throw new ArgumentNullException();

            foreach (string key in keys)
            {
                if (node[key] == null)
                    break;

                string text = node[key].InnerText;

                if (string.IsNullOrEmpty(text))
                    break;

                EffectPair pair = null;
                ConvertToEffectPair(text, ref pair);
                output.Add(pair);
            }
        }

        /// <summary>
        /// Expects "OP,value". OP must exactly name an EffectTypeOp member, and value is parsed
        /// with invariant culture, so "START_ADD,0.5" gives op START_ADD and value 0.5 on any
        /// device locale. Any other field count throws ArgumentException. A bad name or number
        /// throws from Enum.Parse or float.Parse.
        /// </summary>
        protected static EffectPair ConvertToEffectPair(string str, ref EffectPair output)
        {
            string[] tempArray = str.Split(new char[] { ',' });
            if (tempArray.Length == 2)
            {
                output = new EffectPair((EffectTypeOp)Enum.Parse(typeof(EffectTypeOp), tempArray[0]), float.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                throw new ArgumentException();
            }

            return output;
        }

        /// <summary>
        /// Splits on commas, drops empty fields and converts each remaining field with
        /// Convert.ChangeType. A field that fails to convert is logged and skipped, so "1,x,3" into
        /// a List&lt;int&gt; yields [1, 3].
        /// </summary>
        protected static void ConvertDataSetByString<T>(string source, List<T> targetList)
        {
            string[] tStr = System.Text.RegularExpressions.Regex.Split(source, @",");
            for (int i = 0; i < tStr.Length; ++i)
            {
                if (tStr[i].Length > 0)
                {
                    try
                    {
                        T ti = (T)Convert.ChangeType(tStr[i], typeof(T));
                        targetList.Add(ti);
                    }

                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogWarning("ConvertDataSetByString Error" + e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Writes nDefault and returns false when the node is missing or its text is not an
        /// integer; otherwise returns true. Callers may ignore the result and rely on the default.
        /// </summary>
        protected static bool ConvertXmlNodeToInt(XmlNode node, ref int paramIn, int nDefault = 0)
        {
            if (node == null)
            {
                paramIn = nDefault;
                return false;
            }

            try
            {
                paramIn = int.Parse(node.InnerText);
            }
            catch (Exception)
            {
                paramIn = nDefault;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same contract as ConvertXmlNodeToInt. Invariant culture means "1.5" parses as 1.5 on any
        /// locale.
        /// </summary>
        protected static bool ConvertXmlNodeToFloat(XmlNode node, ref float paramIn, float fDefault = 0)
        {
            if (node == null)
            {
                paramIn = fDefault;
                return false;
            }

            try
            {
                paramIn = float.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                paramIn = fDefault;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Negative or too-large text fails with OverflowException and falls back to defaultvalue,
        /// like any other parse error.
        /// </summary>
        protected static bool ConvertXmlNodeToUInt32(XmlNode node, ref uint paramIn, uint defaultvalue = 0)
        {
            if (node == null)
            {
                paramIn = defaultvalue;
                return false;
            }

            try
            {
                paramIn = Convert.ToUInt32(node.InnerText);
            }
            catch (Exception)
            {
                paramIn = defaultvalue;
                return false;
            }
            return true;

        }
        protected static bool ConvertXmlNodeToUInt64(XmlNode node, ref UInt64 paramIn, UInt64 defaultvalue = 0)
        {

            if (node == null)
            {
                paramIn = defaultvalue;
                return false;
            }

            try
            {
                paramIn = Convert.ToUInt64(node.InnerText);
            }
            catch (Exception)
            {
                paramIn = defaultvalue;
                return false;
            }
            return true;

        }
        /// <summary>
        /// A missing node yields string.Empty and false. An empty element yields "" and true.
        /// </summary>
        protected static bool ConvertXmlNodeToString(XmlNode node, ref string strIn)
        {
            if (node == null)
            {
                strIn = string.Empty;
                return false;
            }

            strIn = node.InnerText;
            return true;
        }
        /// <summary>
        /// bool.Parse accepts "true" or "false" in any case, with surrounding whitespace. A missing
        /// node writes false whatever nDefault is. Unparsable text writes nDefault.
        /// </summary>
        protected static bool ConvertXmlNodeToBool(XmlNode node, ref bool paramIn, bool nDefault = false)
        {
            if (node == null)
            {
                paramIn = false;
                return false;
            }

            try
            {
                paramIn = bool.Parse(node.InnerText);
            }
            catch (Exception)
            {
                paramIn = nDefault;
                return false;
            }
            return true;

        }
        /// <summary>
        /// There is no null check, so a missing node throws NullReferenceException before the try.
        /// Names match ignoring case. Failures are rethrown as a plain Exception whose message
        /// includes the offending text.
        /// </summary>
        protected static void ConvertXmlNodeToEnumValue<T>(XmlNode nodeCur, ref T enumValue)
        {
            string str = nodeCur.InnerText;
            try
            {
                enumValue = (T)Enum.Parse(typeof(T), str, true);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + ", str=" + str);
            }
        }

        /// <summary>
        /// Empty text gives defaultValue instead of throwing. Non-empty text that names no member
        /// still throws.
        /// </summary>
        protected static void ConvertXmlNodeToEnumValue<T>(XmlNode nodeCur, ref T enumValue, T defaultValue)
        {
            string str = nodeCur.InnerText;
            if (string.IsNullOrEmpty(str))
            { enumValue = defaultValue; return; }

            try
            {
                enumValue = (T)Enum.Parse(typeof(T), str, true);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + ", str=" + str);
            }
        }
    }
}
