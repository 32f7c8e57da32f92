/*
 * Flattens an UpdateDataCommand into a table row and rebuilds it later. The service type is stored
 * by full name and the parameters as JSON. The id and command-system version are copied across so
 * that a rebuilt command keeps its row identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eltetec.Common.DataAccess.Commands;
using Newtonsoft.Json;
using SQLite;

namespace Eltetec.Common.DataAccess.Providers.SQLite
{
	public class SerializedCommand
	{
    	[PrimaryKey, AutoIncrement]
    	public int Id { get; set; }
    	public string Command { get; set; }
    	public string Service { get; set; }
    	public string Params { get; set; }
		public int Version { get; set; }

		public SerializedCommand(UpdateDataCommand command)
		{
			Command = command.Command;
			Service = command.Service.FullName;
			Params = JsonConvert.SerializeObject(command.Params);
			Id = command.SerializedId;
			Version = command.CommandSystemVersion;
		}

    	public SerializedCommand() {}
        
        public UpdateDataCommand ToCommand()
        {
			// The concrete type is found by name, so a command named "Foo" rebuilds as
			// "FooCommand" from the service's (data-access) assembly; unknown names, and types
			// without a parameterless constructor, fall back to the base type.
			var service = DataAccessService.Instance.GetType(Service);
			var commandType = service.GetTypeInfo().Assembly.DefinedTypes
				.Where(type => type.Name == Command + "Command" && type.GetConstructor(Type.EmptyTypes) != null).FirstOrDefault();

			if (commandType == null)
			{
				commandType = typeof(UpdateDataCommand).GetTypeInfo();
			}

            var command = (Activator.CreateInstance(commandType.AsType()) as UpdateDataCommand);
            command.Service = service;
            command.Command = Command;
            command.SerializedId = Id;
	        command.CommandSystemVersion = Version;
            command.Params = JsonConvert.DeserializeObject<Dictionary<string, object>>(Params);
			
			// The loop walks a copy because assigning into the dictionary being enumerated would
			// throw.
			foreach (var pair in new Dictionary<string, object>(command.Params))
			{
				// Json.NET reads whole numbers into object values as Int64, so they are narrowed
				// back to int; a value outside the int range makes Convert.ToInt32 throw
				// OverflowException.
				if (pair.Value is Int64)
				{
					command.Params[pair.Key] = Convert.ToInt32(pair.Value);
				}
			}
			
            return command;
        }
    }
}
