/*
 * Plays a video into a TextureView hosted by this ViewGroup, acting as the native controller
 * behind a Forms VideoView and as the player behind an Android MediaController. Load creates a
 * fresh MediaPlayer for each source, while the texture's availability callback supplies the
 * Surface; whichever of the two comes second joins the player to the surface, so either order
 * works. OnPrepared marks the player ready, builds the progress runnable and tells the Forms
 * control it can play. Start then begins playback, and the runnable reports the position every 200
 * ms. Destroying the texture releases the player, and OnLayout sizes the texture from the video
 * dimensions and the control's sizing mode.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Eltetec.Common.Presentation.Components;
using Xamarin.Forms;
using Java.IO;
using Android.Views;
using Android.Graphics;
using Android.Runtime;
using Android.Media;
using Xamarin.Forms.Platform.Android;
using AVMedia = Android.Media;
using SizeF = System.Drawing.SizeF;
using FormsSize = Xamarin.Forms.Size;
using Eltetec.Common.Helpers;

namespace Eltetec.Common.Platform.Droid.Presentation.Video
{
    public class NativeVideoView : ViewGroup, MediaPlayer.IOnErrorListener, MediaPlayer.IOnCompletionListener,
        MediaPlayer.IOnPreparedListener, IVideoController, TextureView.ISurfaceTextureListener,
        MediaPlayer.IOnSeekCompleteListener, Android.Widget.MediaController.IMediaPlayerControl
    {
        /// <summary>
        /// Wraps this view's own TextureView; it is created when the surface texture becomes
        /// available and is null before that.
        /// </summary>
        public VideoSurfaceHolder surfaceHolder;
        private TextureView textureView;
        private VideoView formsControl;
        private MediaPlayer mediaPlayer;
        private Android.Widget.MediaController mediaController;
        /// <summary>
        /// Set by OnPrepared and cleared by Load; Start refuses to play while it is false.
        /// </summary>
        private bool prepared = false;
        private string videoPath;
        /// <summary>
        /// Built in OnPrepared; it reports progress and re-posts itself while the player is
        /// playing.
        /// </summary>
        private Java.Lang.Runnable mUpdateRunnable;
        private Surface surface;
        private Android.Net.Uri uriVideo;

        /// <summary>
        /// These forward directly to mediaPlayer, so they need a loaded player; buffering is always
        /// reported as 0.
        /// </summary>
        public int AudioSessionId => mediaPlayer.AudioSessionId;
        public int BufferPercentage => 0;
        public int CurrentPosition => mediaPlayer.CurrentPosition;
        public int Duration => mediaPlayer.Duration;
        public bool IsPlaying => mediaPlayer.IsPlaying;

        /// <summary>
        /// Used by the Xamarin.Android runtime to wrap an existing Java instance; no texture view
        /// or player is set up on this path.
        /// </summary>
        public NativeVideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Only the TextureView is created here; the player waits for Load and the surface waits
        /// for the texture callback.
        /// </summary>
        public NativeVideoView(Context context, VideoView Control) : base(context)
        {
            formsControl = Control;
            prepared = false;

            mediaController = new Android.Widget.MediaController(this.Context);

            textureView = new TextureView(this.Context);
            textureView.SurfaceTextureListener = this;
            AddView(textureView);
        }

        public VideoSurfaceHolder GetSurface()
        {
            return surfaceHolder;
        }

        public bool IsReady()
        {
            return prepared;
        }

        private void PlayerItemDidReachEnd()
        {
            formsControl.VideoFinish();
            formsControl.IsPlaying = false;
        }

        /// <summary>
        /// Returning true marks the error as handled, so MediaPlayer does not go on to call
        /// OnCompletion.
        /// </summary>
        public bool OnError(MediaPlayer mp, MediaError what, int extra)
        {
            Logger.Debug(what.ToString(), true);
            formsControl.SetPlaybackFailed(new VideoView.VideoPlaybackStatus(false, false, true, what.ToString()));
            return true;
        }

        public void OnCompletion(MediaPlayer mp)
        {
            PlayerItemDidReachEnd();
        }

        /// <summary>
        /// tW and tH are the box given to this view; pW and pH are the video size, taken from the
        /// player when one exists and otherwise from the surface holder.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int pW = 0;
            int pH = 0;
            int tW = r - l;
            int tH = b - t;

            if (surfaceHolder != null)
            {
                pW = (int)surfaceHolder.Size.Width;
                pH = (int)surfaceHolder.Size.Height;
            }

            if (mediaPlayer != null)
            {
                pW = mediaPlayer.VideoWidth;
                pH = mediaPlayer.VideoHeight;
            }

            float tR = (float)tW / (float)tH;
            float pR = (float)pW / (float)pH;

            // When no video size is known, the texture fills the incoming box unchanged.
            if ((pW > 0 || pH > 0))
            {
                // FixedHeight keeps the incoming left and top, caps the height at the box and
                // derives the width: a 1920x1080 video in a 1000x400 box becomes 711x400.
                if (formsControl.Sizing == VideoView.VideoSizing.FixedHeight)
                {
                    pH = Math.Min(pH, tH);
                    pW = (int)(pR * pH);

                    r = l + pW;
                    b = t + pH;
                }
                else if (formsControl.Sizing == VideoView.VideoSizing.FixedWidth)
                {
                    // FixedWidth fills the width and centres vertically, cropping when the video
                    // is taller: a 1920x1080 video in a 1000x400 box is 562 high with a top of
                    // -81.
                    pW = tW;
                    pH = (int)(pW / pR);

                    l = 0;
                    t = -(pH - tH) / 2;
                    r = tW;
                    b = t + pH;
                }
                else
                {
                    // Otherwise the whole video is fitted. A box that is relatively narrower than
                    // the video is filled across its width with the video centred vertically; any
                    // other box is filled top to bottom with the video centred horizontally. A
                    // 1920x1080 video in a 1000x400 box becomes 711x400 with a left of 144.
                    if (tR < pR)
                    {
                        pW = tW;
                        pH = (int)(pW / pR);

                        l = 0;
                        t = (tH - pH) / 2;
                    }
                    else
                    {
                        pH = tH;
                        pW = (int)(pR * pH);

                        t = 0;
                        l = (tW - pW) / 2;
                    }

                    r = l + pW;
                    b = t + pH;
                }
            }

            textureView.Layout(l, t, r, b);
        }

        public Xamarin.Forms.ImageSource GenerateThumbImage()
        {
            // Any failure, or a missing frame, makes the method return null.
            try
            {
                MediaMetadataRetriever mediaMetadataRetriever = new AVMedia.MediaMetadataRetriever();
                mediaMetadataRetriever.SetDataSource(videoPath, new Dictionary<string, string>());

                Bitmap bitmap = mediaMetadataRetriever.GetFrameAtTime(0);

                if (bitmap != null)
                {

                    var stream = new MemoryStream();
                    // PNG is lossless, so the quality argument of 0 does not lower the image
                    // quality.
                    bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);
                    byte[] bitmapData = stream.ToArray();

                    // The bytes are copied out once, so each call of the stream factory gets a
                    // fresh stream over the same PNG data.
                    return ImageSource.FromStream(() => new MemoryStream(bitmapData));
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        public void Load(string path)
        {
            // A null path leaves the current player untouched.
            if (path != null)
            {
                videoPath = path;

                if (!path.StartsWith("http", StringComparison.OrdinalIgnoreCase) && !path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    path = "file://" + path;
                }

                // The previous player is stopped, detached from the surface and released before a
                // new one takes its place.
                if (mediaPlayer != null)
                {
                    mediaPlayer.Stop();
                    mediaPlayer.SetSurface(null);
                    mediaPlayer.Release();
                    mediaPlayer = null;
                }

                uriVideo = Android.Net.Uri.Parse(path);
                mediaPlayer = new MediaPlayer();
                // The new player is not prepared until its own OnPrepared.
                prepared = false;

                // If the texture surface is already available it is attached now; otherwise
                // OnSurfaceTextureAvailable attaches it later.
                if (surface != null)
                {
                    mediaPlayer.SetSurface(surface);
                }

                mediaPlayer.SetAudioStreamType(Android.Media.Stream.Music);

                try
                {
                    mediaPlayer.SetDataSource(this.Context, uriVideo);

                    mediaPlayer.PrepareAsync();
                    mediaPlayer.SetOnPreparedListener(this);
                    mediaPlayer.SetOnErrorListener(this);
                    mediaPlayer.SetOnCompletionListener(this);

                    // The Android MediaController is anchored to the texture and drives playback
                    // through this view's IMediaPlayerControl members.
                    mediaController.SetAnchorView(textureView);
                    mediaController.SetMediaPlayer(this);

                    mediaPlayer.SetOnSeekCompleteListener(this);
                }
                catch (Exception e)
                {
                    // An unreadable path or a bad URI is reported as OnError reports a failed clip.
                    formsControl.SetPlaybackFailed(new VideoView.VideoPlaybackStatus(false, false, true, e.Message));
                }
            }
        }

        public void ShowController()
        {
            mediaController.Enabled = true;
            mediaController.Show();
        }

        public void HideController()
        {
            mediaController.Enabled = false;
            mediaController.Hide();
        }

        /// <summary>
        /// Does nothing without a player. A null holder switches rendering back to this view's own
        /// texture; any other holder gets its TextureView used and receives the video size.
        /// </summary>
        public void SetSurface(VideoSurfaceHolder holder)
        {
            if (mediaPlayer != null)
            {
                if (holder == null)
                {
                    mediaController.SetAnchorView(textureView);
                    // This relies on surfaceHolder, which exists only once this view's own texture
                    // has become available.
                    mediaPlayer.SetSurface(new Surface((surfaceHolder.Surface as TextureView).SurfaceTexture));
                }
                else
                {
                    mediaController.SetAnchorView(holder.Surface as TextureView);
                    mediaPlayer.SetSurface(new Surface((holder.Surface as TextureView).SurfaceTexture));

                    holder.Size = new Xamarin.Forms.Size(mediaPlayer.VideoWidth, mediaPlayer.VideoHeight);
                }
            }
        }

        /// <summary>
        /// Runs once the TextureView's texture exists; the Forms control is told the surface is
        /// ready, and a relayout picks up any known video size.
        /// </summary>
        public void OnSurfaceTextureAvailable(SurfaceTexture surfaceTexture, int width, int height)
        {
            surfaceHolder = new VideoSurfaceHolder(textureView);
            surface = new Surface(surfaceTexture);

            if (mediaPlayer != null)
            {
                mediaPlayer.SetSurface(surface);
            }

            formsControl.SurfaceReady();
            RequestLayout();
        }

        /// <summary>
        /// Releases the player together with the texture, so a later Load is needed to play again.
        /// Returning true lets the TextureView release the SurfaceTexture itself.
        /// </summary>
        public bool OnSurfaceTextureDestroyed(SurfaceTexture surface)
        {
            if (mediaPlayer != null)
            {
                mediaPlayer.Stop();
                mediaPlayer.SetSurface(null);
                mediaPlayer.Release();
                mediaPlayer = null;
            }

            return true;
        }

        public void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height)
        {

        }

        public void OnSurfaceTextureUpdated(SurfaceTexture surface)
        {

        }

        /// <summary>
        /// Called asynchronously after PrepareAsync in Load.
        /// </summary>
        public void OnPrepared(MediaPlayer mp)
        {
            prepared = true;

            if (mediaPlayer != null)
            {
                // The position of 100 is in milliseconds.
                mediaPlayer.SeekTo(100);

                // Reports the position in seconds, so 1500 ms becomes 1.5. It re-posts itself
                // every 200 ms only while the player is playing, so pausing or finishing ends the
                // loop after one more report.
                mUpdateRunnable = new Java.Lang.Runnable(() =>
                {
                    if (mediaPlayer != null)
                    {
                        formsControl.VideoPlaybackProgress(mediaPlayer.CurrentPosition / 1000f);
                        if (mediaPlayer.IsPlaying)
                        {
                            PostDelayed(mUpdateRunnable, 200);
                        }
                    }
                });
            }

            if (textureView != null)
            {
                RequestLayout();
                textureView.RequestLayout();
            }

            if (formsControl != null)
            {
                formsControl.SetReadyToPlay();
            }
        }

        public bool CanPause()
        {
            return true;
        }

        public bool CanSeekBackward()
        {
            return true;
        }

        public bool CanSeekForward()
        {
            return true;
        }

        public void Pause()
        {
            if (mediaPlayer != null)
            {
                mediaPlayer.Pause();
                // The progress runnable stops on its next run, once the player reports that it is
                // not playing.
                formsControl.IsPlaying = false;
            }
        }

        /// <summary>
        /// pos is in milliseconds, as MediaController uses; Seek below takes seconds instead.
        /// </summary>
        public void SeekTo(int pos)
        {
            mediaPlayer.SeekTo(pos);
        }

        public void Start()
        {
            // IsReady also ensures that OnPrepared has built mUpdateRunnable before it is posted.
            if (mediaPlayer != null && IsReady())
            {
                mediaPlayer.Start();
                formsControl.IsPlaying = true;
                Post(mUpdateRunnable);
            }
        }

        public float GetDuration()
        {
            // Milliseconds to seconds: 90000 becomes 90.
            return mediaPlayer.Duration / 1000f;
        }

        public void Seek(float time)
        {
            // Seconds to milliseconds: 2.5 becomes 2500.
            mediaPlayer.SeekTo((int)(time * 1000));
        }

        public Xamarin.Forms.Size GetVideoSize()
        {
            // Without a player the size is 0 by 0.
            if (mediaPlayer != null)
            {
                return new Xamarin.Forms.Size(mediaPlayer.VideoWidth, mediaPlayer.VideoHeight);
            }
            else
            {
                return new Xamarin.Forms.Size(0, 0);
            }
        }

        public void OnSeekComplete(MediaPlayer mp)
        {

        }
    }
}
