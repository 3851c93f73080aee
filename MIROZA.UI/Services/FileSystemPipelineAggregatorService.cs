/*
 * Watches one folder for created, deleted and renamed files, turns each event into a command with
 * forward-slash paths, and raises the commands in batches. Watcher events append to a shared list
 * under a lock and restart a 300 ms debounce; once no event has arrived for that long, the queued
 * commands are taken out together and passed to OnFileChange handlers. SetPath must be called
 * before any events flow, and calling it again replaces the watcher, the queue and the debounce.
 */
using MIROZA.UI.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace MIROZA.UI.Services
{
    public class FileSystemPipelineAggregatorService
    {
        public delegate void FileChangedEventHandler(IEnumerable<IFileSystemCommand> cmds);
        public event FileChangedEventHandler OnFileChange;


        protected FileSystemWatcher _fileSystemWatcher;
        protected Action _debouncedExecute;
        protected IList<IFileSystemCommand> _commands;

        protected bool _subscribed = false;

        public void SetPath(string path)
        {
            // A new folder gets a new watcher, which is subscribed anew.
            _fileSystemWatcher?.Dispose();
            _subscribed = false;
            _fileSystemWatcher = new FileSystemWatcher(path);
            _commands = new List<IFileSystemCommand>();
            // The debounce counter lives in this closure, so each new path starts with a fresh
            // counter.
            _debouncedExecute = Debounce(ExecuteQueue);
            _fileSystemWatcher.EnableRaisingEvents = true;
            SubscribeToEvents();
        }


        protected void SubscribeToEvents()
        {
            // Guards against adding the handlers twice to the same watcher.
            if (!_subscribed)
            {
                _subscribed = true;
                _fileSystemWatcher.Created += FileCreated;
                _fileSystemWatcher.Deleted += FileDeleted;
                _fileSystemWatcher.Renamed += FileRenamed;
            }

        }

        protected void ExecuteQueue()
        {
            Debug.WriteLine("Executing Queue");
            // Events go on arriving on the watcher's thread, so the batch is taken and the queue
            // emptied in one step.
            IList<IFileSystemCommand> batch;
            lock (_commands)
            {
                batch = new List<IFileSystemCommand>(_commands);
                _commands.Clear();
            }
            // An empty batch raises no event.
            if (batch.Count != 0)
                OnFileChange?.Invoke(batch);
        }

        protected void Enqueue(IFileSystemCommand cmd)
        {
            Debug.WriteLine("ENQUEUED file changes: " + cmd.ToString());
            lock (_commands)
                _commands.Add(cmd);
            // Called outside the lock; every enqueue restarts the quiet period.
            _debouncedExecute();
        }

        protected void FileCreated(object sender, FileSystemEventArgs e)
        {
            // Backslashes become forward slashes, so C:\img\a.jpg is reported as C:/img/a.jpg.
            Enqueue(new FileSystemCommand { FullPath = e.FullPath.Replace("\\", "/"), FileSystemCommandType = FileSystemCommandType.Created });
        }

        protected void FileRenamed(object sender, RenamedEventArgs e)
        {
            Enqueue(new FileSystemCommand { FullPath = e.FullPath.Replace("\\", "/"), OldPath = e.OldFullPath.Replace("\\", "/"), FileSystemCommandType = FileSystemCommandType.Renamed });
        }

        protected void FileDeleted(object sender, FileSystemEventArgs e)
        {
            Enqueue(new FileSystemCommand { FullPath = e.FullPath.Replace("\\", "/"), FileSystemCommandType = FileSystemCommandType.Deleted });
        }

        /// <summary>
        /// Returns an action that runs func only after calls stop for the given time. Each call
        /// bumps a shared counter and starts a delay; when a delay ends, func runs only if its
        /// number is still the latest. Calls at 0, 100 and 200 ms get numbers 1 to 3, and only the
        /// third delay, ending at 500 ms, runs func.
        /// </summary>
        protected static Action Debounce(Action func, int milliseconds = 300)
        {
            var last = 0;

            return Delay;

            void Delay()
            {
                var current = Interlocked.Increment(ref last);

                Task.Delay(milliseconds).ContinueWith(task =>
                {
                    if (current == last) func();
                    task.Dispose();
                });
            }
        }
    }


}
