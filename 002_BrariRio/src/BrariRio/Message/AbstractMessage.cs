/*
 * Base for every wire message: it owns the Header and leaves the body layout to encode and decode
 * in subclasses. The constructors create that header with zero IDs or with the given ones.
 */
using BrariRio.Message;

namespace BrariRio.Message
{
    public abstract class AbstractMessage : IMessage
    {
		protected Header header;

        public abstract byte [] encode();

        public abstract void  decode(byte[] data, int index, int count);

        public AbstractMessage()
        {
            header = new Header();
        }

		public AbstractMessage(uint userID, uint gameID, uint servletID)
		{
			header = new Header(userID, gameID, servletID);
		}

        public Header getHeader()
        {
            return header;
        }

        /// <summary>
        /// Stores the given object itself, so later changes made through either reference are seen
        /// by this message.
        /// </summary>
        public void setHeader(Header header)
        {
            this.header = header;
        }

        public virtual string dump()
        {
            return header.dump();
        }
    }
}
