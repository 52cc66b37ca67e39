/*
 * Remembers which message ids have been processed, both in memory and in the cache file, so later
 * runs skip them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tellevik.Service.X400.Job.Shared;
using Tellevik.Service.X400.Job.Shared.BO;

namespace Tellevik.Service.X400.Job.Impl
{
    internal class X400MessageCache : Shared.IX400MessageCache
    {
        private IFileManager FileManager { get; set; }

        /// <summary>
        /// Loaded lazily from the cache file on first use. Later additions go to both the set and
        /// the file, which keeps the two in step.
        /// </summary>
        private HashSet<String> Cache
        {
            get
            {
                if (_cache == null)
                {
                    _cache = new HashSet<String>();

                    foreach (var key in FileManager.ReadCacheFile())
                        _cache.Add(key);
                }

                return _cache;
            }
        }

        private HashSet<String> _cache = null;

        public X400MessageCache(IFileManager fileManager)
        {
            FileManager = fileManager;
        }

        public Boolean Contains(IX400Message Message)
        {
            if (Message == null)
                throw new ArgumentNullException("Message");

            if (String.IsNullOrWhiteSpace(Message.Id))
                throw new ArgumentNullException("Message.Id");

            // The comparison is ordinal and case-sensitive, the default for a HashSet of strings.
            return Cache.Contains(Message.Id);

        }

        public void Add(IX400Message Message)
        {
            if (Message == null)
                throw new ArgumentNullException("Message");

            if (String.IsNullOrWhiteSpace(Message.Id))
                throw new ArgumentNullException("Message.Id");



            // An id already present leaves the set unchanged but still appends another line to the
            // file.
            Cache.Add(Message.Id);
            FileManager.AppendCacheFile(Message.Id);
        }

    }
}
