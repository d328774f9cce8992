using ThoughtWorks.QRCode.Codec.Data;
using ThoughtWorks.QRCode.Codec.Util;

namespace ThoughtWorks.QRCode.Codec  
{
    /// <summary> QRCodeDecoders class
    /// 
    /// </summary>
    public class QRCodeDecoders:QRCodeDecoder
    {
        /// <summary>
        /// Decoding is delegated to a separate base-class instance, not to base.decode.
        /// </summary>
        private QRCodeDecoder decoder = new QRCodeDecoder();

        /// <summary> decode
        /// 
        /// </summary>
        /// <returns> String
        /// </returns>
        public override System.String decode(QRCodeImage qrCodeImage)
        {
            sbyte[] temp = decoder.decodeBytes(qrCodeImage);
            byte[] temp2 = new byte[temp.Length];
            // BlockCopy works on raw bytes, so each sbyte keeps its bit pattern: -1 becomes 255.
            // An empty result gives an empty copy.
            System.Buffer.BlockCopy(temp, 0, temp2, 0, temp2.Length);

            return QRCodeUtility.FromUnicodeByteArray(temp2);
        }
    }
}
