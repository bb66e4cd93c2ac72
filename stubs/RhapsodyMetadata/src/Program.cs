// Stands in for the Rhapsody metadata web service (urn:rhapsodydirectmetadata), which can't be had here.
// A console program listening on http://127.0.0.1:<port>/ (5090 by default); it reads the RPC/encoded SOAP request
// of 034's RhapsodyDirectMetadataAxisAdapterService and answers getGenre and getTopArtistsForGenre from the catalogue
// in rhapsody-catalogue.xml beside it. Any other operation, or a genre the catalogue lacks, gets a SOAP fault.
// It checks no developer key and no rights filter.
//   mono RhapsodyMetadata.exe [port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace RhapsodyMetadata
{
	public static class Program
	{
		private const string Ns = "urn:rhapsodydirectmetadata";
		private const string SoapEnv = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string SoapEnc = "http://schemas.xmlsoap.org/soap/encoding/";
		private const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
		private const string Xsd = "http://www.w3.org/2001/XMLSchema";

		private static readonly XmlDocument s_catalogue = new XmlDocument();

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 5090;
			s_catalogue.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rhapsody-catalogue.xml"));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Rhapsody metadata stand-in on http://127.0.0.1:{0}/", port);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try { Answer(context); }
				catch (Exception e) { Console.WriteLine(e); context.Response.Abort(); }
			}
		}

		private static void Answer(HttpListenerContext context)
		{
			XmlDocument request = new XmlDocument();
			request.Load(context.Request.InputStream);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("soap", SoapEnv);
			XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*[1]", ns);
			string operation = call.LocalName;
			Dictionary<string, string> args = new Dictionary<string, string>();
			foreach (XmlNode node in call.ChildNodes)
				if (node is XmlElement)
					args[node.LocalName] = node.InnerText;

			XmlElement genre = null;
			foreach (XmlElement g in s_catalogue.SelectNodes("/catalogue/genre"))
				if (args.ContainsKey("genreId") && g.GetAttribute("id") == args["genreId"])
					genre = g;
			string fault = null;
			if (operation != "getGenre" && operation != "getTopArtistsForGenre")
				fault = "The stand-in does not serve " + operation;
			else if (genre == null)
				fault = "No genre " + (args.ContainsKey("genreId") ? args["genreId"] : "given");

			StringBuilder text = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(text, settings))
			{
				w.WriteStartElement("soapenv", "Envelope", SoapEnv);
				w.WriteAttributeString("xmlns", "soapenc", null, SoapEnc);
				w.WriteAttributeString("xmlns", "xsi", null, Xsi);
				w.WriteAttributeString("xmlns", "xsd", null, Xsd);
				w.WriteAttributeString("xmlns", "ns", null, Ns);
				w.WriteStartElement("Body", SoapEnv);
				if (fault != null)
				{
					w.WriteStartElement("Fault", SoapEnv);
					w.WriteElementString("faultcode", "soapenv:Server");
					w.WriteElementString("faultstring", fault);
					w.WriteEndElement();
					Console.WriteLine("{0}: fault: {1}", operation, fault);
				}
				else
				{
					w.WriteAttributeString("encodingStyle", SoapEnv, SoapEnc);
					w.WriteStartElement(operation + "Response", Ns);
					w.WriteStartElement(operation + "Return");
					if (operation == "getGenre")
					{
						Type(w, "ns:GenreMetadata");
						Value(w, "genreId", genre.GetAttribute("id"));
						Value(w, "name", genre.GetAttribute("name"));
						Console.WriteLine("getGenre {0}: {1}", genre.GetAttribute("id"), genre.GetAttribute("name"));
					}
					else
					{
						// Chart positions start (counted from 0) up to, not including, end.
						XmlNodeList all = genre.SelectNodes("artist");
						int start = Math.Max(0, int.Parse(args["start"])), end = Math.Min(all.Count, int.Parse(args["end"]));
						int count = Math.Max(0, end - start);
						Type(w, "ns:LiteArtistMetadataList");
						w.WriteStartElement("artists");
						Type(w, "soapenc:Array");
						w.WriteAttributeString("arrayType", SoapEnc, "ns:LiteArtistMetadata[" + count + "]");
						for (int i = start; i < end; i++)
						{
							XmlElement artist = (XmlElement)all[i];
							w.WriteStartElement("item");
							Type(w, "ns:LiteArtistMetadata");
							Value(w, "artistId", artist.GetAttribute("id"));
							Value(w, "name", artist.GetAttribute("name"));
							w.WriteEndElement();
						}
						w.WriteEndElement();
						Console.WriteLine("getTopArtistsForGenre {0} [{1}, {2}): {3} artists", genre.GetAttribute("id"), start, end, count);
					}
					w.WriteEndElement();
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
			}
			byte[] bytes = Encoding.UTF8.GetBytes(text.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\""));
			context.Response.StatusCode = fault != null ? 500 : 200;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private static void Type(XmlWriter w, string type)
		{
			w.WriteAttributeString("type", Xsi, type);
		}

		private static void Value(XmlWriter w, string name, string value)
		{
			w.WriteStartElement(name);
			Type(w, "xsd:string");
			w.WriteString(value);
			w.WriteEndElement();
		}
	}
}
