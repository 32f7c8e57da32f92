/*
 * Stores pending update commands in a local SQLite table by wrapping each one in a
 * SerializedCommand row, and turns rows back into commands on GetAll. The row id returned on
 * insert is written back onto the command so that later deletion can match the stored row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Commands;

namespace Eltetec.Common.DataAccess.Providers.SQLite.CacheService
{
	[CacheAccessService(typeof(ICommandCacheService))]
	public class CommandCacheService : SQLiteService, ICommandCacheService
	{
		public CommandCacheService(SQLiteDataProvider provider) : base(provider)
		{
			Provider.CreateTableForType<SerializedCommand>();
		}

		public async Task DeleteCommand(UpdateDataCommand command)
		{
			await Provider.Delete(new SerializedCommand(command));
		}

		public async Task InsertCommand(UpdateDataCommand command)
		{
			// Insert yields -1 when the write fails, so SerializedId then matches no row.
			command.SerializedId = await Provider.Insert(new SerializedCommand(command));
		}

		public async Task<List<UpdateDataCommand>> GetAll()
		{
			var dtos = await Provider.GetAll<SerializedCommand>();
			return dtos.Select(dto => dto.ToCommand()).ToList();
		}
	}
}
