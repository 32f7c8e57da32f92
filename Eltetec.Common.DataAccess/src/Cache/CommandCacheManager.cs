using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.Entities.Exceptions;
using Eltetec.Common.Helpers;

namespace Eltetec.Common.DataAccess.Cache
{
    /// <summary>
    /// Queue of the updates made offline, kept through ICommandCacheService so it survives a
    /// restart, and replayed in order once the remote is back.
    /// </summary>
    public class CommandCacheManager
    {
        private ICommandCacheService _commandCacheService;
        private List<UpdateDataCommand> _commands = new List<UpdateDataCommand>();
        private SemaphoreSlim _pushLocker = new SemaphoreSlim(1);

        /// <summary>
        /// Without a command cache service the queue lives in memory only.
        /// </summary>
        public CommandCacheManager(ICommandCacheService commandCacheService)
        {
            _commandCacheService = commandCacheService;
        }

        /// <summary>
        /// Puts the stored commands ahead of those queued since the start. Commands stored by
        /// another command system version are deleted.
        /// </summary>
        public async Task RestoreCachedCommands()
        {
            if (_commandCacheService == null)
            {
                return;
            }

            var restored = new List<UpdateDataCommand>();
            foreach (var command in await _commandCacheService.GetAll())
            {
                if (command.CommandSystemVersion != UpdateDataCommand.CurrentCommandSystemVersion)
                {
                    await _commandCacheService.DeleteCommand(command);
                    continue;
                }
                command.FromCache = true;
                restored.Add(command);
            }

            lock (_commands)
            {
                _commands.InsertRange(0, restored
                    .Where(command => !_commands.Any(queued => queued.SerializedId == command.SerializedId))
                    .OrderBy(command => command.SerializedId)
                    .ToList());
            }
        }

        /// <summary>
        /// Stores the command, then queues it, unless a restore running meanwhile already queued
        /// its stored row.
        /// </summary>
        public async Task CacheCommand(UpdateDataCommand command)
        {
            command.FromCache = true;
            if (_commandCacheService != null)
            {
                await _commandCacheService.InsertCommand(command);
            }
            lock (_commands)
            {
                if (!_commands.Any(queued => queued.SerializedId > 0 && queued.SerializedId == command.SerializedId))
                {
                    _commands.Add(command);
                }
            }
        }

        /// <summary>
        /// Replays the queue in order through the strategy, one push at a time. A command that
        /// ran is removed from the queue and the store. RemoteUnreachableException stops the push
        /// and keeps the rest; any other failure drops the command, since it would fail on every
        /// replay and hold back the ones behind it.
        /// </summary>
        public async Task PushCommands(ICommandExecutionStrategy strategy)
        {
            await _pushLocker.WaitAsync();
            try
            {
                while (true)
                {
                    UpdateDataCommand command;
                    lock (_commands)
                    {
                        if (_commands.Count == 0)
                        {
                            return;
                        }
                        command = _commands[0];
                    }

                    try
                    {
                        await strategy.ApplyUpdate(command);
                    }
                    catch (RemoteUnreachableException e)
                    {
                        Logger.Debug(e.ToString());
                        return;
                    }
                    catch (Exception e)
                    {
                        Logger.Debug("Dropped queued command " + command.Command + ": " + e);
                    }

                    lock (_commands)
                    {
                        _commands.Remove(command);
                    }
                    if (_commandCacheService != null)
                    {
                        await _commandCacheService.DeleteCommand(command);
                    }
                }
            }
            finally
            {
                _pushLocker.Release();
            }
        }
    }
}
