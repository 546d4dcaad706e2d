/*
 * Stores cache items as tuples in Tarantool spaces: each region maps to a space named after it (or
 * "default"), keyed by a string primary index. Every operation goes through DoSpaceFunc or
 * DoSpaceAction, which lazily connect the Box, read the schema, and create or check the space, its
 * primary index and the server-side expiration procedure. The operation then runs under
 * DoTrySpaceFunc or DoTrySpaceAction. A stored tuple holds the key, the value, the value type
 * name, the expiration mode, the timeout in milliseconds and a Unix-millisecond timestamp. Values
 * are written either as TCacheValue directly or, when the converter lacks a typed form, as bytes
 * plus the type name needed to read them back.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CacheManager.Core;
using CacheManager.Core.AsyncLock;
using CacheManager.Core.Internal;
using CacheManager.Core.Logging;
using CacheManager.Core.Utility;
using ProGaudi.Tarantool.Client;
using ProGaudi.Tarantool.Client.Model;
using ProGaudi.Tarantool.Client.Model.Enums;
using ProGaudi.Tarantool.Client.Model.Responses;
using ProGaudi.Tarantool.Client.Model.UpdateOperations;

namespace CacheManager.Tarantool
{
    /// <summary>
    /// Дескриптор распределённого кэша с резервированием Tarantool
    /// </summary>
    [RequiresSerializer]
    public class AsyncTarantoolCacheHandle<TCacheValue> : AsyncBaseCacheHandle<TCacheValue>
    {
        #region Private constants
        /// <summary>
        /// Adapter that hands the Tarantool client's log lines to the cache logger, all at debug
        /// level.
        /// </summary>
        private class LogWriter : ILog
        {
            private readonly ILogger _logger;

            public LogWriter(ILogger logger)
            {
                _logger = logger;
            }

            public void WriteLine(string message)
                => _logger.LogDebug(message);

            /// <summary>
            /// Lines are written straight through to the logger, so there is nothing buffered to
            /// flush.
            /// </summary>
            public void Flush() { }
        }
        /// <summary>
        /// Space used when the region is null, so operations without a region all share this one
        /// space.
        /// </summary>
        private const string DEFAULT_SPACE_NAME = "default";
        private const string PRIMARY_INDEX_NAME = "primary";
        /// <summary>
        /// Name of a stored procedure on the Tarantool server, called with a space id to start
        /// expiration handling there.
        /// </summary>
        private const string START_EXPIRATION_TASK = "safe_start_expd";
        private const string CACHE_ACCESS_ERROR_MESSAGE =
            "Ошибка при обращении к кэшу. Попытка сброса кэша.";
        #endregion

        #region Private readonly fields
        /// <summary>
        /// Chooses the storage format: if it also implements
        /// ITarantoolValueConverter&lt;TCacheValue&gt;, values go into the tuple as TCacheValue;
        /// otherwise they are read back as byte[] and decoded with the stored type name.
        /// </summary>
        private readonly TarantoolValueConverter _valueConverter;
        private readonly ClientOptions _clientOptions;
        #endregion
        #region Private fields
        /// <summary>
        /// The connection, the schema and the expiration flags below are each created once per
        /// handle with double-checked locking: a Volatile flag read for the fast path, then a
        /// recheck under a lazily created lock.
        /// </summary>
        private Box _box;
        private bool _boxInitialized = false;
        /// <summary>
        /// Lock fields start null and are installed on first need by an Interlocked.CompareExchange
        /// in the method that uses them.
        /// </summary>
        private ReentrantAsyncLock _getBoxLock;

        private ISchema _schema;
        private bool _schemaInitialized = false;
        private ReentrantAsyncLock _getSchemaLock;

        /// <summary>
        /// Set once the expiration procedure has been called for one space; the flag covers the
        /// whole handle, so later spaces do not trigger the call again.
        /// </summary>
        private bool _expDaemonEnsured = false;
        private ReentrantAsyncLock _ensureExpLock;
        /// <summary>
        /// Set when the server lacks the expiration procedure, so EnsureSpace stops trying to call
        /// it.
        /// </summary>
        private bool _expDaemonDisabled = false;
        private ReentrantAsyncLock _disableExpLock;
        #endregion

        #region Constructors
        /// <summary>
        /// Инициализует новый экземпляр класса AsyncTarantoolCacheHandle.
        /// </summary>
        /// <param name="managerConfiguration">Конфигурация всего кэша</param>
        /// <param name="configuration">Конфигурация для данного экземпляра кэша</param>
        /// <param name="loggerFactory">Фабрика логгеров кэша</param>
        /// <param name="serializer">Сериализатор для дескриптора кэша</param>
        public AsyncTarantoolCacheHandle(
            ICacheManagerConfiguration managerConfiguration,
            CacheHandleConfiguration configuration,
            ILoggerFactory loggerFactory,
            ICacheSerializer serializer)
            : base(managerConfiguration, configuration)
        {
            Guard.NotNull(loggerFactory, nameof(loggerFactory));
            Guard.NotNull(managerConfiguration, nameof(managerConfiguration));
            Guard.NotNull(configuration, nameof(configuration));

            // A serializer is required here because the converter falls back to it for values with
            // no typed Tarantool form.
            Guard.EnsureNotNull(
                serializer,
                "Для дескриптора tarantool кэша требуется сериализатор");

            Logger = loggerFactory.CreateLogger(this);

            _valueConverter = new TarantoolValueConverter(serializer);

            // The connection string comes from a configuration looked up by this handle's key; no
            // connection is opened until GetBox runs.
            var tarantoolConfiguration =
                TarantoolConfigurations.GetConfiguration(configuration.Key);
            _clientOptions = new ClientOptions(
                tarantoolConfiguration.ConnectionString,
                new LogWriter(Logger));
        }
        #endregion

        /// <inheritdoc/>
        protected override async Task InternalInitializeAsync()
            => await Task.CompletedTask;

        /// <summary>
        /// Финализатор
        /// </summary>
        ~AsyncTarantoolCacheHandle() => Dispose(false);

        /// <summary>Cleans up managed resources.</summary>
        protected override void CleanUpManagedResources()
        {
            // The finally block runs base cleanup even when disposing the Box throws. _box is null
            // if no operation ever connected.
            try
            {
                _box?.Dispose();
            }
            finally
            {
                base.CleanUpManagedResources();
            }
        }

        /// <summary>
        /// Получает логгер для данного объекта
        /// </summary>
        protected override ILogger Logger { get; }

        /// <summary>
        /// Значение, показывающее, является ли кэш распределённым
        /// </summary>
        public override bool IsDistributedCache => true;

        /// <summary>
        /// Connects to Tarantool on first use and returns the same Box afterwards. Concurrent first
        /// callers wait on the lock, and only one of them calls Box.Connect.
        /// </summary>
        private async Task<Box> GetBox()
        {
            if (Volatile.Read(ref _boxInitialized))
                return _box;

            // A spare lock is allocated on each slow-path call. CompareExchange returns null when
            // this spare was installed, so the spare is used; otherwise the lock another caller
            // installed first is used.
            var getBoxLockTemp = new ReentrantAsyncLock();
            var getBoxLock = _getBoxLock ??
                (Interlocked.CompareExchange(
                    ref _getBoxLock,
                    getBoxLockTemp,
                    null) ?? getBoxLockTemp);

            await using ((await getBoxLock.LockAsync()).ConfigureAwait(false))
            {
                // Rechecked under the lock because another caller may have connected while this
                // one waited.
                if (!Volatile.Read(ref _boxInitialized))
                {
                    _box = await Box.Connect(_clientOptions).ConfigureAwait(false);
                    // The flag is written after _box is assigned, so a fast-path reader that sees
                    // true also sees the connected Box.
                    Volatile.Write(ref _boxInitialized, true);
                }
            }
            return _box;
        }

        /// <summary>
        /// Reads the schema from the shared Box once and caches it, with the same double-checked
        /// pattern as GetBox. GetBox is awaited inside this lock, and the two locks are always
        /// taken in that order.
        /// </summary>
        private async Task<ISchema> GetSchema()
        {
            if (Volatile.Read(ref _schemaInitialized))
                return _schema;

            var getSchemaLockTemp = new ReentrantAsyncLock();
            var getSchemaLock = _getSchemaLock ??
                (Interlocked.CompareExchange(
                    ref _getSchemaLock,
                    getSchemaLockTemp,
                    null) ?? getSchemaLockTemp);

            await using ((await getSchemaLock.LockAsync()).ConfigureAwait(false))
            {
                if (!Volatile.Read(ref _schemaInitialized))
                {
                    var box = await GetBox().ConfigureAwait(false);
                    // If the Box is null the schema stays null, and the flag is still set, so
                    // later calls keep returning null and callers take their empty-result path.
                    _schema = box?.GetSchema();
                    Volatile.Write(ref _schemaInitialized, true);
                }
            }
            return _schema;
        }

        /// <summary>
        /// Returns the index named "primary", creating it with a string key part if the space has
        /// none. Select, Delete and Update in this class look tuples up through this key.
        /// </summary>
        private async Task<IIndex> EnsurePrimaryIndex(ISpace space) =>
            space.Indices.Any(s => s.Name.Equals(PRIMARY_INDEX_NAME)) ?
                space[PRIMARY_INDEX_NAME] :
                await space.CreateIndex<string>(PRIMARY_INDEX_NAME)
                    .ConfigureAwait(false);

        /// <summary>
        /// Calls the server's expiration procedure once per handle, double-checked under its own
        /// lock. The flag is set only after the call returns, so a failed call is tried again on
        /// the next EnsureSpace.
        /// </summary>
        private async Task EnsureExpirationDaemon(ISpace space)
        {
            if (Volatile.Read(ref _expDaemonEnsured))
                return;

            var ensureExpLockTemp = new ReentrantAsyncLock();
            var ensureExpLock = _ensureExpLock ??
                (Interlocked.CompareExchange(
                    ref _ensureExpLock,
                    ensureExpLockTemp,
                    null) ?? ensureExpLockTemp);

            await using ((await ensureExpLock.LockAsync()).ConfigureAwait(false))
            {
                if (!Volatile.Read(ref _expDaemonEnsured))
                {
                    var box = await GetBox().ConfigureAwait(false);
                    // The space id is passed as a one-element tuple. An unknown procedure surfaces
                    // here as an exception, which EnsureSpace inspects.
                    await box.Call<TarantoolTuple<uint>>(
                        START_EXPIRATION_TASK,
                        TarantoolTuple.Create(space.Id)).ConfigureAwait(false);

                    Volatile.Write(ref _expDaemonEnsured, true);
                }
            }
        }

        /// <summary>
        /// Resolves a region name to a usable space: it finds or creates the space, rejects system
        /// spaces, ensures the primary index and, until expiration is set up or disabled, ensures
        /// the expiration procedure has been started.
        /// </summary>
        private async Task<ISpace> EnsureSpace(ISchema schema, string spaceName)
        {
            // A null region maps to "default". For example, ExistsAsync(key) passes null and ends
            // up in the space "default".
            var resolvedSpaceName = spaceName ?? DEFAULT_SPACE_NAME;
            // The existence check comes first because indexing the schema by name is only done for
            // names found in Spaces. A missing space is created with default settings.
            ISpace space = schema.Spaces.Any(s => s.Name.Equals(resolvedSpaceName)) ?
                schema[resolvedSpaceName] : null;
            if (space == null)
            {
                space = await schema.CreateSpace(resolvedSpaceName)
                   .ConfigureAwait(false);
            }

            // This check also applies to an existing space, so a region named after a system space
            // fails with InvalidOperationException on every call.
            if (space.IsSystem)
            {
                throw new InvalidOperationException(
                    $"Пространство '{resolvedSpaceName}' зарезервировано для системных целей");
            }

            // The returned index is not needed here; the call only makes sure the index exists
            // before any keyed operation.
            await EnsurePrimaryIndex(space).ConfigureAwait(false);

            // Fast-path skip once the procedure has been started or found missing. Otherwise the
            // disable lock serialises the attempt and the error handling below.
            if (!Volatile.Read(ref _expDaemonDisabled) &&
                !Volatile.Read(ref _expDaemonEnsured))
            {
                var disableExpLockTemp = new ReentrantAsyncLock();
                var disableExpLock = _disableExpLock ??
                (Interlocked.CompareExchange(
                    ref _disableExpLock,
                    disableExpLockTemp,
                    null) ?? disableExpLockTemp);

                await using ((await disableExpLock.LockAsync()).ConfigureAwait(false))
                {
                    // Rechecked under the lock so only one caller reacts to a missing procedure.
                    if (!Volatile.Read(ref _expDaemonDisabled))
                    {
                        try
                        {
                            await EnsureExpirationDaemon(space).ConfigureAwait(false);
                        }
                        catch (ArgumentException ex)
                        {
                            // Only an error whose message contains both this code text and the
                            // "not defined" text for this procedure disables expiration handling.
                            // Any other ArgumentException is rethrown to the caller.
                            if (ex.Message.Contains("code: 0x00008021")
                                && ex.Message.Contains(
                                    "Procedure 'safe_start_expd' is not defined"))
                            {
                                Logger.LogError("Процедура 'safe_start_expd' не найдена",
                                    ex);
                                Volatile.Write(ref _expDaemonDisabled, true);
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }
            }

            return space;
        }

        /// <summary>
        /// Runs one operation against an already resolved space. It is shared by keyed operations
        /// through DoSpaceFunc and by the per-space count in DoSpaceCount.
        /// </summary>
        private async Task<TResult> DoTrySpaceFunc<TResult>(
            Func<ISpace, Task<TResult>> spaceFunc, ISpace space)
        {
            // An operation gets at most two attempts. After a first failure other than a server
            // error (ArgumentException) the entire area is truncated, dropping every entry in it,
            // and then the operation runs again. A second failure propagates to the caller.
            var retryCount = 0;
            while (true)
            {
                try
                {
                    return await spaceFunc(space).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Trace: a first IOException leaves retryCount at 0 and is not an
                    // ArgumentException, so it is logged, the space truncated and retryCount
                    // becomes 1. A failure on the second pass meets retryCount >= 1 and is
                    // rethrown. An ArgumentException is rethrown on either pass, and Add relies on
                    // this to report a duplicate key.
                    if (retryCount >= 1 || ex is ArgumentException)
                        throw;

                    Logger.LogError(
                        CACHE_ACCESS_ERROR_MESSAGE, ex);

                    // If Truncate itself throws, that exception leaves the method at once and no
                    // second attempt is made.
                    await space.Truncate().ConfigureAwait(false);
                    retryCount++;
                }
            }
        }

        /// <summary>
        /// Entry point for keyed operations with a result. It returns default (null for the
        /// response types used here) when no schema could be read. Otherwise the space is resolved
        /// and the operation runs with one truncate-and-retry.
        /// </summary>
        private async Task<TResult> DoSpaceFunc<TResult>(
            Func<ISpace, Task<TResult>> spaceFunc, string spaceName = null)
        {
            var schema = await GetSchema().ConfigureAwait(false);
            if (schema == null)
                return default;

            var space = await EnsureSpace(schema, spaceName).ConfigureAwait(false);
            return await DoTrySpaceFunc(spaceFunc, space).ConfigureAwait(false);
        }

        /// <summary>
        /// Total entry count across every non-system space, whether or not this handle created it.
        /// It returns 0 when no schema is available.
        /// </summary>
        private async Task<int> DoSpaceCount()
        {
            var schema = await GetSchema().ConfigureAwait(false);
            if (schema == null)
                return 0;

            var result = 0;
            // Each space gets its own retry, so a count failure truncates only that space before
            // counting it again.
            foreach (var space in schema.Spaces.Where(s => !s.IsSystem))
            {
                // Counts all tuples through the All iterator with no key and narrows the result to
                // int before adding it.
                result += await DoTrySpaceFunc(
                    async s => (int)await s.Count<string>(null, Iterator.All).ConfigureAwait(false), space).ConfigureAwait(false);
            }
            return result;
        }

        /// <summary>
        /// Void counterpart of DoTrySpaceFunc with the same two-attempt rule. A first
        /// non-ArgumentException failure truncates the space and runs the action once more, and a
        /// second failure or any ArgumentException propagates.
        /// </summary>
        private async Task DoTrySpaceAction(Func<ISpace, Task> spaceFunc, ISpace space)
        {
            var retryCount = 0;
            while (true)
            {
                try
                {
                    await spaceFunc(space).ConfigureAwait(false);
                    return;
                }
                catch (Exception ex)
                {
                    if (retryCount >= 1 || ex is ArgumentException)
                        throw;

                    Logger.LogError(
                        CACHE_ACCESS_ERROR_MESSAGE, ex);

                    await space.Truncate().ConfigureAwait(false);
                    retryCount++;
                }
            }
        }

        /// <summary>
        /// Runs an action against one region's space, creating the space if needed, and does
        /// nothing when no schema is available.
        /// </summary>
        private async Task DoSpaceAction(Func<ISpace, Task> spaceFunc,
            string spaceName)
        {
            var schema = await GetSchema().ConfigureAwait(false);
            if (schema == null)
                return;

            var space = await EnsureSpace(schema, spaceName).ConfigureAwait(false);
            await DoTrySpaceAction(spaceFunc, space).ConfigureAwait(false);
        }

        /// <summary>
        /// Runs the action against each non-system space in turn. A failure that survives its retry
        /// stops the loop, so later spaces are left untouched.
        /// </summary>
        private async Task DoSpaceAction(Func<ISpace, Task> spaceFunc)
        {
            var schema = await GetSchema().ConfigureAwait(false);
            if (schema == null)
                return;

            foreach (var space in schema.Spaces.Where(s => !s.IsSystem))
            {
                await DoTrySpaceAction(spaceFunc, space).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Empties one space. It is passed as the action for both whole-cache and per-region
        /// clearing.
        /// </summary>
        private async Task TruncateSpace(ISpace space)
        {
            await space.Truncate().ConfigureAwait(false);
        }

        /// <summary>
        /// Очищает весь кэш.
        /// </summary>
        public override async Task ClearAsync()
        {
            // Clears the cache by truncating every non-system space, not only those used as
            // regions by this handle.
            await DoSpaceAction(TruncateSpace).ConfigureAwait(false);
        }

        /// <summary>
        /// Очищает область кэша.
        /// </summary>
        /// <param name="region">Область кэширования, которую необходимо очистить.</param>
        public override async Task ClearRegionAsync(string region)
        {
            Guard.NotNull(region, nameof(region));

            // EnsureSpace runs first, so clearing a region that has no space creates an empty
            // space for it.
            await DoSpaceAction(TruncateSpace, region).ConfigureAwait(false);
        }

        /// <summary>
        /// Проверяет существование элемента в кеше.
        /// </summary>
        /// <param name="key">Ключ элемента кэша.</param>
        public override async Task<bool> ExistsAsync(string key)
            => await ExistsAsync(key, null).ConfigureAwait(false);

        /// <summary>
        /// Проверяет существование элемента в кеше.
        /// </summary>
        /// <param name="key">Ключ элемента кэша.</param>
        /// <param name="region">Регион кэша.</param>
        public override async Task<bool> ExistsAsync(string key, string region)
        {
            // Selects by key in the region's space with the tuple shape that matches the
            // converter. Only the presence of a tuple is checked, so an entry whose timeout has
            // passed still counts as existing here.
            if (_valueConverter is ITarantoolValueConverter<TCacheValue>)
            {
                var cacheEntry = (await DoSpaceFunc(
                    space => space.Select<TarantoolTuple<string>,
                        TarantoolTuple<string, TCacheValue, string, int, long, long>>(
                        TarantoolTuple.Create(key), null), region)
                    .ConfigureAwait(false))
                    .Data;

                // Any result from the primary-index select means the key is stored; a key lookup
                // yields at most one tuple.
                return cacheEntry.Any();
            }
            else
            {
                var cacheEntry = (await DoSpaceFunc(
                    space => space.Select<TarantoolTuple<string>,
                        TarantoolTuple<string, byte[], string, int, long, long>>(
                        TarantoolTuple.Create(key), null), region)
                    .ConfigureAwait(false))
                    .Data;

                return cacheEntry.Any();
            }
        }

        /// <summary>
        /// Читает элемент кэша.
        /// </summary>
        /// <param name="key">Ключ элемента кэша.</param>
        /// <returns>Значение элемента кэша или нулевой указатель, если он отсутствует/истек/не доступен.</returns>
        protected override async Task<CacheItem<TCacheValue>> GetCacheItemInternalAsync(string key)
            => await GetCacheItemInternalAsync(key, null).ConfigureAwait(false);

        /// <summary>
        /// Читает элемент кэша.
        /// </summary>
        /// <param name="key">Ключ элемента кэша.</param>
        /// <param name="region">область кэширования</param>
        /// <returns>Значение элемента кэша или нулевой указатель, если он отсутствует/истек/не доступен.</returns>
        protected override async Task<CacheItem<TCacheValue>> GetCacheItemInternalAsync(
            string key, string region)
        {
            CacheItem<TCacheValue> cacheItem = null;
            // Typed path: the value element is read as TCacheValue and converted by the typed
            // converter without the stored type name.
            if (_valueConverter is ITarantoolValueConverter<TCacheValue> typedConverter)
            {
                var cacheItemValue = (await DoSpaceFunc(
                    space => space.Select<TarantoolTuple<string>,
                        TarantoolTuple<string, TCacheValue, string, int, long, long>>(
                        TarantoolTuple.Create(key), null), region)
                    .ConfigureAwait(false))
                    .Data.SingleOrDefault();

                if (cacheItemValue != null)
                {
                    // Item4 becomes the expiration mode, Item5 the timeout in milliseconds and
                    // Item6 the created time. For example, Item5 = 90000 gives a 90-second
                    // timeout. For sliding items Item6 holds the last access time that was stored,
                    // and it is restored as the created time.
                    cacheItem = new CacheItem<TCacheValue>(key, region,
                        typedConverter.FromTarantoolValue(cacheItemValue.Item2),
                        (ExpirationMode)cacheItemValue.Item4,
                        TimeSpan.FromMilliseconds(
                            cacheItemValue.Item5)
                    ).WithCreated(
                        DateTimeOffset
                            .FromUnixTimeMilliseconds(cacheItemValue.Item6)
                            .UtcDateTime);
                }
            }
            else
            {
                var cacheItemValue = (await DoSpaceFunc(
                    space => space.Select<TarantoolTuple<string>,
                        TarantoolTuple<string, byte[], string, int, long, long>>(
                        TarantoolTuple.Create(key), null), region)
                    .ConfigureAwait(false))
                    .Data.SingleOrDefault();

                if (cacheItemValue != null)
                {
                    // Byte path: the stored assembly-qualified type name (Item3) is passed with
                    // the bytes so the converter can rebuild the value, and the result is cast to
                    // TCacheValue.
                    cacheItem = new CacheItem<TCacheValue>(key, region,
                        (TCacheValue)_valueConverter.FromTarantoolValue(
                            cacheItemValue.Item2, cacheItemValue.Item3),
                        (ExpirationMode)cacheItemValue.Item4,
                        TimeSpan.FromMilliseconds(
                            cacheItemValue.Item5)
                    ).WithCreated(
                        DateTimeOffset
                            .FromUnixTimeMilliseconds(cacheItemValue.Item6)
                            .UtcDateTime);
                }
            }
            // Expiry is judged by the CacheItem built from the stored fields. An expired entry is
            // reported through the base class with reason Expired and its value, and the caller
            // gets null as for a missing key.
            if (cacheItem is not null && cacheItem.IsExpired)
            {
                await TriggerCacheSpecificRemoveAsync(key, region,
                    CacheItemRemovedReason.Expired,
                    cacheItem.Value).ConfigureAwait(false);
                return null;
            }

            // A sliding entry that is still live gets its access time refreshed both on the
            // returned item and in the stored tuple, so that the next read measures the timeout
            // from now.
            if (cacheItem is not null && cacheItem.ExpirationMode == ExpirationMode.Sliding)
            {
                cacheItem.LastAccessedUtc = DateTime.UtcNow;
                // Field 5 in the update is the timestamp element read above as Item6 (zero-based
                // field numbering). It is the same slot Add and Put fill with LastAccessedUtc for
                // sliding items.
                if (_valueConverter is ITarantoolValueConverter<TCacheValue>)
                {
                    // update last access time if item has not been evicted yet
                    await DoSpaceAction(
                        space => space.Update<TarantoolTuple<string>,
                            TarantoolTuple<string, TCacheValue, string, int, long, long>>(
                            TarantoolTuple.Create(cacheItem.Key),
                            new[]
                            {
                                UpdateOperation.CreateAssign(5, ((DateTimeOffset)cacheItem.LastAccessedUtc)
                                    .ToUnixTimeMilliseconds())
                            }),
                        cacheItem.Region)
                        .ConfigureAwait(false);
                }
                else
                {
                    // update last access time if item has not been evicted yet
                    await DoSpaceAction(
                        space => space.Update<TarantoolTuple<string>,
                            TarantoolTuple<string, byte[], string, int, long, long>>(
                            TarantoolTuple.Create(cacheItem.Key),
                            new[]
                            {
                                UpdateOperation.CreateAssign(5, ((DateTimeOffset)cacheItem.LastAccessedUtc)
                                    .ToUnixTimeMilliseconds())
                            }),
                        cacheItem.Region)
                        .ConfigureAwait(false);
                }
            }

            return cacheItem;
        }

        /// <summary>
        /// Удаляет элемент из кэша.
        /// </summary>
        /// <param name="key">Ключ элемента кэша.</param>
        /// <returns><c>True</c>, если элемент был удалён; иначе <c>False</c>.
        /// Также возвращает <c>False</c> в случаях,
        /// когда ключ отсутствует в кэше или в случаях,
        /// когда он становился недоступен в процессе обращения</returns>
        protected override async Task<bool> RemoveInternalAsync(string key)
            => await RemoveInternalAsync(key, null).ConfigureAwait(false);

        /// <summary>
        /// Удаляет элемент из кэша.
        /// </summary>
        /// <param name="key">Ключ элемента кэша.</param>
        /// <param name="region">область кэша.</param>
        /// <returns><c>True</c>, если элемент был удалён; иначе <c>False</c>.
        /// Также возвращает <c>False</c> в случаях,
        /// когда ключ отсутствует в кэше или в случаях,
        /// когда он становился недоступен в процессе обращения</returns>
        protected override async Task<bool> RemoveInternalAsync(string key, string region)
        {
            // Deletes by key from the region's space. Delete returns the removed tuples, so an
            // empty result means the key was not there.
            if (_valueConverter is ITarantoolValueConverter<TCacheValue>)
            {
                var cacheEntry = (await DoSpaceFunc(
                    space => space.Delete<TarantoolTuple<string>,
                        TarantoolTuple<string, TCacheValue, string, int, long, long>>(
                        TarantoolTuple.Create(key)), region)
                    .ConfigureAwait(false))
                    .Data;

                // True only when a tuple was actually deleted.
                return cacheEntry.Any();
            }
            else
            {
                var cacheEntry = (await DoSpaceFunc(
                    space => space.Delete<TarantoolTuple<string>,
                        TarantoolTuple<string, byte[], string, int, long, long>>(
                        TarantoolTuple.Create(key)), region)
                    .ConfigureAwait(false))
                    .Data;

                return cacheEntry.Any();
            }
        }

        /// <summary>
        /// Получает число кэшированных элементов.
        /// </summary>
        /// <returns>Число кэшированных элементов.</returns>
        public override async Task<int> GetCountAsync()
        {
            // The count covers all non-system spaces, including spaces not written by this handle.
            return await DoSpaceCount().ConfigureAwait(false);
        }

        /// <summary>
        /// Добавляет элемент кэша.
        /// </summary>
        /// <param name="item">Элемент кэша.</param>
        /// <returns><c>True</c>, если результат был успешно добавлен; иначе <c>False</c>.</returns>
        protected override async Task<bool> AddInternalPreparedAsync(
            CacheItem<TCacheValue> item)
        {
            try
            {
                // The assembly-qualified type name is stored with every entry; the byte path on
                // read needs it to rebuild the value.
                var typeName = item.ValueType.AssemblyQualifiedName;
                var expirationMode = (int)item.ExpirationMode;
                // The cast truncates fractional milliseconds; for example, a timeout of 1.7 ms is
                // stored as 1.
                var expirationTimeout = (long)item.ExpirationTimeout.TotalMilliseconds;
                // The timestamp depends on the mode: Absolute stores CreatedUtc, Sliding stores
                // LastAccessedUtc, and any other mode stores 0. For example, a sliding item last
                // accessed at Unix 1000 ms stores 1000.
                var createdUtc = item.ExpirationMode == ExpirationMode.Absolute
                    ? ((DateTimeOffset)item.CreatedUtc).ToUnixTimeMilliseconds()
                    : item.ExpirationMode == ExpirationMode.Sliding
                        ? ((DateTimeOffset)item.LastAccessedUtc).ToUnixTimeMilliseconds()
                        : 0L;
                // Insert fails when the key already exists in the space. That failure surfaces as
                // an ArgumentException, which the retry wrapper rethrows without truncating.
                if (_valueConverter is ITarantoolValueConverter<TCacheValue> typedConverter)
                {
                    await DoSpaceFunc(
                        space => space.Insert(
                            TarantoolTuple.Create(item.Key,
                                typedConverter.ToTarantoolValue(item.Value),
                                typeName, expirationMode, expirationTimeout, createdUtc)),
                        item.Region)
                        .ConfigureAwait(false);
                }
                else
                {
                    await DoSpaceFunc(
                        space => space.Insert(
                            TarantoolTuple.Create(item.Key,
                                _valueConverter.ToTarantoolValue(item.Value),
                                typeName, expirationMode, expirationTimeout, createdUtc)),
                        item.Region)
                        .ConfigureAwait(false);
                }
                // Reaching here means the insert succeeded. Any ArgumentException raised in this
                // call chain, not only a duplicate key, is caught below and yields false.
                return true;
            }
            catch (ArgumentException)
            {
                // element exists, nothing to do.
                return false;
            }
        }

        /// <summary>
        /// Обновляет элемент кэша.
        /// </summary>
        /// <param name="item">Элемент кэша.</param>
        protected override async Task PutInternalPreparedAsync(CacheItem<TCacheValue> item)
        {
            // Builds the same tuple fields as AddInternalPreparedAsync but writes them with
            // Replace. Replace overwrites an entry with the same key or inserts a new one, so no
            // duplicate case exists here.
            var typeName = item.ValueType.AssemblyQualifiedName;
            var expirationMode = (int)item.ExpirationMode;
            var expirationTimeout = (long)item.ExpirationTimeout.TotalMilliseconds;
            var createdUtc = item.ExpirationMode == ExpirationMode.Absolute
                ? ((DateTimeOffset)item.CreatedUtc).ToUnixTimeMilliseconds()
                : item.ExpirationMode == ExpirationMode.Sliding
                    ? ((DateTimeOffset)item.LastAccessedUtc).ToUnixTimeMilliseconds()
                    : 0L;
            if (_valueConverter is ITarantoolValueConverter<TCacheValue> typedConverter)
            {
                // An ArgumentException from Replace is not caught here, so it reaches the caller,
                // unlike in Add.
                await DoSpaceFunc(
                    space => space.Replace(
                        TarantoolTuple.Create(item.Key,
                            typedConverter.ToTarantoolValue(item.Value),
                            typeName, expirationMode, expirationTimeout, createdUtc)),
                    item.Region)
                    .ConfigureAwait(false);
            }
            else
            {
                await DoSpaceFunc(
                    space => space.Replace(
                        TarantoolTuple.Create(item.Key,
                            _valueConverter.ToTarantoolValue(item.Value),
                            typeName, expirationMode, expirationTimeout, createdUtc)),
                    item.Region)
                    .ConfigureAwait(false);
            }
            return;
        }
    }
}
