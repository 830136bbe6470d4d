/*
 * Holds the latest quote for each contract id in an ArrayList, and every public method holds the
 * list's SyncRoot monitor. AddLock appends a quote for a new id and replaces the stored one for a
 * known id, so an id appears once as long as every add goes through it. GetLock and CopyLock
 * return copies, so callers read outside the lock without sharing the stored quotes.
 */
using System;
using System.Collections.Generic;

namespace MemberRiskClient
{
    /// <summary>
    /// 最新行情集合
    /// </summary>
    public class QuoteArrayList : System.Collections.ArrayList
    {
        #region ThreadSafe

        /// <summary>
        /// 判断是否包含当前键值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ContainLock(long id)
        {
            bool bResult = false;
            // Enter comes before the try, so the Exit in finally runs only once the monitor is
            // owned.
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    Quote tmpW = this[i] as Quote;
                    // Every element must be a Quote; an element of another type casts to null, and
                    // reading id then throws.
                    if (tmpW.id == id)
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
        /// <param name="id"></param>
        /// <returns></returns>
        private bool ContainNoLock(long id)
        {
            bool bResult = false;
            for (int i = 0; i < Count; i++)
            {
                Quote tmpW = this[i] as Quote;
                if (tmpW.id == id)
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }

        /// <summary>
        /// 当前哈希数组
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Quote GetLock(long id)
        {
            Quote quoteInfo = null;
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    Quote tmpW = this[i] as Quote;
                    if (tmpW.id == id)
                    {
                        // A copy is returned, so changing it leaves the stored quote untouched;
                        // null means no quote has this id.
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
        /// <param name="id"></param>
        /// <returns></returns>
        public void RemoveLock(long id)
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    Quote tmpW = this[i] as Quote;
                    if (tmpW.id == id)
                    {
                        // Only the first match is removed. The break also stops the index loop
                        // right after RemoveAt has shifted the later elements down.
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
        public void AddLock(Quote obj)
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                // The check and the add or replace happen while the lock is held once, so two
                // threads adding the same id cannot both append it.
                if (!ContainNoLock(obj.id))
                {
                    // For a new id the caller's own object is stored, while a known id gets a copy
                    // below. After a first add, later changes the caller makes to that object
                    // still show in the list.
                    this.Add(obj);
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        Quote tmpW = this[i] as Quote;
                        if (tmpW != null && tmpW.id == obj.id)
                        {
                            // Replaces in place, so the entry keeps its position.
                            this[i] = obj.Copy();
                            break;
                        }
                    }
                }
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
        public QuoteArrayList CopyLock()
        {
            QuoteArrayList arrayList = new QuoteArrayList();
            try
            {
                Quote[] arrTemp;       
                System.Threading.Monitor.Enter(this.SyncRoot);
                try
                {
                    arrTemp = new Quote[Count];
                    // CopyTo into a Quote[] throws if an element is not a Quote. That failure,
                    // like any other here, is caught below, and the copies made so far are
                    // returned.
                    this.CopyTo(arrTemp);
                    for (int i = 0; i < arrTemp.Length; i++)
                    {
                        Quote tmpW = arrTemp[i];
                        if (tmpW != null)
                        {
                            // Null slots are skipped, so the result can be shorter than the
                            // source.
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
