using System;

namespace Eltetec.Common.DataAccess.Commands
{
    /// <summary>
    /// A command that changes data. When CacheCommand is set, a run made offline is queued and
    /// replayed online later.
    /// </summary>
    public class UpdateDataCommand : GenericCommand
    {
        /// <summary>
        /// Queued commands stored with another version are dropped at restore.
        /// </summary>
        public const int CurrentCommandSystemVersion = 1;

        public bool CacheCommand { get; set; }

        /// <summary>
        /// True once the command was queued, so its replay can map local ids to server ids.
        /// </summary>
        public bool FromCache { get; set; }

        /// <summary>
        /// Row id of the queued command; 0 until stored.
        /// </summary>
        public int SerializedId { get; set; }

        public int CommandSystemVersion { get; set; } = CurrentCommandSystemVersion;

        public UpdateDataCommand()
        {
        }

        public UpdateDataCommand(Type service, string command, Type returnType, bool cacheCommand)
            : base(service, command, returnType)
        {
            CacheCommand = cacheCommand;
        }
    }
}
