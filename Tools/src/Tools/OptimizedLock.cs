using System;
using System.Threading;

namespace Tools
{
	/// <summary>
	/// A reader/writer lock, re-entrant on one thread: a reader or a writer taken while the thread
	/// holds the writer simply nests in it, and a reader upgraded to a writer keeps the write lock
	/// until it is disposed.
	/// </summary>
	public class OptimizedLock
	{
		private readonly ReaderWriterLock _lock = new ReaderWriterLock();

		public Reader AcquireReaderLock()
		{
			return new Reader(_lock);
		}

		public Writer AcquireWriterLock()
		{
			return new Writer(_lock);
		}

		public sealed class Reader : IDisposable
		{
			private readonly ReaderWriterLock _lock;
			private readonly bool _nested;
			private LockCookie _cookie;
			private bool _upgraded;

			internal Reader(ReaderWriterLock rwLock)
			{
				_lock = rwLock;
				_nested = _lock.IsWriterLockHeld;
				if (_nested)
					_lock.AcquireWriterLock(Timeout.Infinite);
				else
					_lock.AcquireReaderLock(Timeout.Infinite);
			}

			public void UpgradeToWriterLock()
			{
				if (_nested || _upgraded)
					return;
				_cookie = _lock.UpgradeToWriterLock(Timeout.Infinite);
				_upgraded = true;
			}

			public void Dispose()
			{
				if (_nested)
					_lock.ReleaseWriterLock();
				else
				{
					if (_upgraded)
						_lock.DowngradeFromWriterLock(ref _cookie);
					_lock.ReleaseReaderLock();
				}
			}
		}

		public sealed class Writer : IDisposable
		{
			private readonly ReaderWriterLock _lock;
			private readonly bool _upgraded;
			private LockCookie _cookie;

			internal Writer(ReaderWriterLock rwLock)
			{
				_lock = rwLock;
				_upgraded = _lock.IsReaderLockHeld && !_lock.IsWriterLockHeld;
				if (_upgraded)
					_cookie = _lock.UpgradeToWriterLock(Timeout.Infinite);
				else
					_lock.AcquireWriterLock(Timeout.Infinite);
			}

			public void Dispose()
			{
				if (_upgraded)
					_lock.DowngradeFromWriterLock(ref _cookie);
				else
					_lock.ReleaseWriterLock();
			}
		}
	}
}
