/*
 * Keeps ticks in an ArrayList, found by their time text, and every public method holds the list's
 * SyncRoot monitor. AddLock appends without checking for an existing time, so several ticks may
 * share one time. GetLock and RemoveLock then act only on the first of them in list order. GetLock
 * and CopyLock return copies, not the stored ticks.
 */
using System;
using System.Collections.Generic;

namespace MemberRiskClient
{
    /// <summary>
    /// tick行情集合
    /// </summary>
    public class TickQuoteArrayList : System.Collections.ArrayList
    {
        #region ThreadSafe

        /// <summary>
        /// 当前哈希数组
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public TickQuote GetLock(string time)
        {
            TickQuote quoteInfo = null;
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    TickQuote tmpW = this[i] as TickQuote;
                    // Every element must be a TickQuote with a non-null m_szDateTime. The match is
                    // an exact, case-sensitive string comparison, so the caller's time text must
                    // be in the same format as the stored text.
                    if (tmpW.m_szDateTime.Equals(time))
                    {
                        quoteInfo = tmpW.Copy();
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this.SyncRoot);
            }
            return quoteInfo;
        }

        /// <summary>
        /// 移除当前对象
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public void RemoveLock(string time)
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    TickQuote tmpW = this[i] as TickQuote;
                    if (tmpW.m_szDateTime.Equals(time))
                    {
                        // Only the first tick with this time is removed; later ticks with the same
                        // time stay.
                        this.RemoveAt(i);
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this.SyncRoot);
            }
        }

        /// <summary>
        /// 加入对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public void AddLock(TickQuote obj)
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                // Stores the caller's own object and keeps arrival order; nothing is sorted,
                // checked or copied here.
                this.Add(obj);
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
        public TickQuoteArrayList CopyLock()
        {
            TickQuoteArrayList arrayList = new TickQuoteArrayList();
            try
            {
                TickQuote[] arrTemp;
                System.Threading.Monitor.Enter(this.SyncRoot);
                try
                {
                    arrTemp = new TickQuote[Count];
                    // The snapshot is taken under the lock. An element of another type makes
                    // CopyTo throw, and that failure, like any other here, is swallowed, so the
                    // copies made so far are returned.
                    this.CopyTo(arrTemp);
                    for (int i = 0; i < arrTemp.Length; i++)
                    {
                        TickQuote tmpW = arrTemp[i];
                        if (tmpW != null)
                        {
                            // Null slots are skipped, so the result may be shorter than the list.
                            arrayList.Add(tmpW.Copy());
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.SyncRoot);
                }
            }
            catch
            { }
            return arrayList;
        }
        #endregion
    }
}
