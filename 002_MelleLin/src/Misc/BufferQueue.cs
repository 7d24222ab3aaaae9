/*
 * Reorders items that arrive out of order and hands them to BufferOut subscribers in ascending id
 * sequence, starting at long.MinValue and wrapping from long.MaxValue back to it. Add parks an
 * item in a dictionary keyed by id and then sends out every item whose id is the next expected
 * one. When two or more items are still waiting, the missing id is skipped.
 */
using System.Collections.Generic;

namespace MelleLin.Misc
{
    /// <summary>
    /// 将不同的项临时添加到集合中
    /// 当集合中的项能够组成一条完整队列时，依次将完整队列输出
    /// </summary>
    public class BufferQueue<T>
    {
        public delegate void BufferOutEventHandler(long id, T item);
        public event BufferOutEventHandler BufferOut;
        /// <summary>
        /// 向队列中加入一个项，项的id用于识别当前项是一个完整队列的第几项
        /// </summary>
        /// <param name="id"></param>
        /// <param name="item"></param>
        public void Add(long id, T item)
        {
            if (id >= _nextBufferOutItemId || id == long.MinValue)
                _buffer[id] = item;
            RaiseBufferOutEvent();
        }

        private void RaiseBufferOutEvent()
        {
            // Without a subscriber nothing leaves the buffer, so items wait until a handler is
            // attached and another Add arrives.
            if (BufferOut != null)
            {
                while (_buffer.ContainsKey(_nextBufferOutItemId))
                {
                    BufferOut(_nextBufferOutItemId, _buffer[_nextBufferOutItemId]);
                    _buffer.Remove(_nextBufferOutItemId);
                    NextBufferOutItemId_CirclePlusPlus();
                }

                // With the next id at MinValue, items at MinValue + 2 and MinValue + 3 make two
                // waiting entries, so each recursion advances the expected id one step until
                // MinValue + 2 is found; both items then go out, and the next id is MinValue + 4.
                if (_buffer.Count >= 2)
                {
                    NextBufferOutItemId_CirclePlusPlus();
                    RaiseBufferOutEvent();
                }
            }
        }

        private void NextBufferOutItemId_CirclePlusPlus()
        {
            _nextBufferOutItemId = _nextBufferOutItemId == long.MaxValue ? long.MinValue : _nextBufferOutItemId + 1;
        }

        private Dictionary<long, T> _buffer = new Dictionary<long, T>();
        private long _nextBufferOutItemId = long.MinValue;
    }
}
