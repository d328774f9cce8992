/*
 * Checks that GxCbb renders text as a QR bitmap that decodes back to the same text, both from
 * memory and after saving to a file.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ThoughtWorks.QRCode;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode.Codec.Data;
using Xunit;

public class GxCbbTests
{
    [Fact]
    public void GeneratedImageHasVersionAndScaleAndDecodesBack()
    {
        var gx = new GxCbb();
        gx.GenerateImage("AlphaNumeric", 3, 2, "H", "HELLO 42");
        Bitmap image = gx.GetImage();
        // Version 2 is 25 modules wide, plus a 4-module quiet zone on each side, times scale 3:
        // (25 + 8) * 3 = 99 pixels.
        Assert.Equal((25 + 2 * 4) * 3, image.Width);
        Assert.Equal("HELLO 42", new QRCodeDecoders().decode(new QRCodeImage(image)));
    }

    [Fact]
    public void SavedBmpReplacesFileAndDecodesToUnicode()
    {
        var gx = new GxCbb();
        gx.GenerateImage("Byte", 1, 0, "L", "Grüße, 世界");
        // The temp file already exists, so save must overwrite it.
        string path = Path.GetTempFileName();
        gx.save(path);
        using (var saved = new Bitmap(path))
        {
            // The saved file must be a BMP even though its extension is not .bmp.
            Assert.Equal(ImageFormat.Bmp.Guid, saved.RawFormat.Guid);
            Assert.Equal("Grüße, 世界", new QRCodeDecoders().decode(new QRCodeImage(saved)));
        }
    }
}
