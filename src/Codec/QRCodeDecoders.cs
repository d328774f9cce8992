/*
 * Decodes a QR code image to text by taking the raw bytes from an inner decoder, reinterpreting
 * them as unsigned and converting them to a string.
 */
using ThoughtWorks.QRCode.Codec.Data;
using ThoughtWorks.QRCode.Codec.Util;

namespace ThoughtWorks.QRCode.Codec  
{
    /// <summary> QRCodeDecoders class
    /// 
    /// </summary>
    public class QRCodeDecoders:QRCodeDecoder
    {
        private QRCodeDecoder decoder = new QRCodeDecoder();

        /// <summary> decode
        /// 
        /// </summary>
        /// <returns> String
        /// </returns>
        public override System.String decode(QRCodeImage qrCodeImage)
        {
            sbyte[] signedBytes = decoder.decodeBytes(qrCodeImage);
            byte[] bytes = new byte[signedBytes.Length];
            // BlockCopy keeps each bit pattern, so sbyte -1 becomes byte 255; Length works as a
            // byte count because both element types are one byte wide.
            System.Buffer.BlockCopy(signedBytes, 0, bytes, 0, bytes.Length);

            return QRCodeUtility.FromUnicodeByteArray(bytes);
        }
    }
}
