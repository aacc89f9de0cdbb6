using System;
using System.Linq;
using System.Web;

namespace EADWebTeacherFacilitationSystem
{
    // The extension an uploaded assignment file is stored under: a document or image type, never one the server runs.
    public static class AttachmentExtension
    {
        static readonly string[] Allowed = { "pdf", "txt", "doc", "docx", "xls", "xlsx", "ppt", "pptx", "zip", "jpeg", "jpg", "png", "gif" };

        // the allowed extension of the type the browser sent, or "" when there is none
        public static string FromContentType(string contentType)
        {
            string type = (contentType ?? "").Split(';')[0].Trim();
            return Allowed.FirstOrDefault(x => MimeMapping.GetMimeMapping("file." + x).Equals(type, StringComparison.OrdinalIgnoreCase)) ?? "";
        }

        // the name of a user's i-th uploaded file in an assignment folder, {id}.{ext} then {id}-{i}.{ext}
        // (Student/GetFile finds the first by {id}.*); a type without an allowed extension is refused with 400
        public static string FileName(int userID, int i, string contentType)
        {
            string extension = FromContentType(contentType);
            if (extension.Length == 0)
            {
                throw new HttpException(400, "Invalid content type");
            }
            return userID + (i == 0 ? "" : "-" + i) + "." + extension;
        }
    }
}
