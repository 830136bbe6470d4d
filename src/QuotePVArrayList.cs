/*
 * Holds the bid and ask book of each contract, matched on ctid, in an ArrayList, and every public
 * method holds the list's SyncRoot monitor. AddLock appends a book for a new ctid and replaces the
 * stored one otherwise, so a ctid appears once when all adds go through it. GetLock and CopyLock
 * return deep copies with fresh PV lists, so readers never share the books held here.
 */
using System;
using System.Collections.Generic;

namespace MemberRiskClient
{
    /// <summary>
    /// 行情五档盘口集合
    /// </summary>
    public class QuotePVArrayList : System.Collections.ArrayList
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
            // Enter sits before the try, so the finally block releases only a monitor that was
            // really taken.
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    QuotePV tmpW = this[i] as QuotePV;
                    // Every element must be a QuotePV; an element of another type casts to null,
                    // and reading ctid then throws.
                    if (tmpW.ctid == id)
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
                QuotePV tmpW = this[i] as QuotePV;
                if (tmpW.ctid == id)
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
        public QuotePV GetLock(long id)
        {
            QuotePV quoteInfo = null;
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                for (int i = 0; i < Count; i++)
                {
                    QuotePV tmpW = this[i] as QuotePV;
                    if (tmpW.ctid == id)
                    {
                        // QuotePV.Copy builds new s and b lists with new PV entries, so the caller
                        // may edit the result freely; null means the ctid is absent.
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
                    QuotePV tmpW = this[i] as QuotePV;
                    if (tmpW.ctid == id)
                    {
                        // Only the first book with this ctid is removed. The break stops the loop
                        // right after RemoveAt has shifted the later elements.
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
        public void AddLock(QuotePV obj)
        {
            System.Threading.Monitor.Enter(this.SyncRoot);
            try
            {
                // The test and the insert or replace run while the lock is held once, so
                // concurrent adds for one ctid cannot both append.
                if (!ContainNoLock(obj.ctid))
                {
                    // A new ctid stores the caller's instance itself, while a replacement below
                    // stores a copy, so only a replaced book is cut off from later changes by the
                    // caller.
                    this.Add(obj);
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        QuotePV tmpW = this[i] as QuotePV;
                        if (tmpW != null && tmpW.ctid == obj.ctid)
                        {
                            // Overwrites the entry at the same index, so the list order stays the
                            // same.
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
        public QuotePVArrayList CopyLock()
        {
            QuotePVArrayList arrayList = new QuotePVArrayList();
            try
            {
                QuotePV[] arrTemp;
                System.Threading.Monitor.Enter(this.SyncRoot);
                try
                {
                    arrTemp = new QuotePV[Count];
                    // CopyTo throws if an element is not a QuotePV. That failure, like any other
                    // in this block, is caught below, and whatever was copied is returned.
                    this.CopyTo(arrTemp);
                    for (int i = 0; i < arrTemp.Length; i++)
                    {
                        QuotePV tmpW = arrTemp[i];
                        if (tmpW != null)
                        {
                            // Null slots are skipped, and each copied book gets its own PV lists.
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
