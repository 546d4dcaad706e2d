/*
 * Keeps DerpClient instances keyed by a caller-supplied connection id, returning a live, recently
 * used client or else connecting a new one. GetConnectionAsync checks the existing entry, evicts
 * least recently used entries while the pool is at capacity, then connects and stores the new
 * client. RemoveConnectionAsync is the shared teardown path for lookup, eviction and the periodic
 * cleanup, which a timer starts one minute after construction and every minute after that. Dispose
 * and DisposeAsync mark the pool disposed, stop the timer and dispose each remaining client; after
 * that GetConnectionAsync throws.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Serilog;
using LorroNex.Client.Services;
using LorroNex.Client.Models;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// DERP 연결 풀 - 재사용 가능한 DERP 클라이언트 인스턴스 관리
    /// </summary>
    public class DerpConnectionPool : IDisposable
    {
        /// <summary>
        /// Concurrent map because the timer callback and callers read and remove entries at the
        /// same time.
        /// </summary>
        private readonly ConcurrentDictionary<string, PooledDerpConnection> _connections = new();
        private readonly DerpConnectionPoolOptions _options;
        private readonly Timer _cleanupTimer;
        /// <summary>
        /// Set by Dispose or DisposeAsync; a second dispose call sees it and returns at once.
        /// </summary>
        private bool _disposed = false;

        public DerpConnectionPool(DerpConnectionPoolOptions? options = null)
        {
            // A null argument gives the defaults of 10 connections and 5 minutes of idle time.
            _options = options ?? new DerpConnectionPoolOptions();
            
            // 정리 타이머 설정
            _cleanupTimer = new Timer(_ => CleanupIdleConnections(), null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// 풀에서 DERP 클라이언트 가져오기 또는 생성
        /// </summary>
        public async Task<DerpClient> GetConnectionAsync(string connectionId, List<DerpServerInfo> servers, string nodePublicKey, bool skipSslValidation = false)
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(DerpConnectionPool));

            // 기존 연결 확인
            if (_connections.TryGetValue(connectionId, out var existingConnection))
            {
                // Reuse needs both a connected client and a last use within MaxIdleTime; with the
                // default 5 minutes, a connected entry used 3 minutes ago is returned, while one
                // used 6 minutes ago is removed and replaced.
                if (existingConnection.Client.IsConnected && 
                    existingConnection.LastUsed > DateTime.UtcNow - _options.MaxIdleTime)
                {
                    // Interlocked keeps the count exact when several callers reuse the same entry
                    // at once.
                    System.Threading.Interlocked.Increment(ref existingConnection._useCountField);
                    existingConnection.LastUsed = DateTime.UtcNow;
                    Log.Debug("Reusing existing DERP connection {ConnectionId} (use count: {UseCount})", 
                        connectionId, existingConnection.UseCount);
                    return existingConnection.Client;
                }
                else
                {
                    // 연결이 유효하지 않으면 제거
                    await RemoveConnectionAsync(connectionId);
                }
            }

            // 풀 크기 확인
            while (_connections.Count >= _options.MaxConnections)
            {
                // Evicts the least recently used entry until there is room; with MaxConnections 10
                // and 10 entries, one removal leaves 9 and the new entry makes 10 again.
                var oldestConnection = _connections.Values.OrderBy(c => c.LastUsed).FirstOrDefault();
                if (oldestConnection != null)
                {
                    // Finds the key by matching the entry reference; if another thread already
                    // removed that entry the key comes back null and the loop stops instead of
                    // spinning.
                    var keyToRemove = _connections.FirstOrDefault(c => c.Value == oldestConnection).Key;
                    if (!string.IsNullOrEmpty(keyToRemove))
                    {
                        Log.Warning("Connection pool full, removing oldest connection {ConnectionId}", keyToRemove);
                        await RemoveConnectionAsync(keyToRemove);
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            // 새 연결 생성
            var client = new DerpClient(servers, skipSslValidation);
            // The entry is stored only after ConnectAsync returns, so if it throws, the exception
            // reaches the caller and no entry exists for this id.
            await client.ConnectAsync(nodePublicKey);

            var pooledConnection = new PooledDerpConnection
            {
                Client = client,
                ConnectionId = connectionId,
                CreatedAt = DateTime.UtcNow,
                LastUsed = DateTime.UtcNow
            };
            // Starts at 1 to count this first caller.
            pooledConnection._useCountField = 1;

            // Indexer assignment replaces any entry already stored under the same id.
            _connections[connectionId] = pooledConnection;

            Log.Information("Created new DERP connection {ConnectionId} (pool size: {PoolSize}/{MaxSize})", 
                connectionId, _connections.Count, _options.MaxConnections);

            return client;
        }

        /// <summary>
        /// 특정 연결 제거
        /// </summary>
        public async Task RemoveConnectionAsync(string connectionId)
        {
            // Only the call that actually removes the entry disconnects and disposes it; repeated
            // calls for the same id do nothing.
            if (_connections.TryRemove(connectionId, out var pooledConnection))
            {
                try
                {
                    await pooledConnection.Client.DisconnectAsync();
                    await pooledConnection.Client.DisposeAsync();
                    Log.Debug("Removed DERP connection {ConnectionId}", connectionId);
                }
                catch (Exception ex)
                {
                    // Teardown errors are logged and swallowed so eviction and cleanup carry on
                    // with other entries.
                    Log.Warning(ex, "Error disposing DERP connection {ConnectionId}", connectionId);
                }
            }
        }

        /// <summary>
        /// 풀 상태 정보 조회
        /// </summary>
        public ConnectionPoolStats GetStats()
        {
            // One snapshot so every figure is computed over the same set of entries.
            var connections = _connections.Values.ToList();
            
            // Here idle means not connected; the nullable casts make Min and Max return null on an
            // empty pool instead of throwing.
            return new ConnectionPoolStats
            {
                TotalConnections = connections.Count,
                MaxConnections = _options.MaxConnections,
                ActiveConnections = connections.Count(c => c.Client.IsConnected),
                IdleConnections = connections.Count(c => !c.Client.IsConnected),
                TotalUseCount = connections.Sum(c => c.UseCount),
                AverageUseCount = connections.Count > 0 ? connections.Average(c => (double)c.UseCount) : 0,
                OldestConnection = connections.Min(c => (DateTime?)c.CreatedAt),
                NewestConnection = connections.Max(c => (DateTime?)c.CreatedAt)
            };
        }

        private void CleanupIdleConnections()
        {
            // The timer callback is synchronous, so the async pass is started without awaiting;
            // its own try/catch logs failures.
            _ = CleanupIdleConnectionsAsync();
        }

        private async Task CleanupIdleConnectionsAsync()
        {
            try
            {
                // Ids are collected into a list first so the set to remove is fixed before any
                // removal begins.
                var idleConnections = _connections.Where(c => 
                    !c.Value.Client.IsConnected || 
                    c.Value.LastUsed < DateTime.UtcNow - _options.MaxIdleTime)
                    .Select(c => c.Key)
                    .ToList();

                foreach (var connectionId in idleConnections)
                {
                    await RemoveConnectionAsync(connectionId);
                    Log.Information("Cleaned up idle DERP connection {ConnectionId}", connectionId);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error cleaning up idle connections");
            }
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;

            // Stopped first so no new cleanup pass is scheduled during teardown.
            _cleanupTimer?.Dispose();

            var connections = _connections.Values.ToList();
            // Cleared before clients are disposed, so the pool already reports empty while
            // teardown runs.
            _connections.Clear();

            foreach (var connection in connections)
            {
                try
                {
                    // This path only calls Dispose, without the DisconnectAsync that
                    // RemoveConnectionAsync issues.
                    connection.Client.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[DERP-Pool] Error disposing DERP connection {ConnectionId}", connection.ConnectionId);
                }
            }
        }

        /// <summary>
        /// Same guard and order as Dispose, but awaits each client's DisposeAsync in turn.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (_disposed) return;
            _disposed = true;

            _cleanupTimer?.Dispose();

            var connections = _connections.Values.ToList();
            _connections.Clear();

            foreach (var connection in connections)
            {
                try
                {
                    await connection.Client.DisposeAsync();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Error disposing DERP connection {ConnectionId} asynchronously", connection.ConnectionId);
                }
            }
        }
    }

    /// <summary>
    /// DERP 연결 풀 설정
    /// </summary>
    public class DerpConnectionPoolOptions
    {
        /// <summary>
        /// 최대 연결 수
        /// </summary>
        public int MaxConnections { get; set; } = 10;

        /// <summary>
        /// 유휴 연결 최대 시간
        /// </summary>
        public TimeSpan MaxIdleTime { get; set; } = TimeSpan.FromMinutes(5);

        /// <summary>
        /// 정리 주기
        /// </summary>
        public TimeSpan CleanupInterval { get; set; } = TimeSpan.FromMinutes(1);
    }
}
