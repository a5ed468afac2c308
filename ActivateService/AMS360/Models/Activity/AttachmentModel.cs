/*
 * Holds an attachment's source file name, numeric id and description.
 */
namespace Telverel.Activate.Service.AMS360.Models.Activity
{
    public class AttachmentModel
    {
        public string SourceFileName {get; set;}
        public int Id {get; set;}
        public string Description {get; set;}
    }
}
