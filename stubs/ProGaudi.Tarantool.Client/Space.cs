// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): a space; data calls go to its
// primary index (id 0), the rest (index creation, count, truncate) runs as Lua on the server.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using ProGaudi.Tarantool.Client.Model.Enums;
using ProGaudi.Tarantool.Client.Model.Responses;
using ProGaudi.Tarantool.Client.Model.UpdateOperations;

namespace ProGaudi.Tarantool.Client
{
    public interface ISpace
    {
        uint Id { get; }

        string Name { get; }

        /// <summary>True for Tarantool's own spaces (ids below 512).</summary>
        bool IsSystem { get; }

        IEnumerable<IIndex> Indices { get; }

        IIndex this[string name] { get; }

        /// <summary>Creates a tree index on the first field, or returns it if it exists already.</summary>
        Task<IIndex> CreateIndex<TKey>(string name);

        Task<DataResponse<TTuple[]>> Insert<TTuple>(TTuple tuple);

        Task<DataResponse<TTuple[]>> Replace<TTuple>(TTuple tuple);

        /// <summary>Selects by key; a null iterator means equality.</summary>
        Task<DataResponse<TTuple[]>> Select<TKey, TTuple>(TKey key, Iterator? iterator);

        Task<DataResponse<TTuple[]>> Update<TKey, TTuple>(TKey key, UpdateOperation[] updateOperations);

        Task<DataResponse<TTuple[]>> Delete<TKey, TTuple>(TKey key);

        Task Truncate();

        Task<uint> Count<TKey>(TKey key, Iterator iterator);
    }

    public interface IIndex
    {
        string Name { get; }
    }

    internal sealed class Index : IIndex
    {
        public Index(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal sealed class Space : ISpace
    {
        private const uint SystemIdMax = 511;
        private const uint PrimaryIndexId = 0;

        private readonly Box _box;
        private readonly ConcurrentDictionary<string, Index> _indices = new ConcurrentDictionary<string, Index>();

        public Space(Box box, uint id, string name)
        {
            _box = box;
            Id = id;
            Name = name;
        }

        public uint Id { get; }

        public string Name { get; }

        public bool IsSystem => Id <= SystemIdMax;

        public IEnumerable<IIndex> Indices => _indices.Values;

        public IIndex this[string name]
            => _indices.TryGetValue(name, out var index) ? index : throw new ArgumentException($"No index '{name}' in space '{Name}'.");

        internal void AddIndex(Index index) => _indices[index.Name] = index;

        public async Task<IIndex> CreateIndex<TKey>(string name)
        {
            var fieldType = typeof(TKey) == typeof(string) ? "string" : "scalar";
            await _box.Eval<object>(
                "local space, name, type = ... " +
                "box.space[space]:create_index(name, {parts = {{1, type}}, if_not_exists = true})",
                Id, name, fieldType).ConfigureAwait(false);
            return _indices.GetOrAdd(name, _ => new Index(name));
        }

        public Task<DataResponse<TTuple[]>> Insert<TTuple>(TTuple tuple)
            => _box.Store(CommandCode.Insert, Id, tuple);

        public Task<DataResponse<TTuple[]>> Replace<TTuple>(TTuple tuple)
            => _box.Store(CommandCode.Replace, Id, tuple);

        public Task<DataResponse<TTuple[]>> Select<TKey, TTuple>(TKey key, Iterator? iterator)
            => _box.Select<TKey, TTuple>(Id, PrimaryIndexId, key, iterator ?? Iterator.Eq);

        public Task<DataResponse<TTuple[]>> Update<TKey, TTuple>(TKey key, UpdateOperation[] updateOperations)
            => _box.Modify<TKey, TTuple>(CommandCode.Update, Id, PrimaryIndexId, key, updateOperations);

        public Task<DataResponse<TTuple[]>> Delete<TKey, TTuple>(TKey key)
            => _box.Modify<TKey, TTuple>(CommandCode.Delete, Id, PrimaryIndexId, key, null);

        public Task Truncate()
            => _box.Eval<object>("box.space[...]:truncate()", Id);

        public async Task<uint> Count<TKey>(TKey key, Iterator iterator)
            => (await _box.Eval<uint>(
                "local space, key, iterator = ... return box.space[space]:count(key, {iterator = iterator})",
                Id, key, (uint)iterator).ConfigureAwait(false))[0];
    }
}
