/*
 * Exercises the Tarantool cache handles against a real server that the TarantoolServer fixture
 * starts once for the class. Each test builds its handle from a configuration with its own key, so
 * handles do not share settings. The tests cover add, put, get and remove within a region,
 * duplicate adds, and clearing one region on the synchronous handle with JSON-serialized values.
 * They also cover absolute expiry, both on read and through the server's expiry daemon.
 */
using System;
using System.Diagnostics;
using System.Text.Json;
using System.Threading.Tasks;
using CacheManager.Core;
using CacheManager.Core.Internal;
using CacheManager.Core.Logging;
using Xunit;

namespace CacheManager.Tarantool.Tests
{
    public class TarantoolCacheHandleTests : IClassFixture<TarantoolServer>
    {
        private readonly TarantoolServer _server;

        public TarantoolCacheHandleTests(TarantoolServer server)
        {
            _server = server;
        }

        [Fact]
        public async Task AddGetPutRemove_StoreStringsInTheRegion()
        {
            using var handle = CreateAsyncHandle<string>("strings");

            // Adding a new key returns true; the put below replaces its value.
            Assert.True(await handle.AddAsync(Item("k", "users", "v1")));
            Assert.Equal("v1", (await handle.GetCacheItemAsync("k", "users")).Value);

            await handle.PutAsync(Item("k", "users", "v2"));
            Assert.Equal("v2", (await handle.GetCacheItemAsync("k", "users")).Value);

            // Removing a key that is already gone returns false rather than throwing.
            Assert.True(await handle.RemoveAsync("k", "users"));
            Assert.Null(await handle.GetCacheItemAsync("k", "users"));
            Assert.False(await handle.RemoveAsync("k", "users"));
        }

        [Fact]
        public async Task AddOfAnExistingKey_ReturnsFalseAndKeepsTheRegion()
        {
            using var handle = CreateAsyncHandle<string>("duplicates");

            Assert.True(await handle.AddAsync(Item("a", "orders", "v1")));
            Assert.True(await handle.AddAsync(Item("b", "orders", "v2")));
            // A duplicate add returns false and leaves both the first value and the other key in
            // the region untouched.
            Assert.False(await handle.AddAsync(Item("a", "orders", "v3")));

            Assert.Equal("v1", (await handle.GetCacheItemAsync("a", "orders")).Value);
            Assert.Equal("v2", (await handle.GetCacheItemAsync("b", "orders")).Value);
        }

        [Fact]
        public void ClearRegion_EmptiesOnlyThatRegion_SyncHandleWithSerializedValues()
        {
            var part = new ConfigurationBuilderCachePart();
            var handlePart = part.WithTarantoolConfiguration("sync", _server.ConnectionString)
                .WithTarantoolCacheHandle("sync");
            // Values go through JsonCacheSerializer, so Point is stored as JSON bytes and read
            // back as Point.
            using var handle = new TarantoolCacheHandle<Point>(part.Configuration, handlePart.Configuration,
                new NullLoggerFactory(), new JsonCacheSerializer());

            handle.Put(Item("p", "left", new Point { X = 1, Y = 2 }));
            handle.Put(Item("p", "right", new Point { X = 3, Y = 4 }));
            // Only region "left" is cleared; the same key in "right" keeps its value.
            handle.ClearRegion("left");

            Assert.False(handle.Exists("p", "left"));
            Assert.Equal(4, handle.GetCacheItem("p", "right").Value.Y);
        }

        [Fact]
        public async Task AbsoluteExpiry_ItemIsGoneAfterTimeout()
        {
            using var handle = CreateAsyncHandle<string>("expiry");
            string expiredRegion = null;
            // Records the region only for an Expired removal; any other reason resets it to null.
            handle.OnCacheSpecificRemove += (_, e) => expiredRegion = e.Reason == CacheItemRemovedReason.Expired ? e.Region : null;

            // The first region the handle touches gets the server's expiry daemon; the second does not.
            var timeout = TimeSpan.FromSeconds(1);
            await handle.AddAsync(new CacheItem<string>("k", "sessions", "v", ExpirationMode.Absolute, timeout));
            await handle.AddAsync(new CacheItem<string>("k", "drafts", "v", ExpirationMode.Absolute, timeout));
            // Read before the 1 s timeout, the item is still there.
            Assert.NotNull(await handle.GetCacheItemAsync("k", "drafts"));

            // Waiting 1.5 s passes the 1 s timeout. The drafts region has no daemon, so the
            // expired item is dropped when it is read, which raises the Expired event for that
            // region.
            await Task.Delay(1500);
            Assert.Null(await handle.GetCacheItemAsync("k", "drafts"));
            Assert.Equal("drafts", expiredRegion);

            var watch = Stopwatch.StartNew();
            // The server daemon checks every 100 ms, so this polls for up to 5 s for the sessions
            // item to disappear.
            while (await handle.ExistsAsync("k", "sessions") && watch.Elapsed < TimeSpan.FromSeconds(5))
                await Task.Delay(100);
            Assert.False(await handle.ExistsAsync("k", "sessions"));
            Assert.Null(await handle.GetCacheItemAsync("k", "sessions"));
        }

        /// <summary>
        /// The key names both the Tarantool configuration and the handle that uses it.
        /// </summary>
        private AsyncTarantoolCacheHandle<T> CreateAsyncHandle<T>(string key)
        {
            var part = new ConfigurationBuilderCachePart();
            var handlePart = part.WithTarantoolConfiguration(key, _server.ConnectionString)
                .WithAsyncTarantoolCacheHandle(key);
            return new AsyncTarantoolCacheHandle<T>(part.Configuration, handlePart.Configuration,
                new NullLoggerFactory(), new JsonCacheSerializer());
        }

        /// <summary>
        /// Items made here never expire.
        /// </summary>
        private static CacheItem<T> Item<T>(string key, string region, T value)
            => new CacheItem<T>(key, region, value, ExpirationMode.None, TimeSpan.Zero);

        public class Point
        {
            public int X { get; set; }

            public int Y { get; set; }
        }

        private sealed class JsonCacheSerializer : ICacheSerializer
        {
            public byte[] Serialize<T>(T value) => JsonSerializer.SerializeToUtf8Bytes(value);

            public object Deserialize(byte[] data, Type target) => JsonSerializer.Deserialize(data, target);
        }

        /// <summary>
        /// Serves as factory and logger at once; every logger it hands out discards messages.
        /// </summary>
        private sealed class NullLoggerFactory : ILoggerFactory, ILogger
        {
            public ILogger CreateLogger(string categoryName) => this;

            public void Log(LogLevel level, string message, Exception exception)
            {
            }
        }
    }
}
