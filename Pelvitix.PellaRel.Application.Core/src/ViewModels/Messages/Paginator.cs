/*
 * Loads pages of T on demand through a caller-supplied function given the page number, a page size
 * of 10 and a cancellation token. LoadInitialPage and LoadNextPage set the 1-based page number and
 * call LoadPage. LoadPage creates a token source that cancels after 30 seconds, sets IsLoading,
 * starts the load function and watches the returned task. When that task ends, the source is
 * disposed and OnTaskCompleted receives the task, so the caller reads the result or failure there.
 * FallbackToPreviousPage lets the caller step the page number back, for example after a failed
 * load.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Messages
{
    public class Paginator<T> : IDisposable
    {
        private bool _isDisposed;
        private const int CurrentPageSize = 10;
        private const int TimeoutInSecond = 30;
        private readonly Func<int, int, CancellationToken, Task<T>> _pageLoadFunc;
        private CancellationTokenSourceHelper _loadMoreCancellationTokenSource;
        /// <summary>
        /// Receives the finished PaginationTask; when null, nobody is notified.
        /// </summary>
        private Action<Task<T>> _onTaskCompleted;
        /// <summary>
        /// Holds the most recent load, replaced on every LoadPage call.
        /// </summary>
        internal Task<T> PaginationTask;

        public Action<Task<T>> OnTaskCompleted { get => _onTaskCompleted; set => _onTaskCompleted = value; }

        public Paginator(Func<int, int, CancellationToken, Task<T>> pageLoadFunc)
        {
            _pageLoadFunc = pageLoadFunc;
        }

        public int CurrentPageCount { get; private set; }

        public bool IsLoading { get; set; }

        public void LoadInitialPage()
        {
            // Restarting always resets to page 1, whatever page was reached before.
            CurrentPageCount = 1;
            LoadPage();
        }

        /// <summary>
        /// Loads the next page.
        /// </summary>
        public void LoadNextPage()
        {
            // For example, after the initial page the count goes from 1 to 2 and page 2 is
            // requested.
            int pageCount = this.CurrentPageCount;
            pageCount++;
            CurrentPageCount = pageCount;
            LoadPage();
        }

        public void FallbackToPreviousPage()
        {
            // Only decrements without loading, for example from 3 to 2, and nothing here stops it
            // going below 1.
            CurrentPageCount--;
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    this._loadMoreCancellationTokenSource?.Dispose();
                    // Task.Dispose throws for a task that has not finished, so only a finished
                    // task is disposed.
                    if(PaginationTask != null && (PaginationTask.IsCanceled || PaginationTask.IsCompleted || PaginationTask.IsFaulted))
                    {
                        this.PaginationTask.Dispose();
                    }
                }
                _isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private void LoadPage()
        {
            _loadMoreCancellationTokenSource = new CancellationTokenSourceHelper();
            // After 30 seconds the token cancels and fires the callback registered below.
            _loadMoreCancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(TimeoutInSecond));
            var token = _loadMoreCancellationTokenSource.Token;
            // On timeout, IsLoading is cleared and the token source is released and dropped.
            token.Register(() =>
            {
                IsLoading = false;
                _loadMoreCancellationTokenSource?.Dispose();
                _loadMoreCancellationTokenSource = null;
            });
            if (_loadMoreCancellationTokenSource == null)
            {
                return;
            }
            if (_loadMoreCancellationTokenSource.IsTokenDisposed)
            {
                return;
            }

            IsLoading = true;
            // The same token reaches the load function, so the load can stop when the timeout
            // fires.
            PaginationTask = _pageLoadFunc(CurrentPageCount, CurrentPageSize, _loadMoreCancellationTokenSource.Token);
            MonitorPaginationTask(_loadMoreCancellationTokenSource.Token);
        }

        private void MonitorPaginationTask(CancellationToken cancellationToken)
        {
            // ContinueWith runs whether the awaited load succeeds, faults or is cancelled, so
            // TaskCompleted is reached in each case.
            Task.Run(async () => await PaginationTask, cancellationToken).ContinueWith(task =>
            {
                TaskCompleted();
            });
        }

        private void TaskCompleted()
        {
            // Disposing the source stops its pending 30-second timer once the load has ended.
            this._loadMoreCancellationTokenSource?.Dispose();
            this._loadMoreCancellationTokenSource = null;
            this._onTaskCompleted?.Invoke(PaginationTask);
        }
    }
}
