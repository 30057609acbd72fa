/*
 * Holds an id and a ten-entry string array; CopyData returns a new instance with its own array,
 * whose entries reference the same strings as the source.
 */
using System;

namespace Configs
{
	[Serializable]
	public class GlobalUIConfigure
	{
		public int id;
		public string[] starLevelColor = new string[10];

		public GlobalUIConfigure()
		{
		}

		public GlobalUIConfigure CopyData()
		{
			GlobalUIConfigure pDst = new GlobalUIConfigure();

			pDst.id = this.id;

			for (int i = 0; i < starLevelColor.Length; i++)
			{
				pDst.starLevelColor[i] = this.starLevelColor[i];
			}

			return pDst;
		}

	}

}
