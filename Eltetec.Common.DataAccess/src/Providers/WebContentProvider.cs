/*
 * Remote provider that does its HTTP work through one HttpClient per instance. It can fetch text,
 * stream a download into a file and upload a file as a multipart form. The fetch and download
 * paths throw HttpRequestException on a non-success status; the upload returns the response
 * without checking it. Reachability checking is not implemented.
 */
namespace Eltetec.Common.DataAccess.Providers
{
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;
    using Eltetec.Common.Helpers;
    using Eltetec.Common.Helpers.File;
    using Entities;

    public class WebContentProvider : RemoteDataProvider
    {

        protected HttpClient client;
        public WebContentProvider()
        {
            client = new HttpClient();
            // The response buffer limit is 10,000,000 bytes. Larger buffered responses fail;
            // downloads to a file are not buffered.
            client.MaxResponseContentBufferSize = 10000000;
        }

        public async Task<string> FetchWebString(string url)
        {
            HttpResponseMessage response = await client.GetAsync(url);
            // A non-success status throws before the body is read.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public async Task DownloadFileAsync(string url, string localFilePath, float timeout = float.MaxValue)
        {
            // CancellationTokenSource with a TimeSpan accepts at most Int32.MaxValue milliseconds.
            // So a timeout of about 2,147,483 seconds or more, including the default
            // float.MaxValue, gets a source that never cancels. A timeout of 30 cancels after 30
            // seconds.
            CancellationTokenSource cancelSource = timeout >= Int32.MaxValue / 1000f ? new CancellationTokenSource() : new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
            CancellationToken ct = cancelSource.Token;

            // The body is streamed to the file, so the buffer limit does not apply, and the
            // timeout covers its copy too. An error status throws before the file is touched.
            HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, ct);
            response.EnsureSuccessStatusCode();
            Stream stream = await response.Content.ReadAsStreamAsync();

            using (Stream fileStream = FileManagement.Create(localFilePath))
            {
                // Copies in 81920-byte blocks under the same token, so the timeout also limits the
                // copy.
                await stream.CopyToAsync(fileStream, 81920, ct);
            }
        }
        public async Task<HttpResponseMessage> UploadFileAsync(string url, string localFilePath, float timeout = float.MaxValue)
        {
            HttpResponseMessage response = null;
            // Uses the same cap rule as DownloadFileAsync.
            CancellationTokenSource cancelSource = timeout >= Int32.MaxValue / 1000f ? new CancellationTokenSource() : new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
            CancellationToken ct = cancelSource.Token;


            MultipartFormDataContent form = new MultipartFormDataContent();

            using (Stream fileStream = FileManagement.Open(localFilePath, FileMode.Open))
            {
                StreamContent content = new StreamContent(fileStream);
                // The form field is named "file" and the file name sent is the local path exactly
                // as given.
                form.Add(content, "file", localFilePath);
                // The post runs inside the using block so the file stays open until the body has
                // been sent.
                response = await client.PostAsync(url, form, ct);
            }

            return response;
        }

        public async Task<string> FetchContent(string url)
        {
            return await this.FetchWebString(url);
        }

        public override Task<bool> CheckReachability()
        {
            // When RemoteReachabilityService polls this provider, each of these exceptions is
            // logged and polling goes on.
            throw new NotImplementedException();
        }
    }
}
