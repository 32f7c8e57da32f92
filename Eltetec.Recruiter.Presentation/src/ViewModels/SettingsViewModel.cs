/*
 * Backs the settings page: a switch for caching over mobile data and a choice of cache duration.
 * Both are read from SettingsModel.Current and saved whenever their bindable properties change.
 * The change callbacks on the property definitions route each change to an instance method. That
 * method updates the model and saves it, and for the switch it also refreshes the localized
 * sublabel. Constructor order matters, because setting the initial values can already fire these
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.Business.Localization;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class SettingsViewModel : ViewModel
    {
        /// <summary>
        /// Select storage options : combobox ITEM
        /// </summary>
        public class StorageTime
        {
            /// <summary>
            /// Number of days the option stands for; it is matched against the model's
            /// ApplicationCacheDuration.Days.
            /// </summary>
            public int Days { get; set; }
            public string Label { get; set; }
            public StorageTime(int days, string label) 
            {
                Days = days;
                Label = label;
            }
        }

        /// <summary>
        /// All elements of the combobox for storage time choose
        /// </summary>
        public List<StorageTime> StorageTimesAvailable { get; private set; }

        /// <summary>
        /// The change handler runs only when the value actually changes. It fires for user toggles
        /// and when the constructor loads true, but not when it loads false.
        /// </summary>
        public static readonly BindableProperty DownloadOnDataEnabledProperty = BindableProperty.Create("DownloadOnDataEnabled", typeof(bool), typeof(SettingsViewModel), false, BindingMode.TwoWay, null, DownloadOnDataEnabledChangedHandler, null, null, null);
        /// <summary>
        /// IsOn property of DownloadOnDataEnabled [SWITCH]
        /// </summary>
        public bool DownloadOnDataEnabled
        {
            get { return (bool)GetValue(DownloadOnDataEnabledProperty); }
            set { SetValue(DownloadOnDataEnabledProperty, value); }
        }

        /// <summary>
        /// The change handler runs on each new selection; StorageTime has no Equals override, so
        /// values compare by reference.
        /// </summary>
        public static readonly BindableProperty SelectedStorageTimeProperty = BindableProperty.Create("SelectedStorageTime", typeof(StorageTime), typeof(SettingsViewModel), null, BindingMode.TwoWay, null, SelectedStorageTimeChangedHandler, null, null, null);

        /// <summary>
        /// Get, Set Storage Time selected in combobox for cache application
        /// </summary>
        public StorageTime SelectedStorageTime
        {
            get
            {
                return (StorageTime)GetValue(SelectedStorageTimeProperty);
            }
            set
            {
                SetValue(SelectedStorageTimeProperty, value);
            }
        }

        /// <summary>
        /// No change callback: this text is written only by UpdateDownloadOnDataEnabledChanged.
        /// </summary>
        public static readonly BindableProperty DownloadOnDataEnabledSublabelContentProperty = BindableProperty.Create("DownloadOnDataEnabledSublabelContent", typeof(string), typeof(SettingsViewModel), "", BindingMode.TwoWay);
        public string DownloadOnDataEnabledSublabelContent
        {
            get
            {
                return (string)GetValue(DownloadOnDataEnabledSublabelContentProperty);
            }
            set { SetValue(DownloadOnDataEnabledSublabelContentProperty, value); }
        }


        public SettingsModel Model { get; private set; }

        public SettingsViewModel(INavigation navigation) : base(navigation)
        {
            AnalyticsService.LogEvent("ShowParameters");
            LocalizationManager _loc = App.Current.LocalizationManager;

            // Seven options: 1, 5, 10, 15, 20, 25 and 30 days, each with its localized label.
            StorageTimesAvailable = new List<StorageTime>
            {
                new StorageTime(1, _loc.Localize("settings.offline.storagetime_item.options.day1")),
                new StorageTime(5, _loc.Localize("settings.offline.storagetime_item.options.day5")),
                new StorageTime(10, _loc.Localize("settings.offline.storagetime_item.options.day10")),
                new StorageTime(15, _loc.Localize("settings.offline.storagetime_item.options.day15")),
                new StorageTime(20, _loc.Localize("settings.offline.storagetime_item.options.day20")),
                new StorageTime(25, _loc.Localize("settings.offline.storagetime_item.options.day25")),
                new StorageTime(30, _loc.Localize("settings.offline.storagetime_item.options.day30"))
            };

            // Model must be set first, because the next two assignments can fire change handlers
            // that read and save it.
            Model = SettingsModel.Current;
            // First throws InvalidOperationException when the stored duration's whole-day part
            // matches none of the seven values; 10.5 days matches the 10-day option. Replacing the
            // null default fires the handler, which writes the option's whole days back and saves.
            SelectedStorageTime = StorageTimesAvailable.First(option => option.Days == Model.ApplicationCacheDuration.Days);
            DownloadOnDataEnabled = Model.AuthorizeCacheWithMobileData;

            // Needed because a stored false equals the default and fires no handler, so the
            // sublabel would otherwise keep its default.
            UpdateDownloadOnDataEnabledChanged();
        }

        private void UpdateDownloadOnDataEnabledChanged()
        {
            // True builds the key ending in sublabel_enabled, false the one ending in
            // sublabel_disabled.
            string subLabel = DownloadOnDataEnabled ? "sublabel_enabled" : "sublabel_disabled";
            DownloadOnDataEnabledSublabelContent = App.Current.LocalizationManager.Localize("settings.offline.enabledownloaddata_item." + subLabel);
        }

        private void DownloadOnDataEnabledChanged()
        {
            Model.AuthorizeCacheWithMobileData = DownloadOnDataEnabled;
            Model.Save();
            UpdateDownloadOnDataEnabledChanged();
        }

        private void SelectedStorageTimeChanged()
        {
            // Only whole days are stored: choosing the 5-day option writes TimeSpan.FromDays(5).
            Model.ApplicationCacheDuration = TimeSpan.FromDays(SelectedStorageTime.Days);
            Model.Save();
        }

        /// <summary>
        /// Static so the static property definition can refer to it; it casts the bindable back to
        /// the instance.
        /// </summary>
        private static void SelectedStorageTimeChangedHandler(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SettingsViewModel).SelectedStorageTimeChanged();
        }

        private static void DownloadOnDataEnabledChangedHandler(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as SettingsViewModel).DownloadOnDataEnabledChanged();
        }
    }
}
