/*
 * Stores a set of X.509 certificates, keyed by each certificate's simple name, in certcache.xml
 * under the application data folder. Save writes each certificate as a base64 Certificate element,
 * and Load rebuilds the dictionary from that file.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Xml;

namespace Quasario.Client
{
	public class ControllerCertCache : Dictionary<string, X509Certificate2>
	{
		public static ControllerCertCache Load()
		{
			ControllerCertCache list = new ControllerCertCache();
			string certPath = Path.Combine(Quasario.Client.FileManager.AppDataPath, "certcache.xml");
			FileInfo fi = new FileInfo(certPath);
			// A missing cache file gives an empty dictionary rather than an error.
			if (fi.Exists == true)
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.XmlResolver = null;
				FileStream fs = fi.OpenRead();
				XmlTextReader reader = new XmlTextReader(fs);
				// With DTD processing prohibited, a cache file that contains a DTD makes Load
				// throw instead of loading.
				reader.DtdProcessing = DtdProcessing.Prohibit;
				reader.XmlResolver = null;
				xDoc.Load(reader);
				fs.Close();
				foreach (XmlNode cert in xDoc.SelectNodes("/ControllerCertCache/Certificate"))
				{
					X509Certificate2 xCert = new X509Certificate2(Convert.FromBase64String(cert.InnerText));
					if (xCert != null)
					{
						// Because entries are keyed by simple name, two certificates with the same
						// name collapse to whichever comes last in the file.
						list[xCert.GetNameInfo(X509NameType.SimpleName, false)] = xCert;
					}
				}
			}
			return list;
		}

		public static void Save(ControllerCertCache list)
		{
			XmlDocument xDoc = new XmlDocument();

			XmlNode root = xDoc.CreateElement("ControllerCertCache");
			foreach (X509Certificate2 cert in list.Values)
			{
				XmlNode xCert = xDoc.CreateElement("Certificate");
				xCert.InnerText = Convert.ToBase64String(cert.Export(X509ContentType.Cert));
				root.AppendChild(xCert);
			}
			xDoc.AppendChild(root);

			string certPath = Path.Combine(Quasario.Client.FileManager.AppDataPath, "certcache.xml");
			FileInfo certFile = new FileInfo(certPath);
			// FileMode.Create truncates any existing cache, so a completed Save leaves only the
			// dictionary's current values in the file.
			FileStream fs = certFile.Open(FileMode.Create, FileAccess.Write);
			xDoc.Save(fs);
			fs.Close();
		}
	}
}
