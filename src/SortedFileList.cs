/*
 * Holds two independent maps from a string key to a list of strings, each kept in key order by
 * SortedList, plus one key-ordered map from a string to a long. Every list method takes an index
 * that must be 0 or 1, since the array has two slots. Get and GetDateList hand out the live
 * collections, so changes made through them show here too. GetKeys, GetValues and GetDateValues
 * instead return arrays copied in key order.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace CatchFileII
{
    public class SortedFileList
    {
        SortedList<string, List<string>>[] filelist;
        SortedList<string, long> datelist;

        public SortedFileList()
        {
            filelist = new SortedList<string, List<string>>[2];
            for (int i = 0; i < filelist.Length; i++)
                filelist[i] = new SortedList<string, List<string>>();
            datelist = new SortedList<string, long>();
        }

        public SortedList<string, List<string>> Get(int index)
        {
            return filelist[index];
        }

        public void Set(int index, SortedList<string, List<string>> map0)
        {
            // Replaces the slot's whole map with the caller's instance, so later changes by the
            // caller are seen here.
            filelist.SetValue(map0, index);
        }

        public void Add(int index, string key, List<string> list)
        {
            // Throws on a key that already exists, as SortedList.Add does; Remove and RemoveAt
            // instead ignore a missing key or an id at or beyond Count.
            filelist[index].Add(key, list);
        }

        public void Clear(int index)
        {
            filelist[index].Clear();
        }

        public bool ContainsKey(int index, string key)
        {
            return filelist[index].ContainsKey(key);
        }

        public int Count(int index)
        {
            return filelist[index].Count;
        }

        public int IndexOfKey(int index, string key)
        {
            // Returns -1 when the key is absent.
            return filelist[index].IndexOfKey(key);
        }

        public void Remove(int index, string key)
        {
            if (filelist[index].ContainsKey(key))
                filelist[index].Remove(key);
        }

        public void RemoveAt(int index, int id)
        {
            if (id < filelist[index].Count)
                filelist[index].RemoveAt(id);
        }

        public string[] GetKeys(int index)
        {
            string[] keys = new string[filelist[index].Count];
            filelist[index].Keys.CopyTo(keys, 0);
            return keys;
        }

        public List<string>[] GetValues(int index)
        {
            List<string>[] lists = new List<string>[filelist[index].Count];
            filelist[index].Values.CopyTo(lists, 0);
            return lists;
        }

        public void AddDateList(string key, long lg)
        {
            datelist.Add(key, lg);
        }

        public void ClearDateList()
        {
            datelist.Clear();
        }

        public SortedList<string, long> GetDateList()
        {
            return datelist;
        }

        public void SetDateList(SortedList<string, long> map0)
        {
            // Keeps the caller's map itself rather than a copy.
            datelist = map0;
        }

        public long[] GetDateValues()
        {
            long[] dates = new long[datelist.Count];
            datelist.Values.CopyTo(dates, 0);
            return dates;
        }

        public void RemoveDateItem(string key)
        {
            if (datelist.ContainsKey(key))
                datelist.Remove(key);
        }

        public void RemoveDateItemAt(int id)
        {
            if (id < datelist.Count)
                datelist.RemoveAt(id);
        }

    }
}
