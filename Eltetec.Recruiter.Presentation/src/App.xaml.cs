/*
 * Bootstraps the Xamarin.Forms app. The constructor builds the data, cache, business and
 * image-loading services, starts loading localization in the background, shows the login page, and
 * then retries the remote configuration fetch until it succeeds, reacting to its maintenance or
 * update flags. The lifecycle overrides start and stop the reachability service created during
 * setup. App links that contain an "application" path segment set StartedApplicationId, and each
 * assignment raises StartedApplicationIdChangeHandler for listeners. InitServices must run before
 * ShowLoginPage, because the login page is given the ConfigManager created there.
 */
using Eltetec.Common.Business.Localization;
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess.Cache;
using Eltetec.Common.DataAccess.Commands;
using Eltetec.Common.DataAccess.Localization;
using Eltetec.Common.DataAccess.Providers;
using Eltetec.Common.DataAccess.Providers.LocalProperties;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.DataAccess.Providers.SQLite.CacheService;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Common.DataAccess;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.File;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation;
using Eltetec.Recruiter.DataAccess.WebService.DataServiceImplementation;
using Eltetec.Recruiter.Helpers.Config;
using Eltetec.Recruiter.Presentation.Pages;
using FFImageLoading;
using FFImageLoading.Config;
using System;
using System.Net.Http;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation
{
	public partial class App : Application
	{
		/// <summary>
		/// Assigned only in InitServices, so OnStart, OnSleep and OnResume rely on the constructor
		/// having run first.
		/// </summary>
		private IRemoteReachabilityService _remoteReachabilityService;

		public LocalizationManager LocalizationManager { get; private set; }

		public bool IsLoaded { get; set; }

		public ConfigManager ConfigManager { get; private set; }

		public delegate  void StartedApplicationIdChanged();
		public event StartedApplicationIdChanged StartedApplicationIdChangeHandler;
		/// <summary>
		/// Zero stands for "no id": the property maps 0 to null on read and null to 0 on write, so
		/// an id of 0 cannot be represented.
		/// </summary>
		public int _startedApplicationId = 0;
		public int? StartedApplicationId
		{
			get
			{
				if (_startedApplicationId == 0)
					return null;
				else
					return _startedApplicationId;
			}

			set
			{
				// Every assignment raises the event, even when the stored value does not change.
				_startedApplicationId = value ?? 0;
				StartedApplicationIdChangeHandler?.Invoke();
			}
		}

		/// <summary>
		/// The environment variables RECRUITER_CONFIG_URL, RECRUITER_TRANSLATION_URL and
		/// RECRUITER_API_URL override these defaults.
		/// </summary>
		public string ConfigURL { get; private set; } = Environment.GetEnvironmentVariable("RECRUITER_CONFIG_URL") ?? "https://app.recruiting.example/m/configuration";
		public string TranslationURL { get; private set; } = Environment.GetEnvironmentVariable("RECRUITER_TRANSLATION_URL") ?? "https://app.recruiting.example/m/translation";
		public string APIURL { get; private set; } = Environment.GetEnvironmentVariable("RECRUITER_API_URL") ?? "https://api.recruiting.example/v1/";

		public static App Current => Application.Current as App;

		public App()
		{
			IsLoaded = false;

			InitServices();

			// Not awaited. The manager assignment inside InitLocalization runs synchronously
			// before its first await, so LocalizationManager is set when the constructor
			// continues, though its strings may still be loading. A failure is only logged.
			InitLocalization().ContinueWith(localizationTask =>
			{
				if (localizationTask.IsFaulted)
				{
					Logger.Debug(localizationTask.Exception.ToString(), false);
				}
			});

			InitializeComponent();

			ShowLoginPage();

			IsLoaded = true;

			TryToFetchRemoteConfig();
		}

		private async Task InitLocalization()
		{
			LocalizationManager = DependencyService.Get<ILocalizationManager>() as LocalizationManager;
			await LocalizationManager.LoadLocal(PlatformCulture.Current, new CultureInfo("en-GB"));
			// Runs only after the local load completes, so local strings are available even when
			// the remote fetch fails.
			await LocalizationManager.FetchRemoteAsync(PlatformCulture.Current, true);
		}

		private void InitServices()
		{
			NetworkReachabilityService.Init();
			AnalyticsService.Initialize(
				new AmplitudeImplementation(
					DependencyService.Get<IConstants>().AmplitudeKey
			));

			// Remote provider

			RemoteDataProvider remoteProvider = new WebServiceProvider(APIURL, 15);

			// Local providers

			string dbPath = FileManagement.GetApplicationPath("db.db3");

			// On first run the current cache version is stored. Existing installs keep their
			// stored version, so the SQLite provider is built with the old one before it is
			// overwritten below. The cast requires the stored value to be an int.
			if (!Properties.ContainsKey("CacheVersion"))
				Properties["CacheVersion"] = SQLiteDataProvider.CurrentCacheVersion;

			SQLiteDataProvider sqliteProvider = new SQLiteDataProvider(dbPath, (int)Properties["CacheVersion"]);
			// For new registration, we need to overide the cache version to the current one
			Properties["CacheVersion"] = SQLiteDataProvider.CurrentCacheVersion;

			XMLFileProvider xmlProvider = new XMLFileProvider();

			// DataManager

			IList<LocalDataProvider> localProviders = new List<LocalDataProvider> { sqliteProvider, xmlProvider };
			CacheManager cacheManager = new CacheManager(typeof(ApplicationSQLiteService).Assembly, localProviders);

			// Coherence check
			_remoteReachabilityService = new RemoteReachabilityService(remoteProvider);

			// Orchestration

			IList<DataProvider> dataProviders = new List<DataProvider>
			{
				remoteProvider,
				sqliteProvider,
				new LocalPropertiesProvider(new FormsPropertyProxy(this)),
				new LocalizationWebProvider(TranslationURL),
				xmlProvider
			};

			DataAccessService dataAccessService = DataAccessService.Init(typeof(ApplicationWebService).Assembly,
				dataProviders, _remoteReachabilityService, cacheManager,
				new CommandCacheService(sqliteProvider),
				true);

			BusinessServiceProvider.Init(typeof(CurrentUserService).Assembly, dataAccessService);

			ConfigManager = new ConfigManager();

			// Density check if High
			DependencyService.Get<IDensityHelper>().CheckHighDensityScreen();

			//SettingsModel init
			SettingsModel.Init();

			var config = new Configuration()
			{
				HttpClient = new HttpClient()
			};

			ImageService.Instance.Initialize(config);
		}

		public void ShowLoginPage()
		{
			MainPage = new FullScreenNavigationPage(new LoginPage(ConfigManager));
		}

		protected void TryToFetchRemoteConfig()
		{
			// Fire-and-forget call that only logs a fault. Exceptions from the fetch itself are
			// caught inside the retry loop.
			FetchRemoteConfig().ContinueWith(task =>
			{
				if (task.IsFaulted)
				{
					Logger.Debug(task.Exception.ToString(), false);
				}
			});
		}

		protected async Task FetchRemoteConfig()
		{
			// loading Remote config
			var configLoaded = false;

			// Retries every 5 seconds on any exception; configLoaded becomes true only after a
			// fetch returns.
			while (!configLoaded)
			{
				try
				{
					var remoteConfig = await ConfigManager.FetchRemoteConfigAsync(ConfigURL);

					configLoaded = true;
					// Alerts are raised on the main thread. After the maintenance alert is
					// dismissed, the whole fetch loop restarts, so the alert repeats for as long
					// as the maintenance flag stays set.
					Device.BeginInvokeOnMainThread(() =>
					{
						if (remoteConfig.IsUnderMaintenance)
						{
							DisplayLocalizedAlert("blocked_error.title", "blocked_error.label", "blocked_error.button")
								.ContinueWith(a => { TryToFetchRemoteConfig(); });
						} else if (remoteConfig.NeedUpdate)
						{
							DisplayLocalizedAlert("update_error.title", "update_error.label", "update_error.button")
								.ContinueWith(a =>
								{
									// The ContinueWith continuation is not guaranteed to run on
									// the UI thread, so opening the store link is dispatched back
									// to it.
									Device.BeginInvokeOnMainThread(() =>
									{
										Device.OpenUri(new Uri(ConfigManager.RemoteConfig.StoreUrl));
									});
								});
						}
					});
				}
				catch (Exception e)
				{
					Logger.Debug(e.ToString(), false);

					await Task.Delay(TimeSpan.FromSeconds(5));
				}
			}
		}

        public void Exit()
		{
			// The analytics event is logged before Quit, which ends the app.
			Eltetec.Common.Helpers.AnalyticsService.LogEvent("Quit", null, false);

			Quit();
		}

		protected override void OnStart()
		{
			_remoteReachabilityService.StartReachabilityService();
		}

		protected override void OnSleep()
		{
			_remoteReachabilityService.StopReachabilityService();
		}

		protected override void OnResume()
		{
			_remoteReachabilityService.StartReachabilityService();
		}

		protected override void OnAppLinkRequestReceived(Uri uri)
		{
			try
			{
				// Example: "/m/application/ab42?x=1" splits into "", "m", "application", "ab42",
				// "x=1". The digits of "ab42" give 42. A following segment with no digits, or a
				// number too large for an int, makes Int32.Parse throw, and the catch then sets
				// null. When several "application" segments appear, the last one wins.
				var paths = uri.PathAndQuery.Split('/', '?', '&');
				for (var i = 0; i < paths.Length; i++)
				{
					if (paths[i] == "application" && (i + 1) < paths.Length)
					{
						var idString = new string(paths[i + 1].ToCharArray().Where(c => Char.IsDigit(c)).ToArray());
						StartedApplicationId = Int32.Parse(idString);
					}
				}
			}
			catch
			{
				StartedApplicationId = null;
			}
			base.OnAppLinkRequestReceived(uri);
		}

		#region Generic Localized Alerts

		/// <summary>
		/// Each key is localized before display. The returned task yields true when the accept
		/// button is chosen and false for the cancel button.
		/// </summary>
		public Task<bool> DisplayLocalizedAlert(string titleKey, string contentKey, string buttonKey, string cancelButtonKey)
		{
			return MainPage.DisplayAlert(LocalizationManager.Localize(titleKey), LocalizationManager.Localize(contentKey), LocalizationManager.Localize(buttonKey), LocalizationManager.Localize(cancelButtonKey));
		}

		public Task DisplayLocalizedAlert(string titleKey, string contentKey, string buttonKey)
		{
			return MainPage.DisplayAlert(LocalizationManager.Localize(titleKey), LocalizationManager.Localize(contentKey), LocalizationManager.Localize(buttonKey));
		}
		#endregion

		/// <summary>
		/// Event names shared as static strings.
		/// </summary>
		public static string ShowKeyboardEvent = "ShowKeyboard";
		public static string HideKeyboardEvent = "HideKeyboard";

	}
}
