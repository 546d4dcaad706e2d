/*
 * Buffers traffic snapshots in a bounded in-memory queue and writes them in batches to a SQLite
 * table, then serves time-range reads and bucketed aggregates from that table. The constructor
 * creates the directory and schema and starts a 30-second timer that calls Flush. If any of that
 * throws, _dbPath is left empty, which every method reads as memory-only mode: queries return
 * empty results and the timer only trims the queue. Each query and flush opens its own short-lived
 * connection. Flush drains the queue into one transaction, and Dispose flushes a last time before
 * checkpointing the WAL.
 */
using LorroNex.Client.Middleware.Traffic;
using Microsoft.Data.Sqlite;
using Serilog;
using System.Collections.Concurrent;
using System.Data;

namespace LorroNex.Client.Core.Services.Traffic;

/// <summary>
/// 流量数据 SQLite 持久化存储
/// 
/// 提供：
/// - 时间序列查询（按自定义范围）
/// - 流量聚合统计（按分钟/5分钟/小时/天分组，SQL GROUP BY）
/// - 带宽消耗分析（按时间桶的分布统计）
/// - 自动清理过期数据（可配置保留天数）
/// 
/// 存储位置：{DataDir}/traffic/traffic_history.db (SQLite 数据库文件)
/// 写入策略：每 30 秒批量 Flush 内存缓冲区到数据库（减少磁盘 I/O）
/// 并发安全：ConcurrentQueue + 定时写入，查询使用独立连接
/// </summary>
public class TrafficHistoryStore : IDisposable
{
    private readonly string _dbPath;
    /// <summary>
    /// Holds snapshots not yet written and is shared by AddSnapshot, Flush and the timer callback,
    /// which may run on different threads. Entries at its head are dropped whenever the count
    /// passes the cap.
    /// </summary>
    private readonly ConcurrentQueue<TrafficSnapshot> _writeBuffer = new();
    private readonly Serilog.ILogger _logger;
    private readonly Timer _flushTimer;
    /// <summary>
    /// Cap on buffered snapshots, enforced by AddSnapshot and FlushMemoryOnly; a failed Flush
    /// allows up to twice this many.
    /// </summary>
    private readonly int _maxSnapshotsInMemory;
    private readonly int _retentionDays;
    /// <summary>
    /// Set once by Dispose; afterwards AddSnapshot, Flush and FlushMemoryOnly return without doing
    /// anything.
    /// </summary>
    private bool _disposed = false;
    /// <summary>
    /// Counts flushes whose inserts succeeded; only every tenth one also deletes expired rows.
    /// </summary>
    private int _flushCount;

    /// <summary>
    /// Defaults keep at most 1440 buffered snapshots and delete rows older than 30 days. _dbPath
    /// and _flushTimer are assigned in both the try and catch branches, so both readonly fields are
    /// set once construction ends.
    /// </summary>
    public TrafficHistoryStore(string? storagePath = null,
        int maxSnapshotsInMemory = 1440,
        int retentionDays = 30)
    {
        _logger = Log.ForContext<TrafficHistoryStore>();
        _maxSnapshotsInMemory = maxSnapshotsInMemory;
        _retentionDays = retentionDays;

        // LORRONEX_DATA_DIR overrides the user-profile default. A given storagePath replaces the
        // whole traffic directory, and the file name stays fixed.
        var dataDir = Environment.GetEnvironmentVariable("LORRONEX_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex");

        var dir = storagePath ?? Path.Combine(dataDir, "traffic");

        try
        {
            Directory.CreateDirectory(dir);
            _dbPath = Path.Combine(dir, "traffic_history.db");

            // Schema creation runs before the timer exists, so a database that cannot be opened
            // switches to memory-only mode before any flush is scheduled against it.
            InitializeDatabase();

            // 每 30 秒批量 Flush 内存缓冲区到 SQLite
            _flushTimer = new Timer(_ => Flush(), null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));

            _logger.Information("TrafficHistoryStore (SQLite) initialized at {DbPath}", _dbPath);
        }
        catch (Exception ex)
        {
            // Any failure above ends here, even after the directory or file was created; clearing
            // _dbPath makes IsDatabaseAvailable false for the life of the object.
            _logger.Error(ex, "Failed to initialize SQLite at {Dir}, falling back to memory-only mode", dir);
            // 降级模式：使用纯内存环形缓冲区（通过 ConcurrentQueue）
            _dbPath = string.Empty;
            // In this mode the timer never writes anything; it only trims the queue back to the
            // cap.
            _flushTimer = new Timer(_ => FlushMemoryOnly(), null, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));
        }
    }

    /// <summary>初始化数据库表结构和索引</summary>
    private void InitializeDatabase()
    {
        using var conn = CreateConnection();
        // Opening the connection creates the database file if it does not exist yet.
        conn.Open();

        using var cmd = conn.CreateCommand();

        // 创建流量快照表和时间戳索引，并启用 WAL 模式
        cmd.CommandText = @"
            CREATE TABLE IF NOT EXISTS traffic_snapshots (
                id              INTEGER PRIMARY KEY AUTOINCREMENT,
                timestamp       TEXT NOT NULL,
                bytes_sent      INTEGER NOT NULL DEFAULT 0,
                bytes_received  INTEGER NOT NULL DEFAULT 0,
                packets_sent    INTEGER NOT NULL DEFAULT 0,
                packets_received INTEGER NOT NULL DEFAULT 0,
                send_rate_bps   REAL NOT NULL DEFAULT 0,
                receive_rate_bps REAL NOT NULL DEFAULT 0,
                active_peer_count INTEGER NOT NULL DEFAULT 0
            );

            CREATE INDEX IF NOT EXISTS idx_traffic_timestamp
                ON traffic_snapshots(timestamp);

            CREATE INDEX IF NOT EXISTS idx_traffic_ts_desc
                ON traffic_snapshots(timestamp DESC);

            PRAGMA journal_mode=WAL;
            PRAGMA synchronous=NORMAL;
            PRAGMA cache_size=-4096;
            PRAGMA busy_timeout=5000;
        ";

        // All statements in the text run in this one call, and IF NOT EXISTS makes it repeatable
        // on an existing file. journal_mode=WAL is stored in the file and carries over to later
        // connections, while synchronous, cache_size and busy_timeout are connection settings
        // applied to this connection. Timestamps are TEXT, so every writer and reader must use the
        // same UTC round-trip format for ordering and range filters to match time order.
        cmd.ExecuteNonQuery();
    }

    /// <summary>创建新的 SQLite 连接（读写独立，每次使用后关闭）</summary>
    private SqliteConnection CreateConnection() => new($"Data Source={_dbPath}");

    /// <summary>
    /// Only enqueues; nothing reaches SQLite until the next Flush, and snapshots are not checked.
    /// With the default cap of 1440, adding the 1441st snapshot removes the one at the head of the
    /// queue.
    /// </summary>
    public void AddSnapshot(TrafficSnapshot snapshot)
    {
        if (_disposed) return;
        _writeBuffer.Enqueue(snapshot);

        // 防止内存无限增长：超过上限则丢弃最旧的快照
        while (_writeBuffer.Count > _maxSnapshotsInMemory)
        {
            _writeBuffer.TryDequeue(out _);
        }
    }

    // ==================== 查询方法 ====================

    /// <summary>数据库是否可用</summary>
    private bool IsDatabaseAvailable => !string.IsNullOrEmpty(_dbPath);

    /// <summary>降级模式的内存刷新（仅清容量）</summary>
    private void FlushMemoryOnly()
    {
        if (_disposed) return;
        if (_writeBuffer.IsEmpty) return;
        // Nothing is drained or written here, so buffered snapshots stay in the queue until newer
        // ones push them out.
        while (_writeBuffer.Count > _maxSnapshotsInMemory)
            _writeBuffer.TryDequeue(out _);
    }

    /// <summary>获取指定时间段内的快照</summary>
    public IReadOnlyList<TrafficSnapshot> GetSnapshots(DateTime? since = null, DateTime? until = null, int limit = 10000)
    {
        // Reads only flushed rows, so snapshots still waiting in the queue are not returned. In
        // memory-only mode the result is always empty.
        if (!IsDatabaseAvailable) return Array.Empty<TrafficSnapshot>();

        try
        {
            using var conn = CreateConnection();
            conn.Open();

            // The constant condition lets each optional filter be appended with AND, whichever
            // ones are present.
            var whereClause = "WHERE 1=1";
            var parameters = new List<SqliteParameter>();

            if (since.HasValue)
            {
                whereClause += " AND timestamp >= @since";
                // Both bounds are inclusive and converted to UTC round-trip text so they compare
                // as strings against stored timestamps. A DateTime of Unspecified kind is treated
                // as local time by ToUniversalTime.
                parameters.Add(new SqliteParameter("@since", since.Value.ToUniversalTime().ToString("O")));
            }
            if (until.HasValue)
            {
                whereClause += " AND timestamp <= @until";
                parameters.Add(new SqliteParameter("@until", until.Value.ToUniversalTime().ToString("O")));
            }

            whereClause += " ORDER BY timestamp ASC LIMIT @limit";
            // The limit is clamped to 1..100000: 0 or a negative value becomes 1, and 250000
            // becomes 100000. When more rows match, the ascending order means only the oldest ones
            // come back.
            parameters.Add(new SqliteParameter("@limit", Math.Max(1, Math.Min(limit, 100000))));

            using var cmd = conn.CreateCommand();
            // SELECT * puts id at ordinal 0, which is why MapRowToSnapshot starts reading at
            // ordinal 1.
            cmd.CommandText = $"SELECT * FROM traffic_snapshots {whereClause}";
            foreach (var p in parameters) cmd.Parameters.Add(p);

            var results = new List<TrafficSnapshot>();
            using var reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                results.Add(MapRowToSnapshot(reader));
            }

            return results;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error querying traffic snapshots from SQLite");
            // An error gives the same empty list as a range with no rows; only the log tells them
            // apart.
            return Array.Empty<TrafficSnapshot>();
        }
    }

    /// <summary>
    /// 带宽消耗聚合查询（按时间间隔分组，SQL 原生计算）
    /// 支持按分钟/5分钟/小时/天聚合
    /// </summary>
    public TrafficAggregation GetAggregation(
        DateTime since,
        DateTime until,
        TrafficAggregationInterval interval = TrafficAggregationInterval.Minute)
    {
        // Memory-only mode returns the requested window and interval with no buckets, the same
        // shape as the error path below.
        if (!IsDatabaseAvailable)
        {
            return new TrafficAggregation
            {
                Since = since,
                Until = until,
                Interval = interval,
                Buckets = new List<TrafficBucket>()
            };
        }

        try
        {
            // 确定桶大小（秒）
            int bucketSeconds = interval switch
            {
                TrafficAggregationInterval.Minute => 60,
                TrafficAggregationInterval.FiveMinutes => 300,
                TrafficAggregationInterval.Hour => 3600,
                TrafficAggregationInterval.Day => 86400,
                _ => 60
            };

            using var conn = CreateConnection();
            conn.Open();

            // 使用 LAG() 窗口函数计算相邻快照间的字节增量，再按时间桶分组聚合
            using var cmd = conn.CreateCommand();
            // LAG sees only rows inside the window, so the first row has no predecessor and
            // COALESCE makes its delta 0. Later rows measure from the previous row even when that
            // row sits in the previous bucket. Integer division floors epoch seconds to a bucket
            // start: with 300-second buckets, epoch 1000 gives 1000/300*300 = 900, and that bucket
            // ends at 1200.
            cmd.CommandText = @"
                WITH ordered AS (
                    SELECT
                        timestamp,
                        bytes_sent,
                        bytes_received,
                        packets_sent,
                        packets_received,
                        send_rate_bps,
                        receive_rate_bps,
                        LAG(bytes_sent) OVER (ORDER BY timestamp) AS prev_bytes_sent,
                        LAG(bytes_received) OVER (ORDER BY timestamp) AS prev_bytes_received,
                        (strftime('%s', timestamp) / @bucketSec) * @bucketSec AS bucket_epoch
                    FROM traffic_snapshots
                    WHERE timestamp >= @since AND timestamp <= @until
                )
                SELECT
                    datetime(bucket_epoch, 'unixepoch') AS bucket_start,
                    datetime(bucket_epoch + @bucketSec, 'unixepoch') AS bucket_end,
                    COUNT(*) AS sample_count,
                    SUM(bytes_sent - COALESCE(prev_bytes_sent, bytes_sent)) AS bytes_sent_delta,
                    SUM(bytes_received - COALESCE(prev_bytes_received, bytes_received)) AS bytes_received_delta,
                    AVG(send_rate_bps) AS avg_send_rate,
                    AVG(receive_rate_bps) AS avg_receive_rate,
                    MAX(send_rate_bps) AS peak_send_rate,
                    MAX(receive_rate_bps) AS peak_receive_rate,
                    MAX(packets_sent) - MIN(packets_sent) AS packets_sent_delta,
                    MAX(packets_received) - MIN(packets_received) AS packets_received_delta
                FROM ordered
                GROUP BY bucket_epoch
                ORDER BY bucket_epoch ASC";

            // Binding the bucket size as an integer keeps the SQL division integral, which is what
            // floors each timestamp to its bucket start.
            cmd.Parameters.AddWithValue("@bucketSec", bucketSeconds);
            // Window bounds use the same UTC round-trip text as stored rows, so the WHERE
            // comparison follows time order.
            cmd.Parameters.AddWithValue("@since", since.ToUniversalTime().ToString("O"));
            cmd.Parameters.AddWithValue("@until", until.ToUniversalTime().ToString("O"));

            var buckets = new List<TrafficBucket>();
            using var reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                buckets.Add(new TrafficBucket
                {
                    Start = DateTime.Parse(reader.GetString(0), null, System.Globalization.DateTimeStyles.RoundtripKind),
                    End = DateTime.Parse(reader.GetString(1), null, System.Globalization.DateTimeStyles.RoundtripKind),
                    SampleCount = reader.GetInt32(2),
                    BytesSent = Math.Max(0, reader.GetInt64(3)),
                    BytesReceived = Math.Max(0, reader.GetInt64(4)),
                    AvgSendRateBps = reader.GetDouble(5),
                    AvgReceiveRateBps = reader.GetDouble(6),
                    PeakSendRateBps = reader.GetDouble(7),
                    PeakReceiveRateBps = reader.GetDouble(8),
                    PacketsSent = Math.Max(0, reader.GetInt64(9)),
                    PacketsReceived = Math.Max(0, reader.GetInt64(10)),
                });
            }

            return new TrafficAggregation
            {
                Since = since,
                Until = until,
                Interval = interval,
                Buckets = buckets
            };
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error computing traffic aggregation from SQLite");
            // Failures return empty buckets, which callers cannot tell apart from a window with no
            // data.
            return new TrafficAggregation
            {
                Since = since,
                Until = until,
                Interval = interval,
                Buckets = new List<TrafficBucket>()
            };
        }
    }

    // ==================== 批量写入与清理 ====================

    /// <summary>
    /// 将内存缓冲区的 Dequeue 内容批量 Flush 到 SQLite，并定期清理过期数据
    /// </summary>
    public void Flush()
    {
        // Returns at once after Dispose, which is why Dispose calls Flush before setting the flag.
        if (_disposed) return;
        if (_writeBuffer.IsEmpty) return;

        // 降级模式：无数据库时仅保留最新数据，不写盘
        if (!IsDatabaseAvailable)
        {
            FlushMemoryOnly();
            return;
        }

        var snapshots = new List<TrafficSnapshot>();
        // Drains everything present, including snapshots enqueued while draining. A concurrent
        // Flush would take a disjoint share, because each item is dequeued only once.
        while (_writeBuffer.TryDequeue(out var snapshot))
        {
            snapshots.Add(snapshot);
        }

        // Another Flush may have emptied the queue between the IsEmpty check and the drain.
        if (snapshots.Count == 0) return;

        try
        {
            using var conn = CreateConnection();
            conn.Open();

            // One transaction makes the batch all-or-nothing and avoids a commit per row.
            using var transaction = conn.BeginTransaction();
            using var cmd = conn.CreateCommand();
            cmd.Transaction = transaction;
            cmd.CommandText = @"
                INSERT INTO traffic_snapshots (timestamp, bytes_sent, bytes_received, packets_sent, packets_received, send_rate_bps, receive_rate_bps, active_peer_count)
                VALUES (@ts, @tx, @rx, @ptx, @prx, @sr, @rr, @apc)";

            // Parameters are created once and only their values change per row, so one command
            // serves the whole batch.
            var pTimestamp = cmd.Parameters.Add("@ts", SqliteType.Text);
            var pBytesSent = cmd.Parameters.Add("@tx", SqliteType.Integer);
            var pBytesReceived = cmd.Parameters.Add("@rx", SqliteType.Integer);
            var pPacketsSent = cmd.Parameters.Add("@ptx", SqliteType.Integer);
            var pPacketsReceived = cmd.Parameters.Add("@prx", SqliteType.Integer);
            var pSendRate = cmd.Parameters.Add("@sr", SqliteType.Real);
            var pReceiveRate = cmd.Parameters.Add("@rr", SqliteType.Real);
            var pActivePeerCount = cmd.Parameters.Add("@apc", SqliteType.Integer);

            foreach (var snapshot in snapshots)
            {
                // Fixed-width UTC round-trip text ending in Z makes string order match time order,
                // which the range filters, aggregation and cleanup all depend on.
                pTimestamp.Value = snapshot.Timestamp.ToUniversalTime().ToString("O");
                pBytesSent.Value = snapshot.BytesSent;
                pBytesReceived.Value = snapshot.BytesReceived;
                pPacketsSent.Value = snapshot.PacketsSent;
                pPacketsReceived.Value = snapshot.PacketsReceived;
                pSendRate.Value = snapshot.SendRateBps;
                pReceiveRate.Value = snapshot.ReceiveRateBps;
                pActivePeerCount.Value = snapshot.ActivePeerCount;

                cmd.ExecuteNonQuery();
            }

            // 定期清理过期数据（每10次Flush约5分钟）
            if (Interlocked.Increment(ref _flushCount) % 10 == 0)
            {
                // Cleanup joins this transaction, so its deletes commit together with the inserts.
                // Its own errors are caught inside and do not stop the commit.
                CleanupOldRecords(conn, transaction);
            }

            transaction.Commit();
            _logger.Debug("Flushed {Count} snapshots to SQLite DB", snapshots.Count);
        }
        catch (Exception ex)
        {
            // Nothing from this batch was committed, so the transaction rolls back when disposed,
            // and putting the batch back cannot create duplicate rows.
            _logger.Error(ex, "Error flushing traffic snapshots to SQLite, re-enqueue {Count} snapshots", snapshots.Count);
            // 将数据重新放回 ConcurrentQueue，避免写入失败丢失流量历史数据。
            // 防护：限制最大条数为 _maxSnapshotsInMemory * 2，避免内存溢出。
            foreach (var snapshot in snapshots)
                _writeBuffer.Enqueue(snapshot);
            // Re-enqueued snapshots go behind any added in the meantime, so trimming from the head
            // may drop either kind; queries sort by timestamp, so queue order does not matter to
            // them. With the default cap, a failed batch of 1440 plus 100 new snapshots gives
            // 1540, which is under the 2880 limit.
            while (_writeBuffer.Count > _maxSnapshotsInMemory * 2)
                _writeBuffer.TryDequeue(out _);
        }
    }

    /// <summary>清理超过保留期限的旧数据</summary>
    private void CleanupOldRecords(SqliteConnection connection, SqliteTransaction? transaction = null)
    {
        try
        {
            using var cmd = connection.CreateCommand();
            if (transaction != null) cmd.Transaction = transaction;
            cmd.CommandText = "DELETE FROM traffic_snapshots WHERE timestamp < @cutoff";
            // The cutoff uses the same UTC round-trip text as stored rows. With 30 days, rows
            // stamped more than 30 days before now are deleted; a retention of 0 removes every row
            // older than the moment of cleanup.
            cmd.Parameters.AddWithValue("@cutoff", DateTime.UtcNow.AddDays(-_retentionDays).ToString("O"));

            int deleted = cmd.ExecuteNonQuery();
            if (deleted > 0)
            {
                _logger.Debug("Cleaned up {Count} old traffic records", deleted);
            }
        }
        catch (Exception ex)
        {
            // A failure here is only logged, and control returns to Flush, which still commits its
            // inserts.
            _logger.Warning(ex, "Error cleaning up old traffic records");
        }
    }

    /// <summary>获取总记录数（用于监控存储使用情况）</summary>
    public long GetTotalRecordCount()
    {
        if (!IsDatabaseAvailable) return 0;

        try
        {
            using var conn = CreateConnection();
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*) FROM traffic_snapshots";
            // Counts flushed rows only. COUNT(*) comes back as a boxed long, and any error,
            // including a missing table, gives 0.
            return (long)(cmd.ExecuteScalar() ?? 0L);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>获取数据库文件大小（字节）</summary>
    public long GetDatabaseSizeBytes()
    {
        if (!IsDatabaseAvailable) return 0;

        try
        {
            // Measures only the main database file; with WAL on, recent writes may still sit in
            // the separate -wal file and are not counted.
            return new FileInfo(_dbPath).Length;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>将数据库行映射为 TrafficSnapshot</summary>
    private static TrafficSnapshot MapRowToSnapshot(IDataReader reader) => new()
    {
        Timestamp = DateTime.Parse(reader.GetString(1), null, System.Globalization.DateTimeStyles.RoundtripKind),
        BytesSent = reader.GetInt64(2),
        BytesReceived = reader.GetInt64(3),
        PacketsSent = reader.GetInt64(4),
        PacketsReceived = reader.GetInt64(5),
        SendRateBps = reader.GetDouble(6),
        ReceiveRateBps = reader.GetDouble(7),
        ActivePeerCount = reader.GetInt32(8)
    };

    public void Dispose()
    {
        if (_disposed) return;
        // In memory-only mode this last flush writes nothing and only trims the queue.
        Flush();
        _disposed = true;
        // The flag is already set, so a tick that fires after this point returns at once.
        _flushTimer.Dispose();

        // 强制 PRAGMA wal_checkpoint 确保 WAL 数据落盘
        if (!IsDatabaseAvailable) return;

        try
        {
            using var conn = CreateConnection();
            conn.Open();
            using var cmd = conn.CreateCommand();
            // TRUNCATE copies the WAL content into the main database file and resets the -wal file
            // to zero length.
            cmd.CommandText = "PRAGMA wal_checkpoint(TRUNCATE)";
            cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            _logger.Warning(ex, "Error during SQLite WAL checkpoint on dispose");
        }
    }
}
