// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): the spaces and indexes that the
// user sees (_vspace, _vindex), loaded on connect and kept up to date by this client's creates.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ProGaudi.Tarantool.Client.Model.Enums;

namespace ProGaudi.Tarantool.Client
{
    public interface ISchema
    {
        IEnumerable<ISpace> Spaces { get; }

        ISpace this[string name] { get; }

        /// <summary>Creates the space, or returns it if it exists on the server already.</summary>
        Task<ISpace> CreateSpace(string name);
    }

    internal sealed class Schema : ISchema
    {
        private const uint VSpace = 281;
        private const uint VIndex = 289;

        private readonly Box _box;
        private readonly ConcurrentDictionary<string, Space> _spaces = new ConcurrentDictionary<string, Space>();

        public Schema(Box box)
        {
            _box = box;
        }

        public IEnumerable<ISpace> Spaces => _spaces.Values;

        public ISpace this[string name]
            => _spaces.TryGetValue(name, out var space) ? space : throw new ArgumentException($"No space '{name}' in the schema.");

        public async Task<ISpace> CreateSpace(string name)
        {
            var id = (await _box.Eval<uint>(
                "local name = ... return box.schema.space.create(name, {if_not_exists = true}).id",
                name).ConfigureAwait(false))[0];
            return _spaces.GetOrAdd(name, _ => new Space(_box, id, name));
        }

        internal async Task Reload()
        {
            var spaces = (await _box.Select<object[], SchemaRow>(VSpace, 0, Array.Empty<object>(), Iterator.All).ConfigureAwait(false)).Data;
            var indices = (await _box.Select<object[], SchemaRow>(VIndex, 0, Array.Empty<object>(), Iterator.All).ConfigureAwait(false)).Data;
            _spaces.Clear();
            foreach (var row in spaces)
            {
                var space = new Space(_box, row.Id, row.Name);
                foreach (var index in indices.Where(i => i.Id == row.Id))
                    space.AddIndex(new Index(index.Name));
                _spaces[row.Name] = space;
            }
        }
    }
}
