// Stand-in for CacheManager.Core (not served on NuGet): an async lock that the flow holding it
// may take again.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CacheManager.Core.AsyncLock
{
    public sealed class ReentrantAsyncLock
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        // Depth of this lock in the current async flow. It is set in the synchronous part of
        // LockAsync and of the releaser, so the value flows on in the caller.
        private readonly AsyncLocal<int> _depth = new AsyncLocal<int>();

        /// <summary>Takes the lock; disposing the result releases it.</summary>
        public Task<IAsyncDisposable> LockAsync()
        {
            if (_depth.Value > 0)
            {
                _depth.Value++;
                return Task.FromResult<IAsyncDisposable>(new Releaser(this, false));
            }

            _depth.Value = 1;
            return AcquireAsync();
        }

        private async Task<IAsyncDisposable> AcquireAsync()
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(this, true);
        }

        private sealed class Releaser : IAsyncDisposable
        {
            private ReentrantAsyncLock _owner;
            private readonly bool _release;

            public Releaser(ReentrantAsyncLock owner, bool release)
            {
                _owner = owner;
                _release = release;
            }

            public ValueTask DisposeAsync()
            {
                var owner = Interlocked.Exchange(ref _owner, null);
                if (owner != null)
                {
                    owner._depth.Value--;
                    if (_release)
                        owner._semaphore.Release();
                }
                return default;
            }
        }
    }
}
