/*
 * Holds an id and text, with no CopyData or Serializable attribute.
 */
namespace Configs
{
	public class LoadingTips
	{
		public int id;
		public string desc;

		public LoadingTips() {}
	}
}
