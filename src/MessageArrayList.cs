/*
 * Keeps a list of HSMessageStruct items looked up by their Sign, with each public method holding
 * the list's SyncRoot so that several threads can check, fetch, add, remove and clear items. Every
 * lookup scans from the start and stops at the first match, and AddLock skips any item whose Sign
 * is already present.
 */
using System;
using System.Collections;
using HolyskyComm.library;

namespace MemberRiskClient
{
    public class MessageArrayList : ArrayList
    {
        public bool ContainLock(string key)
        {
            bool ret = false;
            lock (SyncRoot)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    HSMessageStruct msg = this[i] as HSMessageStruct;
                    if (msg.Sign.Equals(key))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same scan as ContainLock without taking the lock, for callers such as AddLock that
        /// already hold SyncRoot.
        /// </summary>
        private bool ContainNoLock(string key)
        {
            bool ret = false;
            for (int i = 0; i < this.Count; i++)
            {
                HSMessageStruct msg = this[i] as HSMessageStruct;
                if (msg.Sign.Equals(key))
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        public HSMessageStruct GetLock(string key)
        {
            HSMessageStruct ret = null;
            lock (SyncRoot)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    HSMessageStruct msg = this[i] as HSMessageStruct;
                    if (msg.Sign.Equals(key))
                    {
                        // Returns what Copy produces rather than the stored item.
                        ret = msg.Copy();
                        break;
                    }
                }
            }
            return ret;
        }

        public void RemoveLock(string key)
        {
            lock (SyncRoot)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    HSMessageStruct msg = this[i] as HSMessageStruct;
                    if (msg.Sign.Equals(key))
                    {
                        // Only the first item with this Sign is removed; the loop stops right
                        // after RemoveAt.
                        this.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        public void AddLock(HSMessageStruct msg)
        {
            lock (SyncRoot)
            {
                // The check and the add sit under one lock, so two threads cannot both add the
                // same Sign; a duplicate is dropped and the first item stays.
                if (!ContainNoLock(msg.Sign))
                {
                    this.Add(msg);
                }
            }
        }

        public void ClearLock()
        {
            lock (SyncRoot)
            {
                this.Clear();
            }
        }
    }
}
