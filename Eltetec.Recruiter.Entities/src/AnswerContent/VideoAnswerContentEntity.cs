namespace Eltetec.Recruiter.Entities.AnswerContent
{
    /// <summary>
    /// VideoUrl is the remote address, or the local file once cached; Size is in bytes.
    /// </summary>
    public class VideoAnswerContentEntity : AnswerContentEntity
    {
        public string VideoUrl { get; set; }
        public int Size { get; set; }

        public VideoAnswerContentEntity(string videoUrl, int size)
        {
            VideoUrl = videoUrl;
            Size = size;
        }
    }
}
