/*
 * Maps three Thrift struct types to numeric indexes so messages can be turned into
 * compact-protocol bytes and rebuilt from them. MessageFactory holds a class-name-to-index table
 * that getIndex reads. Its create method rebuilds a struct from an index and its bytes.
 * MessageCracker asks its factory for a message's index and calls the matching onMessage overload,
 * which subclasses override to handle that type.
 */
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using com.lantevan.message.common;
using BrariRio.ClientAPI;
using System.IO;

namespace com.lantevan.message.common
{
    public class MessageFactory : IGameMessageFactory
    {
        //Class Index
        Dictionary<string, short> indexDict = new Dictionary<string, short>();
        
        public MessageFactory()
        {

            add(1, "Lantevan.common.AssetBean");
            add(2, "Lantevan.common.AssetVersionInfo");
            add(3, "Lantevan.common.QuartzJob");

            
        }
        
        /// <summary>
        /// Dictionary.Add throws on a repeated class name, so each name can be registered only
        /// once.
        /// </summary>
        void add(short index, string messageClass)
        {
            indexDict.Add(messageClass, index);
        }
        
        /// <summary>
        /// Returns -1 for any type not added in the constructor.
        /// </summary>
        public short getIndex(TBase msg)
        {
            string className = msg.GetType().ToString();
            if (indexDict.ContainsKey(className))
            {
                return indexDict[className];
            }
            return -1;
        }
        
        public byte[] serialize(TBase msg)
        {
            MemoryStream mem = new MemoryStream();
            // The same MemoryStream backs both sides of the transport. Write only appends output,
            // which ToArray then returns.
            TProtocol outer = new TCompactProtocol(new TStreamTransport(mem, mem));
            
            msg.Write(outer);
            
            return mem.ToArray();
        }
        
        /// <summary>
        /// Index values mirror the constructor's table. An unknown index returns null without
        /// reading the data.
        /// </summary>
        public TBase create(int index, byte[] data)
        {
            TBase anapiStruct = null;
            
            MemoryStream mem = new MemoryStream(data);
            TProtocol outer = new TCompactProtocol(new TStreamTransport(mem, mem));
            
            switch (index)
            {
                case 1:
                    anapiStruct = new Lantevan.common.AssetBean();
                    break;
                    
                case 2:
                    anapiStruct = new Lantevan.common.AssetVersionInfo();
                    break;
                    
                case 3:
                    anapiStruct = new Lantevan.common.QuartzJob();
                    break;
                
                default:
                    anapiStruct = null;
                    break;
            }
            
            if (anapiStruct != null)
            {
                anapiStruct.Read(outer);
            }
            
            return anapiStruct;
        }
    }

    public class MessageCracker : IGameMessageCracker
    {
        IGameMessageFactory msgFactory;
		
		public MessageCracker(IGameMessageFactory factory)
		{
			msgFactory = factory;
		}
		
		 /// <summary>
		 /// An index of -1 or any other unlisted value falls to the default case, and the message
		 /// is ignored.
		 /// </summary>
		 public void dispatch(TBase msg, object obj)
		{
			int index = msgFactory.getIndex(msg);
			
			switch(index)
			{
				case 1:
					Lantevan.common.AssetBean rmsg_Lantevan_common_AssetBean   = (Lantevan.common.AssetBean)msg;
					onMessage(rmsg_Lantevan_common_AssetBean, obj);
					break;
					
				case 2:
					Lantevan.common.AssetVersionInfo rmsg_Lantevan_common_AssetVersionInfo   = (Lantevan.common.AssetVersionInfo)msg;
					onMessage(rmsg_Lantevan_common_AssetVersionInfo, obj);
					break;
					
				case 3:
					Lantevan.common.QuartzJob rmsg_Lantevan_common_QuartzJob   = (Lantevan.common.QuartzJob)msg;
					onMessage(rmsg_Lantevan_common_QuartzJob, obj);
					break;
				
				default:
					break;
			}
		}
		
		/// <summary>
		/// The default handlers do nothing, so only the overloads a subclass overrides have any
		/// effect.
		/// </summary>
		virtual public void onMessage(Lantevan.common.AssetBean msg, object obj) { }
						
		virtual public void onMessage(Lantevan.common.AssetVersionInfo msg, object obj) { }
						
		virtual public void onMessage(Lantevan.common.QuartzJob msg, object obj) { }
        
    }
}
