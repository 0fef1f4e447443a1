using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Common.Core.Storage
{
    /// <summary>
    /// A list of shared objects that can only be read.
    /// </summary>
    public interface IReadOnlyStorage<T>
    {
        /// <summary>
        /// A copy of the stored objects, oldest first.
        /// </summary>
        IReadOnlyList<T> ListAllAsReadOnly();
    }

    /// <summary>
    /// A list of shared objects.
    /// </summary>
    public interface IStorage<T> : IReadOnlyStorage<T>
    {
        void Add(T item);

        void RemoveAll();

        /// <summary>
        /// Replaces every stored object that matches with the given one; false when none matched.
        /// </summary>
        bool Update(Func<T, bool> match, T item);
    }

    /// <summary>
    /// The storages shared by the layers of the program: one per type argument, alive until
    /// <see cref="Cleanup"/>.
    /// </summary>
    public static class StorageFactory
    {
        private static readonly Dictionary<Type, object> storages = new Dictionary<Type, object>();

        public static IStorage<T> GetSharedInstance<T>()
        {
            lock (storages)
            {
                if (!storages.TryGetValue(typeof(T), out var storage))
                {
                    storage = new Storage<T>();
                    storages.Add(typeof(T), storage);
                }

                return (IStorage<T>)storage;
            }
        }

        public static IReadOnlyStorage<T> GetSharedInstanceAsReadOnly<T>() => GetSharedInstance<T>();

        /// <summary>
        /// Drops every storage and what it holds.
        /// </summary>
        public static void Cleanup()
        {
            lock (storages)
            {
                storages.Clear();
            }
        }

        private sealed class Storage<T> : IStorage<T>
        {
            private readonly List<T> items = new List<T>();

            public IReadOnlyList<T> ListAllAsReadOnly()
            {
                lock (items)
                {
                    return items.ToArray();
                }
            }

            public void Add(T item)
            {
                lock (items)
                {
                    items.Add(item);
                }
            }

            public void RemoveAll()
            {
                lock (items)
                {
                    items.Clear();
                }
            }

            public bool Update(Func<T, bool> match, T item)
            {
                var updated = false;
                lock (items)
                {
                    for (var i = 0; i < items.Count; i++)
                    {
                        if (match(items[i]))
                        {
                            items[i] = item;
                            updated = true;
                        }
                    }
                }

                return updated;
            }
        }
    }
}
