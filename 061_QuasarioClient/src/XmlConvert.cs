/*
 * Static helpers that turn XML node text into strings, integers, booleans and images, encode
 * images as base64 JPEG text, and load XML strings into documents with external resolution
 * disabled. Missing nodes map to defaults instead of exceptions: an empty string, -1, false or
 * null. ToImage(XmlNode) and CreateDocument deal with bad input in different ways, the first
 * returning null and the second throwing with the XML text included.
 */
using System;
using System.Drawing;
using System.Xml;
using System.IO;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for XmlConvert.
	/// </summary>
	public class XmlConvert
   {
      #region Member attributes

      private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      #endregion

		#region Public static methods

		public static string ToText(XmlNode node)
		{
         if (node != null)
         {
            // Text is trimmed, so surrounding whitespace never reaches the number and boolean
            // parsers.
            return node.InnerText.Trim();
         }
         return "";
		}

		public static int ToInt32(XmlNode node)
		{
         try
         {
            string text = ToText(node);
            if (text.Length > 0)
            {
               // "42" gives 42 and "abc" gives -1 through the caught FormatException. Text too
               // large for an int throws OverflowException, which is not caught.
               return Convert.ToInt32(text);
            }
         }
         catch (System.FormatException) {}
         return -1;
		}

		public static bool ToBoolean(XmlNode node)
		{
         try
         {
            string text = ToText(node);
            // "1" and "0" are checked first, then "true" or "false" in any case; any other text
            // yields false.
            if (text == "1") return true;
            if (text == "0") return false;
            if (text.Length > 0) return Convert.ToBoolean(text);
         }
         catch (System.FormatException) {}
         return false;
		}

		public static Image ToImage(XmlNode node)
		{
         try
         {
            string text = ToText(node);
            // Any failure, such as invalid base64 or bytes that are not an image, is caught and
            // yields null.
            return ToImage(text);
         }
         catch (Exception) {}
         return null;
		}

      public static Image ToImage(string text)
      {
         Image image = null;
         if (text.Length > 0)
         {
            byte[] base64 = Convert.FromBase64String(text);
            using (MemoryStream ms = new MemoryStream(base64))
            {
               // Pixels are copied into a fresh bitmap because a Bitmap loaded from a stream needs
               // that stream kept open, and this stream is disposed on return.
               using (Image tmpImage = new Bitmap(ms))
               {
                  // since this is a Bitmap (from above), transferring the image should
                  // be straight forward
                  image = new Bitmap(tmpImage.Width, tmpImage.Height);
                  using (Graphics graphics = Graphics.FromImage(image))
                     graphics.DrawImage(tmpImage, 0, 0, tmpImage.Width, tmpImage.Height);
               }
            }
         }
         return image;
      }

		public static string ToBase64(Image image)
		{
         string text = "";
			if (image != null)
			{
               using (MemoryStream ms = new MemoryStream())
               {
				   // JPEG encoding is lossy and drops transparency, so an image does not
				   // round-trip exactly through ToImage.
				   image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
				   //Now the stream is at the end, so we need to reset it
				   //to show the buffer from the start. Notice 
				   //that is Length is an integer property.
				   int numberBytesInImage = Convert.ToInt32(ms.Length);
				   byte[] imageBytes = new byte[numberBytesInImage];
				   // Saving left the position at the end, so it is reset before the bytes are
				   // read.
				   ms.Position = 0;
				   ms.Read(imageBytes, 0, numberBytesInImage);
				   text = Convert.ToBase64String(imageBytes);
			   }
			}
         return text;
		}

      public static XmlDocument CreateDocument(string xml)
      {
         // Null or empty input returns null rather than throwing, and callers such as DirectorInfo
         // check for it.
         if ((xml == null) || (xml.Length == 0))
         {
            return null;
         }
         XmlDocument doc = new XmlDocument();
         doc.XmlResolver = null;
         try
         {
            doc.LoadXml(xml);
            return doc;
         }
         catch (XmlException xmlException)
         {
            // Malformed XML is rethrown as a general Exception whose message carries the whole XML
            // text, with the parser error as its inner exception.
            throw new Exception("XML Parsing Error. XML follows:\r\n" + xml, xmlException);
         }
      }

		#endregion
   }
}
