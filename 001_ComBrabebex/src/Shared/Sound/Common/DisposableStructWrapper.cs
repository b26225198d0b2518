using System;

namespace Com.Brabebex.Shared.Sound.Common
{
    /// <summary>
    /// Holds a native struct in a public field, so it can be passed by ref to native calls, and
    /// releases what the native side allocated in it once, on Dispose or else on finalization.
    /// </summary>
    public abstract class DisposableStructWrapper<T> : IDisposable
        where T : struct
    {
        public T InternalStruct;
        private bool disposed;

        ~DisposableStructWrapper()
        {
            Release();
        }

        public void Dispose()
        {
            Release();
            GC.SuppressFinalize(this);
        }

        private void Release()
        {
            if (disposed)
                return;
            disposed = true;
            DisposeOverride();
        }

        /// <summary>
        /// Releases the native memory of InternalStruct; it may run on the finalizer thread.
        /// </summary>
        protected abstract void DisposeOverride();
    }
}
