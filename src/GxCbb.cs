/*
 * Encodes text as a QR code image and keeps it in one field, from which callers take copies or
 * write a BMP file. GenerateImage must run first, since GetImage and save read that field, and
 * each new run disposes the image it replaces.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;

namespace ThoughtWorks.QRCode
{
    public class GxCbb
    {
        /// <summary>
        /// Latest encoded image; null until GenerateImage finishes an encode.
        /// </summary>
        Image image;
        public GxCbb()
        {
            
        }

        public void GenerateImage(String encoding, int scale, int version, String errorCorrect, String data)
        {
            QRCodeEncoder encoder = new QRCodeEncoder();

            // An unmatched encoding name leaves the encoder's default mode in place.
            if (encoding == "Byte") {
                encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE; 
            } else if (encoding == "AlphaNumeric") {
                encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC; 
            } else if (encoding == "Numeric") {
                encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC; 
            }

            // A rejected scale shows a message and returns before encoding, so the stored image
            // stays as it was.
            try {
                encoder.QRCodeScale = scale;
            } catch (Exception) {
                MessageBox.Show("Invalid size!");
                return;
            }

            // A rejected version only shows a message, and encoding still goes ahead.
            try {
                encoder.QRCodeVersion = version;
            } catch (Exception) {
                MessageBox.Show("Invalid version !");
            }
            if (errorCorrect == "L") encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
            else if (errorCorrect == "M") encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            else if (errorCorrect == "Q") encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;
            else if (errorCorrect == "H") encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
            // The old image is disposed only after Encode returns, so if encoding throws, the
            // stored image is kept.
            Image previous = image;
            image = encoder.Encode(data);
            if (previous != null) previous.Dispose();
        }

	    public Bitmap GetImage()
	    {
		    // Returns a separate copy, so disposing it leaves the stored image usable.
		    return new Bitmap(image);
	    }

        public void save(string path)
        {
            // The file is written in BMP format whatever extension the path has.
            File.Delete(path);
            image.Save(path, ImageFormat.Bmp);
        }
    }
}
