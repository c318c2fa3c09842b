using System;
using System.Collections.Generic;
using System.IO;
using InsuranceHelper.Database;
using Newtonsoft.Json;

namespace InsuranceHelper
{
    /// <summary>
    /// 上传失败的保单, kept per user in LocalApplicationData\Insurance until 批量上传 sends them.
    /// </summary>
    public class CacheData
    {
        public class Item
        {
            public BaoDanInfoExt info;
            public string html;
        }

        private readonly string file;

        public CacheData(string manNo)
        {
            // There is one file per user. For example, manNo "A01" gives cache_A01.json.
            file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Insurance", "cache_" + manNo + ".json");
        }

        /// <summary>
        /// 是否有等待上传的保单
        /// </summary>
        public bool CheckData()
        {
            return Load().Count > 0;
        }

        public List<Item> Load()
        {
            // A missing file means nothing is waiting, and an empty list is returned.
            return File.Exists(file) ? JsonConvert.DeserializeObject<List<Item>>(File.ReadAllText(file)) : new List<Item>();
        }

        public void Save(List<Item> items)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(items));
        }

        public void Add(Item item)
        {
            // Add reads the whole list, appends and rewrites it. Duplicates are not checked.
            List<Item> items = Load();
            items.Add(item);
            Save(items);
        }
    }
}
