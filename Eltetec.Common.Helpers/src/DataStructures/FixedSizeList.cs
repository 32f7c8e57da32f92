/*
 * Wraps a List<T> and, for a non-negative Size, trims it back to Size items after each Add or
 * Insert by removing from the end, so the earliest-positioned items survive. Other members pass
 * straight through to the inner list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Eltetec.Common.Helpers.DataStructures
{
    public class FixedSizeList<T> : IList<T>
    {
        private readonly List<T> _fixedSizeList;

        public int Size { get; }


        /// <summary>
        /// LINQ Last throws InvalidOperationException when the list is empty.
        /// </summary>
        public T Last => _fixedSizeList.Last();

        /// <summary>
        /// Replacing an item by index leaves the count unchanged, so no trimming is needed.
        /// </summary>
        public T this[int index]
        {
            get => _fixedSizeList[index];
            set => _fixedSizeList[index] = value;
        }

        public int Count => _fixedSizeList.Count;
        public bool IsReadOnly => false;

        public FixedSizeList(int size)
        {
            Size = size;
            _fixedSizeList = new List<T>();
        }

        /// <summary>
        /// A full list drops the item just appended; e.g. Size 3 holding [a,b,c]: Add(d) gives
        /// [a,b,c,d], then RemoveAt(3) restores [a,b,c].
        /// </summary>
        public void Add(T item)
        {
            _fixedSizeList.Add(item);
            if (_fixedSizeList.Count > Size) RemoveAt(Size);
        }

        public bool Remove(T item)
        {
            return (_fixedSizeList.Remove(item));
        }

        public void Clear()
        {
            _fixedSizeList.Clear();
        }

        public bool Contains(T item)
        {
            return _fixedSizeList.Contains(item);
        }

        public void CopyTo(T[] array)
        {
            _fixedSizeList.CopyTo(array, 0);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _fixedSizeList.CopyTo(array, arrayIndex);
        }

        public T ElementAt(int index)
        {
            return _fixedSizeList.ElementAt(index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _fixedSizeList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return _fixedSizeList.IndexOf(item);
        }

        /// <summary>
        /// Trims afterwards, so inserting into a full list pushes the last item out; e.g. Size 3
        /// holding [a,b,c]: Insert(0,x) leaves [x,a,b].
        /// </summary>
        public void Insert(int index, T item)
        {
            _fixedSizeList.Insert(index, item);
            RemoveOutOfLimitElements();
        }

        public void RemoveAt(int index)
        {
            _fixedSizeList.RemoveAt(index);
        }

        private void RemoveOutOfLimitElements()
        {
            while (_fixedSizeList.Count > Size)
                RemoveAt(_fixedSizeList.Count - 1);
        }
    }
}
