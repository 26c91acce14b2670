/*
 * The three CommonData message kinds. They differ only in the header message type each constructor
 * sets, and all share the uuid, DataType and Data layout.
 */
using BrariRio.Message;
using BrariRio;

namespace BrariRio.Message
{
    public class Request : CommonData
    {
		public Request(uint userID, uint gameID, uint servletID)
            : base(userID, gameID, servletID)
        {
            header.msgType = (ushort)MESSAGE_TYPES.MSG_REQUEST;
        }

        public Request()
        {
			header.msgType = (ushort)MESSAGE_TYPES.MSG_REQUEST;
		}
    }

    public class Response : CommonData
    {
		public Response(uint userID, uint gameID, uint servletID)
            : base(userID, gameID, servletID)
		{
			header.msgType = (ushort)MESSAGE_TYPES.MSG_RESPONSE;
		}

		public Response()
		{
			header.msgType = (ushort)MESSAGE_TYPES.MSG_RESPONSE;
		}

		/// <summary>
		/// Copies the three header IDs and the uuid from the request so the reply can be matched to
		/// it, replacing the uuid the base constructor generated. DataType, Data and option data
		/// are not copied.
		/// </summary>
		public Response(Request request)
		{
			getHeader().gameID = request.getHeader().gameID;
			getHeader().userId = request.getHeader().userId;
			getHeader().servletID = request.getHeader().servletID;
			uuid = request.uuid;

			header.msgType = (ushort)MESSAGE_TYPES.MSG_RESPONSE;
		}
    }

    public class Info : CommonData
    {
		public Info(uint userID, uint gameID, uint servletID) : base(userID,gameID, servletID)
        {
            header.msgType = (ushort)MESSAGE_TYPES.MSG_INFO;
        }

		public Info()
		{
			header.msgType = (ushort)MESSAGE_TYPES.MSG_INFO;
		}
    }
}
