/*
 * Wraps a single sqlite-net async connection and runs every operation through a one-slot
 * semaphore, so calls from different tasks execute one at a time. Each method waits on the
 * semaphore, makes one SQLiteNetExtensions call that also handles child relations, and releases
 * the semaphore in finally. Failures are logged rather than thrown and become a fallback result of
 * -1, an empty list or null, depending on the method. Constructing the provider with a stale cache
 * version deletes the database file first.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.File;
using Newtonsoft.Json;
using SQLite;
using SQLiteNetExtensionsAsync.Extensions;

namespace Eltetec.Common.DataAccess.Providers.SQLite
{
	public class SQLiteDataProvider : LocalDataProvider
	{
		/// <summary>
		/// 2: answers and criteria have a device key (LocalId).
		/// </summary>
		public static readonly int CurrentCacheVersion = 2;
		
		SemaphoreSlim databaseLocker; //We can't allow multiple call of database stuff at once
		SQLiteAsyncConnection _database;
        public SQLiteAsyncConnection Connection => _database;
		
		public SQLiteDataProvider(string dbPath, int cacheVersion)
		{
			if (cacheVersion != CurrentCacheVersion)
			{
				// The file is removed before the connection is created, so the connection that
				// follows opens a fresh database.
				FileManagement.Delete(dbPath);
			}

			databaseLocker = new SemaphoreSlim(1);
			_database = new SQLiteAsyncConnection(dbPath, false);
		}

		
		public async Task CreateTableForType<T>() where T : class, new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				await _database.CreateTableAsync<T>();
			}
			catch (Exception e)
			{
				Logger.Debug(e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}
			
		}
		
		public async Task ShowDebug()
		{
		}

		public async Task ShowContentForTable<T>() where T : class, new()
		{
			await databaseLocker.WaitAsync();
			List<T> enties;
			try
			{
				enties = await _database.GetAllWithChildrenAsync<T>(arg => true);
			}
			finally
			{
				databaseLocker.Release();
			}
			foreach (var entity in enties)
			{
				Logger.Debug(JsonConvert.SerializeObject(entity));
			}
		}
		
		public async Task<int> Insert<T>(T obj) where T : new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				await _database.InsertWithChildrenAsync(obj);
				// Reading last_insert_rowid while still holding the lock stops another insert
				// through this provider from changing it first.
				return await _database.ExecuteScalarAsync<int>("SELECT last_insert_rowid()");
			}
			catch (Exception e)
			{
				Logger.Debug("Failed to insert: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}
			
			return -1;
		}

		public async Task<int> InsertOrUpdate<T>(T obj) where T : new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				await _database.InsertOrReplaceWithChildrenAsync(obj);
				return await _database.ExecuteScalarAsync<int>("SELECT last_insert_rowid()");
			}
			catch (Exception e)
			{
				Logger.Debug("Failed to insert: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}

			return -1;
		}

		public async Task Delete<T>(T obj) where T : new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				// The true argument asks the extension to delete related children as well.
				await _database.DeleteAsync(obj, true);

			}
			catch (Exception e)
			{
				Logger.Debug("Failed to delete: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}			
		}

		public async Task Update<T>(T obj) where T : new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				await _database.UpdateWithChildrenAsync(obj);

			}
			catch (Exception e)
			{
				Logger.Debug("Failed to update: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}			
		}
		
		public async Task<List<T>> GetAll<T>() where T : class, new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				return await _database.GetAllWithChildrenAsync<T>();
			}
			catch (Exception e)
			{
				Logger.Debug("Failed to getAll: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}
			
			// GetAll falls back to an empty list, while Find and FindBy return null, so callers
			// must handle both shapes.
			return new List<T>();
		}

		public async Task<T> Find<T>(object pk) where T : class, new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				return await _database.FindWithChildrenAsync<T>(pk);
			}
			catch (Exception e)
			{
				Logger.Debug("Failed to find: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}

			return null;
		}
		
		public async Task<List<T>> FindBy<T>(Expression<Func<T, bool>> query) where T : class, new()
		{
			await databaseLocker.WaitAsync();
			try
			{
				return await _database.GetAllWithChildrenAsync<T>(query);
			}
			catch (Exception e)
			{
				Logger.Debug("Failed to findBy: " + e.Message);
			}
			finally
			{
				databaseLocker.Release();
			}

			return null;
		}
	}
}
