/*
 * Immutable snapshot of a single file's download progress.
 */
namespace Eltetec.Common.DataAccess
{
    using System;

    public class DownloadBytesProgress
    {
        public DownloadBytesProgress(String fileName, int bytesReceived, int totalBytes)
        {
            Filename = fileName;
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
        }

        public int TotalBytes { get; private set; }
        public int BytesReceived { get; private set; }
        public float PercentComplete
        {
            get
            {
                // Gives a fraction from 0 to 1, not a percentage: 250 of 1000 bytes gives 0.25. A
                // TotalBytes of 0 gives NaN or infinity under float division.
                return ((float)BytesReceived / (float)TotalBytes);
            }
        }
        public String Filename { get; private set; }
        public bool IsFinished
        {
            get
            {
                // Counts as finished only when the counts are exactly equal.
                return BytesReceived == TotalBytes;
            }
        }
    }
}
