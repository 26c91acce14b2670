/*
 * Immutable pair of a uint identifier and a long timestamp, set once in the constructor and
 * exposed through two getters.
 */
namespace BrariRio
{
    public class CallbackStamp{
        private uint uuid;
        private long timestamp;
        
        public CallbackStamp(uint uuid,long timestamp){
            this.uuid = uuid;
            this.timestamp = timestamp;
        }
        public uint getUuid(){
            return uuid;
        }
        public long getStamp(){
            return timestamp;
        }
    }
}
