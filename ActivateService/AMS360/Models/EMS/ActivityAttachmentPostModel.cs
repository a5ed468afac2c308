/*
 * Carries one activity attachment: the raw bytes in Data with their size and a compressed flag,
 * plus names, document type and comments.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class ActivityAttachmentPostModel
    {
        public string StorageOption { get; set;  }
        public string Comments { get; set; }
        public string Description { get; set; }
        public string SourceFileName { get; set; }
        public string AgencyDocumentType { get; set; }
        public int FileSizeinBytes { get; set; }
        public bool Compressed { get; set; }
        /// <summary>
        /// Json.NET writes a byte array as a base64 string.
        /// </summary>
        public byte[] Data { get; set; }
    }
}
