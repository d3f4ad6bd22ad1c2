/*
 * Formats a double as a currency string with two decimals, using the current culture.
 */
namespace MobileCommonClasses
{
	public class FormatUtils
	{
		static public string moneyToString(double _val)
		{
			return _val.ToString("C2");
		}
	}
}
