/*
 * Builds effect description text by appending a localized format string to the caller's main text.
 * The format string is looked up by a key made of a prefix plus the operation's enum name. Each
 * value is rendered through EffectPair's ToString before being placed into that format.
 */
using DataSource;
using UnityEngine;

public class EffectTextMaker : MonoBehaviour
{
    
    const string NoLevelUp = "TEXT_EOP_NOLEVELUP_";
	const string NonTopLevelFormatIndex = "TEXT_EOP_NOTMAX_";
	const string TopLevelFormatIndex = "TEXT_EOP_MAX_";
	const string EffectTypeOpFormatIndexFirst = "TEXT_EOP_";
	
	public static string GetNoLevelupEffectString(string mainText, DataSource.EffectTypeOp op, float currentLevelValue)
	{
		// The looked-up text may use only {0}; a {1} placeholder here would make string.Format
		// throw a FormatException.
		string indexName = GetIndexString(op, NoLevelUp);
		string src = DataSource.CDataMngr.GetString(indexName);
		string valueText = new DataSource.EffectPair(){op=op,value=currentLevelValue}.ToString();
		return mainText + string.Format(src,valueText);	
	}
	
	public static string GetMaxEffectString(string mainText, DataSource.EffectTypeOp op, float currentLevelValue)
	{
		string indexName = GetIndexString(op, TopLevelFormatIndex);
		string src = DataSource.CDataMngr.GetString(indexName);
		string valueText = new DataSource.EffectPair(){op=op,value=currentLevelValue}.ToString();
		return mainText + string.Format(src,valueText);
	}
	
	public static string GetNotMaxEffectString(string mainText, DataSource.EffectTypeOp op, float currentLevelValue, float nextLevelValue)
	{
		string indexName = GetIndexString(op, NonTopLevelFormatIndex);
		string src = DataSource.CDataMngr.GetString(indexName);	
		string currentValueText = new DataSource.EffectPair(){op=op,value=currentLevelValue}.ToString();
		string nextValueText = new DataSource.EffectPair(){op=op,value=nextLevelValue}.ToString();
		// {0} receives the current value and {1} the next one, so the looked-up text may place
		// them in either order or leave one out.
		return mainText + string.Format(src,currentValueText,nextValueText);
	}
	
	static string GetIndexString(DataSource.EffectTypeOp op, string preIndex)
	{
		// For example, the prefix TEXT_EOP_MAX_ and an op named X give TEXT_EOP_MAX_X. An op value
		// with no named member yields its number instead.
		return preIndex + op.ToString();	
	}
	
}
