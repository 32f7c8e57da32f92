/*
 * Detaches this view from its parent layout on a "HidePopup" message or a Close call, then stops
 * listening and sends "PopupHidden" with itself.
 */
using System;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.Content
{
    public partial class BulletinContentView : ContentView
    {
        public BulletinContentView()
        {
            InitializeComponent();

            MessagingCenter.Instance.Subscribe(this, "HidePopup", (Application obj) =>
            {
                Close(this, EventArgs.Empty);
            });
        }

        public void Close(object sender, EventArgs e)
        {
            // If Parent is not a Layout<View>, the cast gives null and the catch swallows the
            // error, so unsubscribing and notifying still run.
            try
            {
                (Parent as Layout<View>).Children.Remove(this);
            }
            catch { }

            MessagingCenter.Instance.Unsubscribe<Application>(this, "HidePopup");
            // Sent after removal, so receivers get a view already detached.
            MessagingCenter.Instance.Send<Application, ContentView>(Application.Current, "PopupHidden", this);
        }
    }
}
