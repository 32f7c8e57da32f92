/*
 * Keeps job applications in a SQLite cache by converting each entity to an Application DTO with
 * FromEntity and passing it to the provider's InsertOrUpdate, Find or Delete. The constructor
 * starts table creation but does not wait for it to finish, so it can still be running when the
 * first call arrives. CacheDetails downloads video answers and requisite files into the
 * application folder, replaces their URLs on the entity with local filenames, and then saves the
 * entity. RemoveFromCache deletes the row and those files, and IsDetailsCached checks the row's
 * HasDetails flag and that each video file is on disk.
 */
using System;
using System.Net;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using Eltetec.Common.DataAccess.Providers.SQLite;
using System.Threading;
using System.Threading.Tasks;
using Eltetec.Common.Helpers.File;
using Eltetec.Common.Helpers;
using System.IO;

namespace Eltetec.Recruiter.DataAccess.SQLite.CacheService
{
    [CacheAccessService(typeof(Recruiter.Entities.ApplicationEntity))]
    public class ApplicationCacheService : SQLiteCacheService<Entities.ApplicationEntity, DTO.Application>, IApplicationCacheService
    {
        public ApplicationCacheService(SQLiteDataProvider provider) : base(provider, typeof(DTO.Application))
        {
			// The continuation runs only if table creation faults, and it only logs the exception,
			// so the constructor never throws because of it.
			CreateTables().ContinueWith((faultedTask) =>
			{
				Logger.Debug(faultedTask.Exception.ToString());
				return;
			}, TaskContinuationOptions.OnlyOnFaulted);
        }

		public async Task CreateTables()
		{
			// Tables are created one at a time, so a failure stops the remaining ones from being
			// created.
			await Provider.CreateTableForType<Answer>();
			await Provider.CreateTableForType<Comment>();
			await Provider.CreateTableForType<Evaluation>();
			await Provider.CreateTableForType<Opinion>();
			await Provider.CreateTableForType<Criterion>();
			await Provider.CreateTableForType<DTO.Application>();
			await Provider.CreateTableForType<Requisite>();
		}

        /// <summary>
        /// The pk argument is ignored; this saves the entity exactly as CacheData does.
        /// </summary>
        public async override Task UpdateData(Entities.ApplicationEntity entity, int pk = -1)
        {
			Application applicationInDb = Application.FromEntity(entity);
			await Provider.InsertOrUpdate(applicationInDb);
        }

		/// <summary>
		/// The cancellation token and progress reporter are not used here; only the entity row is
		/// written.
		/// </summary>
		public async override Task CacheData(Entities.ApplicationEntity entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progessReporter = null)
		{
			Application applicationInDb = Application.FromEntity(entity);
			await Provider.InsertOrUpdate(applicationInDb);
        }

		/// <summary>
		/// Downloads answers and requisites. Updates entity with new url (maps to file path).
		/// </summary>
		public async Task CacheDetails(Entities.ApplicationEntity entity, CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progessReporter = null)
		{
			// When Answers is null, neither answers nor requisites are downloaded, and only the
			// entity is saved.
			if (entity.Candidate.Answers != null)
			{
				// Sum of the Size of videos already downloaded, added to the current bytes so
				// progress is cumulative: after a 1000-byte video, 200 bytes of the next is
				// reported as 1200 of TotalAnswersSize.
				int downloadedSize = 0;

				// Videos
				foreach (Entities.AnswerEntity answer in entity.Candidate.Answers)
				{
                    // Cancelling returns without saving, so the rewritten URLs stay only on the
                    // in-memory entity.
                    if (cancellationToken != null && cancellationToken.IsCancellationRequested)
					{
						return;
					}

					if (answer.Type == Entities.AnswerEntity.AnswerType.Video)
					{
						var answerContent = answer.Content as Entities.AnswerContent.VideoAnswerContentEntity;

						if (answerContent != null && answerContent.VideoUrl != null && answerContent.VideoUrl.Length > 0)
						{
							Progress<DownloadBytesProgress> videoProgress = new Progress<DownloadBytesProgress>();
							videoProgress.ProgressChanged += (sender, e) =>
							{
								if (progessReporter != null)
								{
									progessReporter.Report(new DownloadBytesProgress("", downloadedSize + e.BytesReceived, entity.Candidate.TotalAnswersSize));
								}
							};

							string cachedVideo; // Downloaded url
							try
							{
								// Any exception, such as a network error or an unparsable
								// Content-Length, is turned into null.
								cachedVideo = await CacheVideo(answerContent.VideoUrl, "video" + answer.Id + ".mp4", cancellationToken, videoProgress);
							}
							catch
							{
								cachedVideo = null;
							}

							// One failed or cancelled video ends the method, so no requisites are
							// downloaded and nothing is saved.
							if (cachedVideo == null)
							{
								return;
							}

							// Maps to a local file instead
							downloadedSize += answerContent.Size;
							// VideoUrl now holds only the filename, which RemoveFromCache and
							// IsDetailsCached resolve with GetApplicationPath.
							answerContent.VideoUrl = cachedVideo;
						}
					}
				}

				// Requisites
				foreach (Entities.RequisiteEntity requisite in entity.Requisites)
				{
					try
					{
						// Prefixing the entity and requisite ids keeps names unique, e.g. entity
						// 7, requisite 3 and ".../cv.pdf" give "7_3_cv.pdf".
						string filename = entity.Id + "_" + requisite.Id + "_" + Path.GetFileName(requisite.Url);
						string localPath = FileManagement.GetApplicationPath(filename);

						using (Stream s = await HttpClientFactory.Create().GetStreamAsync(requisite.Url))
						using (var fileStream = new System.IO.FileStream(localPath, FileMode.Create))
						{
							await s.CopyToAsync(fileStream);
						}
						// If the download fails, the empty catch leaves this requisite's Url
						// unchanged and moves on to the next one.
						requisite.Url = filename;
					}
					catch { }
				}
			}

			Application applicationInDb = Application.FromEntity(entity);
			await Provider.InsertOrUpdate(applicationInDb);
		}

		protected async Task<string> CacheVideo(string videoURL, string filename, CancellationTokenSource cancellationToken, IProgress<DownloadBytesProgress> progessReporter)
		{
			int receivedBytes = 0;
			int totalBytes = 0;
			var client = new WebClient();
			using (var stream = await client.OpenReadTaskAsync(videoURL))
			{
				var localPath = FileManagement.GetApplicationPath(filename);

				using (var outputFile = new FileStream(localPath, FileMode.Create))
				{
					var buffer = new byte[4096];

					// The total comes from the Content-Length header and is used only in progress
					// reports.
					totalBytes = int.Parse(client.ResponseHeaders[HttpResponseHeader.ContentLength]);

					while (true)
					{
						if (cancellationToken != null && cancellationToken.IsCancellationRequested)
						{
							// Returning here leaves the partly written file on disk.
							return null;
						}

						var byteSize = await stream.ReadAsync(buffer, 0, buffer.Length);
						// A read of zero bytes marks the end of the stream.
						if (byteSize == 0)
						{
							await Task.Yield();
							break;
						}
						outputFile.Write(buffer, 0, byteSize);
						receivedBytes += byteSize;

						if (progessReporter != null)
						{
							DownloadBytesProgress progress = new DownloadBytesProgress(videoURL, receivedBytes, totalBytes);
							progessReporter.Report(progress);
						}
					}
				}

				if (FileManagement.Exists(localPath) == false)
				{
					return null;
				}
			}
			// The bare filename is returned, not the full local path.
			return filename;
		}

		public async override Task<bool> IsCached(Entities.ApplicationEntity entity)
		{
			try
			{
				Application applicationInDb = await Provider.Find<Application>(entity.Id);
				if (applicationInDb == null)
				{
					return false;
				}

				return true;
			}
			catch
			{
				// Any error from Find is treated as not cached.
				return false;
			}
		}

        public async override Task RemoveFromCache(Entities.ApplicationEntity entity)
        {
			Application applicationInDb = Application.FromEntity(entity);
			await Provider.Delete(applicationInDb);

			// Requisite files are deleted only when the DTO has an answer list, and the row is
			// removed before any file.
			if (applicationInDb.Answers != null)
			{
				foreach (Answer answer in applicationInDb.Answers)
				{
					// For video answers, Content is treated as a filename under the application
					// path.
					if (answer.Type == "video" && answer.Content != null && answer.Content.Trim().Length > 0
						&& FileManagement.Exists(FileManagement.GetApplicationPath(answer.Content)))
					{
						FileManagement.Delete(FileManagement.GetApplicationPath(answer.Content));
					}
				}

				foreach (var requisite in entity.Requisites)
				{
					if (FileManagement.Exists(FileManagement.GetApplicationPath(requisite.Url)))
					{
						FileManagement.Delete(FileManagement.GetApplicationPath(requisite.Url));
					}
				}
			}
		}

		public async Task<bool> IsDetailsCached(Entities.ApplicationEntity entity)
		{
			try
			{
				Application app = await Provider.Find<Application>(entity.Id);
		
				if (app == null)
				{
					return false;
				}

				if (app.HasDetails == false)
				{
					return false;
				}

				// All answers have been downloaded
				foreach (var answer in app.Answers)
				{
					if (answer.Type == "video" && answer.Content != null && answer.Content.Trim().Length > 0
						&& FileManagement.Exists(FileManagement.GetApplicationPath(answer.Content)) == false)
					{
						return false;
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}
    }
}
