/*
 * Builds the sign-in screen. It creates a LoginViewModel, subscribes to its error and success
 * events, starts an automatic login in the background and binds the model before loading the XAML.
 * Messages from App about the keyboard shift the content up or back. Finishing the email entry
 * moves focus to the password entry, and finishing that runs the login command.
 */
using System;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;
using Eltetec.Recruiter.Helpers.Config;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Pages
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage(ConfigManager configManager)
        {
            NavigationPage.SetHasNavigationBar(this, false);

            var viewModel = new LoginViewModel(Navigation, configManager);
            viewModel.LoginErrorHandler += LoginErrorHandler;
            viewModel.LoginSuccessHandler += LoginSuccessHandler;
            // The automatic login is not awaited, so the constructor goes on; a fault is only
            // logged.
            viewModel.TryAutomaticLogin().ContinueWith(task =>
            {
                if(task.IsFaulted)
                {
                    Logger.Debug(task.Exception.ToString());
                }
            });
            BindingContext = viewModel;
            
            InitializeComponent();

            MessagingCenter.Subscribe<App, double>(this, App.ShowKeyboardEvent, (obj, height) =>
            {
                // The shift is a fixed 75 units, whatever keyboard height the message carries.
                Content.TranslationY = -75;
            }, App.Current);

            MessagingCenter.Subscribe<App>(this, App.HideKeyboardEvent, (obj) =>
            {
                Content.TranslationY = 0;
            }, App.Current);

            AnalyticsService.LogEvent("JoinLoginPage");
        }

        private void LoginErrorHandler(LoginErrorViewModel e)
        {
            if(e != null)
            {
                string cancelLabel = e.CancelLabel;
                if (string.IsNullOrEmpty(cancelLabel))
                {
                    // An alert needs a dismiss button label, so a missing one falls back to "OK".
                    cancelLabel = "OK";
                }
                DisplayAlert(e.Title, e.Message, cancelLabel);
            }
            else
            {
                // A null error becomes an UNKNOWN error, so an alert still shows. The recursion
                // runs once, because the new argument is not null.
                LoginErrorHandler(new LoginErrorViewModel(new RecruiterEntity.LoginError(RecruiterEntity.LoginError.ErrorType.UNKNOWN)));
            }
        }

        private void LoginSuccessHandler(RecruiterModel recruiter)
        {
            
        }

        private void EmailCompleted(object sender, EventArgs e)
        {
            PasswordEntry.Focus();
        }

        private void PasswordCompleted(object sender, EventArgs e)
        {
            (BindingContext as LoginViewModel).TryToLoginCommand.Execute(null);
        }
    }
}
