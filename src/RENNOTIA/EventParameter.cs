/*
 * Generic payload for events, with GameObject, int, float, MsgData and object slots. The
 * constructors fill only msgParameter or intParameter. ThirdPartyLoginMessage adds the fields for
 * a login.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class EventParameter
	{
		public GameObject goParameter;
		public GameObject goParameter1;
		public int intParameter;
		public int intParameter1;
		public int intParameter2;
		public float floatParameter;
		public MsgData msgParameter;
		/// <summary>
		/// Object slots carry untyped data, so receivers must cast them to the expected type.
		/// </summary>
		public object objParameter;
		public object objParameter1;
		public object objParameter2;

		public EventParameter()
		{
		}

		public EventParameter(MsgData msg)
		{
			msgParameter = msg;
		}

		public EventParameter(int intparam)
		{
			intParameter = intparam;
		}
	}

	public class ThirdPartyLoginMessage : EventParameter
	{
		/// <summary>
		/// Every login field starts as string.Empty, so fields left unset read as empty and not
		/// null.
		/// </summary>
		public string userName = string.Empty;
		public string uid = string.Empty;
		public string token = string.Empty;
		public string channelId = string.Empty;
		public string channelName = string.Empty;
		public string productid = string.Empty;
		public string channeluid = string.Empty;
	}
}
