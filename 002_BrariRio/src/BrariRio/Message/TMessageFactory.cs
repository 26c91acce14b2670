/*
 * Maps a header message type to a new, empty message object that the caller then fills by calling
 * decode. Unknown types return null, so callers must check for null before decoding.
 */
using BrariRio.Message;

namespace BrariRio.Message
{
	class TMessageFactory : IMessageFactory
	{
		public TMessageFactory()
		{
		}

		public IMessage createMessage(short messageType)
		{
			IMessage msg = null;
			switch (messageType)
			{
				case (short)MESSAGE_TYPES.MSG_LOGON_REQ:
					msg = new Logon();
					break;

				case (short)MESSAGE_TYPES.MSG_LOGON_REP:
					msg = new LogonReply();
					break;

				case (short)MESSAGE_TYPES.MSG_LOGOUT_REQ:
					msg = new Logout();
					break;

				case (short)MESSAGE_TYPES.MSG_LOGOUT_REP:
					msg = new LogoutReply();
					break;

				case (short)MESSAGE_TYPES.MSG_REQUEST:
					msg = new Request();
					break;

				case (short)MESSAGE_TYPES.MSG_RESPONSE:
					msg = new Response();
					break;

				case (short)MESSAGE_TYPES.MSG_INFO:
					msg = new Info();
					break;

				default:
					msg = null;
					break;
			}
			return msg;
		}

		#region TMessageFactory Method
		/// <summary>
		/// Joins two bytes into one type value: high 1 and low 2 give (1 &lt;&lt; 8) | 2 = 258. low
		/// is not masked, so it must lie between 0 and 255.
		/// </summary>
		public IMessage createMessage(int high, int low)
		{
			short nMsgType;
			nMsgType = (short)((high << 8) | low);
			return createMessage(nMsgType);
		}
		#endregion
	}
}
