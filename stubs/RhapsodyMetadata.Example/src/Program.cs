// Example of 034's Rhapsody metadata client (Quasario.Rhapsody.Metadata): it points the client's Url at a metadata
// service (here the stand-in, RhapsodyMetadata.exe), asks for a genre with the synchronous getGenre, then for the
// genre's top artists through getTopArtistsForGenreAsync and its getTopArtistsForGenreCompleted event, and prints both.
//   mono RhapsodyExample.exe [service url] [genre id]
using System;
using System.IO;
using System.Threading;
using Quasario.Rhapsody.Metadata;

namespace RhapsodyExample
{
	public static class Program
	{
		private const string DeveloperKey = "example";
		private const string CobrandId = "";

		public static int Main(string[] args)
		{
			return Run(args.Length > 0 ? args[0] : "http://127.0.0.1:5090/", args.Length > 1 ? args[1] : "g.rock", Console.Out);
		}

		public static int Run(string url, string genreId, TextWriter output)
		{
			RhapsodyDirectMetadataAxisAdapterService service = new RhapsodyDirectMetadataAxisAdapterService();
			service.Url = url;
			try
			{
				GenreMetadata genre = service.getGenre(genreId, CobrandId, 0, DeveloperKey);
				output.WriteLine("Genre {0}: {1}", genre.genreId, genre.name);
			}
			catch (Exception e)
			{
				output.WriteLine("getGenre failed: {0}", e.Message);
				return 1;
			}

			getTopArtistsForGenreCompletedEventArgs answer = null;
			ManualResetEvent done = new ManualResetEvent(false);
			service.getTopArtistsForGenreCompleted += delegate(object sender, getTopArtistsForGenreCompletedEventArgs e)
			{
				answer = e;
				done.Set();
			};
			service.getTopArtistsForGenreAsync(genreId, 0, 10, CobrandId, 0, DeveloperKey);
			if (!done.WaitOne(30000))
			{
				output.WriteLine("getTopArtistsForGenre: no answer");
				return 1;
			}
			if (answer.Error != null)
			{
				output.WriteLine("getTopArtistsForGenre failed: {0}", answer.Error.Message);
				return 1;
			}
			LiteArtistMetadata[] artists = answer.Result.artists ?? new LiteArtistMetadata[0];
			output.WriteLine("Top artists for {0} ({1}):", genreId, artists.Length);
			for (int i = 0; i < artists.Length; i++)
				output.WriteLine("  {0}. {1} ({2})", i + 1, artists[i].name, artists[i].artistId);
			return 0;
		}
	}
}
