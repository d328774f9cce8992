// Stand-in for the classes of the outside QR codec library that this library calls; it hands
// encoding on to Net.Codecrete.QrCodeGenerator and decoding on to ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Net.Codecrete.QrCodeGenerator;
using ThoughtWorks.QRCode.Codec.Data;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { BYTE, ALPHA_NUMERIC, NUMERIC }
        // In the order of QrCode.Ecc: Low, Medium, Quartile, High.
        public enum ERROR_CORRECTION { L, M, Q, H }

        int scale = 4, version;
        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        public int QRCodeScale
        {
            get { return scale; }
            set { if (value < 1) throw new ArgumentOutOfRangeException(nameof(value)); scale = value; }
        }

        /// <summary>0 takes the smallest version that holds the data; 1-40 fix it.</summary>
        public int QRCodeVersion
        {
            get { return version; }
            set { if (value < 0 || value > 40) throw new ArgumentOutOfRangeException(nameof(value)); version = value; }
        }

        public Bitmap Encode(string content)
        {
            DataSegmentMode[] modes = { DataSegmentMode.Binary, DataSegmentMode.Alphanumeric, DataSegmentMode.Numeric };
            var segment = DataSegment.MakeSegment(modes[(int)QRCodeEncodeMode], new ArraySegment<byte>(Encoding.UTF8.GetBytes(content)));
            QrCode code = QrCode.EncodeSegments(new List<DataSegment> { segment }, (QrCode.Ecc)QRCodeErrorCorrect,
                version == 0 ? 1 : version, version == 0 ? 40 : version, false);
            return new Bitmap(new MemoryStream(code.ToBmpBitmap(4, scale)));
        }
    }

    public class QRCodeDecoder
    {
        /// <summary>The code's bytes as ISO-8859-1 text, the QR default.</summary>
        public virtual string decode(QRCodeImage qrCodeImage) { return read(qrCodeImage); }

        public sbyte[] decodeBytes(QRCodeImage qrCodeImage)
        {
            return Array.ConvertAll(Encoding.GetEncoding("ISO-8859-1").GetBytes(read(qrCodeImage)), b => (sbyte)b);
        }

        static string read(QRCodeImage qrCodeImage)
        {
            var source = new BinaryBitmap(new HybridBinarizer(new BitmapLuminanceSource(qrCodeImage.Bitmap)));
            var hints = new Dictionary<DecodeHintType, object> { { DecodeHintType.CHARACTER_SET, "ISO-8859-1" } };
            Result result = new QRCodeReader().decode(source, hints);
            if (result == null)
            {
                // The plain detector misses codes at one pixel a module.
                hints[DecodeHintType.PURE_BARCODE] = true;
                result = new QRCodeReader().decode(source, hints);
            }
            if (result == null) throw new ArgumentException("No QR code found.");
            return result.Text;
        }
    }
}

namespace ThoughtWorks.QRCode.Codec.Data
{
    public class QRCodeImage
    {
        public QRCodeImage(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}

namespace ThoughtWorks.QRCode.Codec.Util
{
    public class QRCodeUtility
    {
        public static string FromUnicodeByteArray(byte[] bytes) { return Encoding.UTF8.GetString(bytes); }
    }
}
