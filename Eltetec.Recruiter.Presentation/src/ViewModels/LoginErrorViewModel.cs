/*
 * Turns a login failure into the title, message and dismiss-button text of an alert by choosing
 * localization keys from the error type.
 */
using System;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class LoginErrorViewModel : AlertViewModel
    {
        public LoginErrorViewModel(RecruiterEntity.LoginError e)
        {
            // Each handled type reads three keys, title, content and button, under
            // login.login_error.<kind>. A type that matches none of the four branches sets none of
            // the three texts here.
            if (e.Type == RecruiterEntity.LoginError.ErrorType.BLOCKED)
            {
                this.Title = App.Current.LocalizationManager.Localize("login.login_error.blocked_error.title");
                this.Message = App.Current.LocalizationManager.Localize("login.login_error.blocked_error.content");
                this.CancelLabel = App.Current.LocalizationManager.Localize("login.login_error.blocked_error.button");
            }
            else if (e.Type == RecruiterEntity.LoginError.ErrorType.NETWORK_ERROR)
            {
                this.Title = App.Current.LocalizationManager.Localize("login.login_error.network_error.title");
                this.Message = App.Current.LocalizationManager.Localize("login.login_error.network_error.content");
                this.CancelLabel = App.Current.LocalizationManager.Localize("login.login_error.network_error.button");
            }
            else if (e.Type == RecruiterEntity.LoginError.ErrorType.BAD_LOGIN)
            {
                // BAD_LOGIN uses the badlogin_error segment, without the underscore that the enum
                // name carries.
                this.Title = App.Current.LocalizationManager.Localize("login.login_error.badlogin_error.title");
                this.Message = App.Current.LocalizationManager.Localize("login.login_error.badlogin_error.content");
                this.CancelLabel = App.Current.LocalizationManager.Localize("login.login_error.badlogin_error.button");
            }
            else if (e.Type == RecruiterEntity.LoginError.ErrorType.SECURITY_ERROR)
            {
                // The security branch follows the same pattern. A new error type needs its own
                // branch and its three localized strings.
                this.Title = App.Current.LocalizationManager.Localize("login.login_error.security_error.title");
                this.Message = App.Current.LocalizationManager.Localize("login.login_error.security_error.content");
                this.CancelLabel = App.Current.LocalizationManager.Localize("login.login_error.security_error.button");
            }
        }
    }
}
