/*
 * Describes an uploaded attachment; the internal subclass adds the temporary file path, which
 * starts null rather than empty.
 */
namespace CMSWeb._Code.Models
{
    public class AttachmentUploadDone
    {
        public string id = "";
        public string filename = ""; 
        public string attachmentPath = "";
        public string attachmentSize = "";
    }

    public class AttachmentUploadDoneInternal : AttachmentUploadDone
    {
        public string internal_tempFilePath = null;
    }
}
