/*
 * Reads an uploaded file's whole input stream into a byte array, the form Product.Photo stores, by
 * copying it through a memory stream.
 */
using System.IO;
using System.Web;

namespace WebStore.Web.App.Utility.Extensions
{
    public static class HttpPostedFileBaseExtensions
    {
        public static byte[] ToBytes(this HttpPostedFileBase file)
        {
            using (var stream = new MemoryStream())
            {
                file.InputStream.CopyTo(stream);
                return stream.ToArray();
            }
        }
    }
}
