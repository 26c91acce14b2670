using System.Collections.Generic;
using System.Threading;

namespace BrariRio.ClientAPI
{
    /// <summary>
    /// Bounded queue between a producer and one worker thread. Enqueue never blocks: when the queue
    /// is full the oldest entry is dropped. Dequeue waits until an entry is there.
    /// </summary>
    public class SizeQueue<T>
    {
        private readonly Queue<T> queue = new Queue<T>();
        private readonly int maxSize;

        public SizeQueue(int maxSize)
        {
            this.maxSize = maxSize;
        }

        public void Enqueue(T item)
        {
            lock (queue)
            {
                if (queue.Count >= maxSize)
                {
                    queue.Dequeue();
                }
                queue.Enqueue(item);
                Monitor.Pulse(queue);
            }
        }

        public T Dequeue()
        {
            lock (queue)
            {
                while (queue.Count == 0)
                {
                    Monitor.Wait(queue);
                }
                return queue.Dequeue();
            }
        }

        public void clear()
        {
            lock (queue)
            {
                queue.Clear();
            }
        }
    }
}
