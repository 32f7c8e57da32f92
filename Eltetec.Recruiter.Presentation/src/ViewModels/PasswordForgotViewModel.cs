/*
 * Holds the email for the password-forgot page; its send command only pops the current page from
 * the navigation stack.
 */
using System;
using Eltetec.Common.Presentation.ViewModels;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class PasswordForgotViewModel : ViewModel
    {
        public PasswordForgotViewModel(INavigation navigation, String email) : base(navigation)
        {
            Email = email;
            SendEmailForgotCommand = new Command(SendEmailForgot);
        }

        public string Email { get; set; }

        public Command SendEmailForgotCommand { get; private set; }

        void SendEmailForgot(object obj)
        {
            Navigation.PopAsync();
        }
    }
}
