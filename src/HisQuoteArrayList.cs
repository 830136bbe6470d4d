/*
 * Keeps history quotes in an ArrayList in ascending order of their qt time text, and every public
 * method holds the list's SyncRoot monitor while it works. AddLock appends and then re-sorts
 * through HisQuoteCompare, ContainLock scans for a time, and CopyLock returns a deep copy that
 * callers can read without the lock.
 */
using System;
using System.Collections.Generic;

namespace MemberRiskClient
{
    /// <summary>
    /// 行情集合
    /// </summary>
    public class HisQuoteArrayList : System.Collections.ArrayList
    {
        #region ThreadSafe

        /// <summary>
        /// 判断是否包含当前键值
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool ContainLock(string time)
        {
            bool bResult = false;
            // Enter comes before the try, so the Exit in finally runs only once the monitor is
            // actually held.
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    // Every element must be a Quote with a non-null qt; otherwise the cast gives
                    // null, or qt is null, and the call throws.
                    Quote tmpW = this[i] as Quote;
                    if (tmpW.qt.Equals(time))
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this.SyncRoot);
            }
            return bResult;
        }

        /// <summary>
        /// 判断是否包含当前键值
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private bool ContainNoLock(string time)
        {
            bool bResult = false;
            for (int i = 0; i < Count; i++)
            {
                Quote tmpW = this[i] as Quote;
                if (tmpW.qt.Equals(time))
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }

        /// <summary>
        /// 加入对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public void AddLock(Quote obj)
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                this.Add(obj);
                // Re-sorting after each add keeps the list ordered by qt. Each add sorts the whole
                // list, and a quote with a time already present is kept next to the first one, not
                // merged with it.
                this.Sort(new HisQuoteCompare());
            }
            finally
            {
                System.Threading.Monitor.Exit(this.SyncRoot);
            }
        }

        /// <summary>
        /// 清空当前数组
        /// </summary>
        public void ClearLock()
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                this.Clear();
            }
            finally
            {
                System.Threading.Monitor.Exit(this.SyncRoot);
            }
        }

        /// <summary>
        /// 复制数组
        /// </summary>
        /// <returns></returns>
        public HisQuoteArrayList CopyLock()
        {
            HisQuoteArrayList arrayList = new HisQuoteArrayList();
            try
            {
                Quote[] arrTemp;
                System.Threading.Monitor.Enter(this.SyncRoot);
                try
                {
                    // The array is sized and filled under the lock, so Count cannot change between
                    // the two steps.
                    arrTemp = new Quote[Count];
                    this.CopyTo(arrTemp);
                    for (int i = 0; i < arrTemp.Length; i++)
                    {
                        Quote tmpW = arrTemp[i];
                        if (tmpW != null)
                        {
                            arrayList.Add(tmpW.Copy());
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.SyncRoot);
                }
            }
            catch(Exception e)
            {
                // Any failure is logged, and the copies made up to that point are returned.
                Program.g_HSLog.Write(e);
            }
            return arrayList;
        }
        #endregion
    }

    /// <summary>
    /// 行情排序对比类
    /// </summary>
    public class HisQuoteCompare : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            // qt is compared as text, so the order is chronological only while every qt uses one
            // fixed-width format, such as the "yyyy-MM-dd HH:mm:ss" form that TransQuote writes.
            return string.Compare(((Quote)x).qt, ((Quote)y).qt);
        }
    }
}
