/*
 * Holds shared constants and a parser that splits a combined effect-operation value into an
 * operation and an effect type.
 */
namespace DataSource
{
	public class EffectTypeOpParser
	{
		public enum Operate
		{
			Invalid,
			Add,
			AddPercent,
				
		}

		public EffectType type;
		public Operate op;

		//使用枚举值来兼容旧用法
		public EffectTypeOpParser (EffectTypeOp effectTypeOp)
		{
			// Any value of 100 or more means a percent operation: 105 gives AddPercent with type
			// 5, 7 gives Add with type 7, and a negative value gives Invalid and leaves type at
			// its default.
			if ((int)effectTypeOp >= 100) {
				op = Operate.AddPercent;
				type = (EffectType)((int)effectTypeOp - 100);
			} else if ((int)effectTypeOp >= 0) {
				op = Operate.Add;
				type = (EffectType)effectTypeOp;
			} else {
				op = Operate.Invalid;
			}
		}	
	}

	public static class DEFAULT_CHARNAME
	{
		public static string DEFAULT_NAME = "NoNamePlayerxxXX";
	}

	public static class EXP_INFO
	{
		public static string IconPath = "icon/package_exp.png";
		public static string TextIndex = "PackageUI_Text5";
	}


    public static class ChannelName
    {
        public static string channel360 = "qihoo360";
    }
}
