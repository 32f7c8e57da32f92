/*
 * Grows or shrinks a view when its trigger fires, then re-tints it. With Focused true the view
 * scales to 1.4 over 200 ms and gets one tint; otherwise it scales back to 1 and gets another. The
 * image is reloaded after the tint changes.
 */
using FFImageLoading.Work;
using System;
using System.Linq;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace Eltetec.Recruiter.Presentation.Content
{
    public class CircleFocusTriggerAction : TriggerAction<View>
    {
        /// <summary>
        /// Picks which branch Invoke runs: the enlarged, focused look or the normal-size look.
        /// </summary>
        public bool Focused { get; set; }

        protected override async void Invoke(View sender)
        {
            // Any exception is swallowed, such as a sender that is not a CachedImage or has no
            // TintTransformation.
            try
            {
                if (Focused)
                {
                    // The scale is awaited, so the tint only changes after the animation ends.
                    await sender.ScaleTo(1.4f, 200);

                    (((sender as CachedImage).Transformations.First(arg => arg is TintTransformation)) as TintTransformation).HexColor = "#7888a9";

                    (sender as CachedImage).ReloadImage();
                }
                else
                {
                    await sender.ScaleTo(1, 200);

                    (((sender as CachedImage).Transformations.First(arg => arg is TintTransformation)) as TintTransformation).HexColor = "#b0bace";

                    (sender as CachedImage).ReloadImage();
                }
            }
            catch { }
        }
    }
}
