/*
 * GM_MODULE_ON is const, so its value is compiled into every place that reads it.
 */
namespace RENNOTIA
{
	public class GlobalConfig
	{
		public const bool GM_MODULE_ON = true;
	}
}
