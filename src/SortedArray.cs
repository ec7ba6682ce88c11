/*
 * Keeps a List in sorted order under an IComparer, so lookups, inserts and removals can use
 * List.BinarySearch. Without a comparer, the default comparer for T is used. Add rejects an item
 * that compares equal to one already present unless AllowMulti is set. The collection constructor
 * sorts its input and then drops adjacent equal items with TrimSame. Setting Comparer re-sorts the
 * existing items.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Kingdee.BOS.FormDesigner
{
    public class SortedArray<T> : IEnumerable<T>
    {
        private IComparer<T> comparer;
        private List<T> list;
        /// <summary>
        /// False by default. When true, Add inserts an item next to an equal one instead of
        /// refusing it.
        /// </summary>
        private bool allowMultiObj;

        public SortedArray()
        {
            this.list = new List<T>();
            this.Init();
        }

        public SortedArray(int capacity)
        {
            this.list = new List<T>(capacity);
            this.Init();
        }

        /// <summary>
        /// Init runs first because it resets comparer to null, so the given comparer must be
        /// assigned after it.
        /// </summary>
        public SortedArray(IEnumerable<T> collection, IComparer<T> comp)
        {
            Init();
            this.comparer = comp;
            this.list = new List<T>(collection);
            this.list.Sort(this.comparer);
            this.TrimSame();
        }

        private void Init()
        {
            this.comparer = null;
            this.allowMultiObj = false;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        public IComparer<T> Comparer
        {
            set
            {
                // A comparer of the same type as the current one is ignored and the list is not
                // re-sorted. A comparer of any other type replaces it and re-sorts non-empty
                // content.
                if (this.comparer != null && this.comparer.GetType() == value.GetType())
                {
                    return;
                }
                this.comparer = value;
                if (this.list.Count > 0)
                {
                    this.list.Sort(this.comparer);
                }
            }
        }

        public T this[int index]
        {
            get
            {
                return this.list[index];
            }
            // Writes in place without re-sorting. The caller must keep the order, because Find
            // relies on it.
            set
            {
                this.list[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        public int Capacity
        {
            get
            {
                return this.list.Capacity;
            }
            set
            {
                this.list.Capacity = value;
            }
        }

        public bool AllowMulti
        {
            get
            {
                return this.allowMultiObj;
            }
            set
            {
                this.allowMultiObj = value;
            }
        }

        public void Clear()
        {
            this.list.Clear();
        }

        /// <summary>
        /// Returns the List.BinarySearch result. That is the index of an equal item if one exists;
        /// otherwise it is the negative bitwise complement of the insertion point. When several
        /// items are equal, any one of their indices may be returned.
        /// </summary>
        public int Find(T item)
        {
            int index = 0;
            if (this.comparer == null)
            {
                index = this.list.BinarySearch(item);
            }
            else
            {
                index = this.list.BinarySearch(item, this.comparer);
            }
            return index;
        }

        public bool Contains(T item)
        {
            return this.Find(item) >= 0;
        }

        public bool Add(T item)
        {
            int index = this.Find(item);
            // Returns false and leaves the list unchanged when an equal item exists and AllowMulti
            // is off.
            if (!this.allowMultiObj && index >= 0)
            {
                return false;
            }
            if (index >= 0)
            {
                // With AllowMulti on, the new item goes at the found index, just before that equal
                // item.
                this.list.Insert(index, item);
            }
            else
            {
                // -index-1 equals ~index. For example, -3 gives index 2.
                this.list.Insert(-index - 1, item);
            }
            return true;
        }

        public bool Remove(T item)
        {
            int index = this.Find(item);
            if (index < 0)
            {
                return false;
            }
            this.list.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Removes each item that equals its predecessor, judged by the comparer or by Equals when
        /// there is none. Only neighbouring duplicates are caught, which after sorting covers all
        /// of them. Example: [1,2,2,3] copies [1,2] at the first repeat and then adds 3, giving
        /// [1,2,3]. A new list is built only when a repeat is found.
        /// </summary>
        public void TrimSame()
        {
            if (this.list.Count <= 1)
            {
                return;
            }
            List<T> trimmed = null;
            bool same = false;
            for (int i = 1; i < this.list.Count; i++)
            {
                if (this.comparer != null)
                {
                    same = this.comparer.Compare(this.list[i], this.list[i - 1]) == 0;
                }
                else
                {
                    same = this.list[i].Equals(this.list[i - 1]);
                }
                if (same)
                {
                    if (trimmed == null)
                    {
                        trimmed = new List<T>(this.list.Count - 1);
                        for (int j = 0; j < i; j++)
                        {
                            trimmed.Add(this.list[j]);
                        }
                    }
                }
                else if (trimmed != null)
                {
                    trimmed.Add(this.list[i]);
                }
            }
            if (trimmed != null)
            {
                this.list = trimmed;
            }
        }


        /// <summary>
        /// Goes through Add, so each item lands in sorted order and duplicates follow AllowMulti.
        /// </summary>
        public void AddRange(IEnumerable<T> e)
        {
            foreach (T item in e)
            {
                Add(item);
            }
        }
    }
}
