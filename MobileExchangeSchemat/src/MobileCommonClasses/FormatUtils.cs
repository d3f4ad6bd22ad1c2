namespace MobileCommonClasses
{
	public class FormatUtils
	{
		static public string moneyToString(double _val)
		{
			string ret = _val.ToString("C2");
			return ret;
		}
	}
}
