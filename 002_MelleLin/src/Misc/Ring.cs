/*
 * Keeps a list with a current position that MoveToNext advances, wrapping from the last item back
 * to the first. The position starts at 0 when the constructor's array has items and at -1 when it
 * is empty.
 */
using System.Collections.Generic;
using System;

namespace MelleLin.Misc
{
    public class Ring<T>
    {
        public T First
        {
            get
            {
                if (_items.Count > 0)
                    return _items[0];
                else
                    return default(T);
            }
        }

        /// <summary>
        /// Throws while the position is -1, that is, when the ring was built empty and has not been
        /// advanced.
        /// </summary>
        public T Current
        {
            get
            {
                return _items[_currPos];
            }
        }

        List<T> _items = new List<T>();
        int _currPos = -1;

        public Ring(T[] items)
        {
            _items.AddRange(items);

            if (_items.Count > 0)
            {
                _currPos = 0;
            }
        }

        /// <summary>
        /// Inserts after the first item equal to item, or at the front when item is absent.
        /// _currPos is not adjusted: with [A,B,C] positioned on C, inserting X after A gives
        /// [A,X,B,C], and Current becomes B.
        /// </summary>
        public void InsertAfter(T newItem, T item)
        {
            _items.Insert(_items.IndexOf(item) + 1, newItem);
        }

        public void Add(T newItem)
        {
            _items.Add(newItem);
        }

        public void MoveToNext()
        {
            if (_currPos < _items.Count - 1)
            {
                _currPos++;
            }
            else if (_currPos == _items.Count - 1)
            {
                _currPos = 0;
            }
            else
            {
                throw new Exception();
            }
        }
    }
}
