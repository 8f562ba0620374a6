/*
 * Converts images to and from Base64 text of their encoded bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Fensanix.Foundation.Convertors;

public class SystemDrawingImageConvertor : IConvertor
{
    public Type ObjectType => typeof(Image);

    public object ConvertStringToObject(string stringRepresentation)
    {
        Validate.IsNotNull(stringRepresentation, "stringRepresentationImage");
        // The MemoryStream is left open because the returned image may still read from it.
        return Image.FromStream(new MemoryStream(Convert.FromBase64String(stringRepresentation)));
    }

    public string ConvertObjectToString(object obj)
    {
        Validate.IsNotNull(obj, "Image");
        Validate.IsOfType(obj, "Image", typeof(Image));
        Image image = (Image)obj;
        MemoryStream memoryStream = new MemoryStream();
        // In-memory bitmaps report MemoryBmp, which has no encoder, so they are saved as PNG;
        // other images keep their loaded format.
        ImageFormat format = image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : image.RawFormat;
        image.Save(memoryStream, format);
        return Convert.ToBase64String(memoryStream.ToArray());
    }
}
