/*
 * Reads tag metadata from a media file through TagLib and substitutes file-system values when a
 * tag is empty. The file is opened and parsed once, in the constructor, and each property then
 * reads the parsed tag.
 */
namespace Quasario.Client.Media
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	
	using LumenWorks.Framework.IO.Csv;
	using TagLib;

	class MediaFileInfo : IDisposable
	{		
		private FileInfo					m_fileInfo;
		private TagLib.File m_file;
		
		public MediaFileInfo(string file)
		{
			m_fileInfo = new FileInfo(file);
			// Parsing happens here, so an unreadable or unsupported file fails at construction
			// rather than on a later property read.
			m_file = TagLib.File.Create(file);
		}		

		public void Dispose()
		{			
		}

		protected virtual void Dispose(bool disposing)
		{		
		}		
		
		public int Track
		{
			// The tag stores the track as unsigned; an absent track reads as 0.
			get { return (int)m_file.Tag.Track; }			
		}

		public string Title
		{
			get 
			{ 
				string title = m_file.Tag.Title;			
				if (!string.IsNullOrEmpty(title))
				{
					return title;
				}
				// With no title tag, "Track01.mp3" yields "Track01".
				return Path.GetFileNameWithoutExtension(m_fileInfo.Name);
			}
		}

		public string Artist
		{
			get
			{
				string artist = m_file.Tag.FirstPerformer;
				if (!string.IsNullOrEmpty(artist))
				{
					return artist;
				}
				return "Unknown Artist";
			}
		}

		public string Album
		{
			get 
			{ 
				string album = m_file.Tag.Album;
				if (!string.IsNullOrEmpty(album))
				{
					return album;
				}				
				
				// With no album tag, the name of the folder holding the file is used.
				return m_fileInfo.Directory.Name;
			}
		}

		public string Genre
		{
			get
			{
				string genre = m_file.Tag.FirstGenre;
				if (!string.IsNullOrEmpty(genre))
				{
					return genre;
				}
				return "";
			}
		}
		
		public byte[] ImageBytes
		{
			get
			{
				if(m_file.Tag.Pictures.Length > 0)
				{
					// Only the first embedded picture is returned; null means the file has none.
					return m_file.Tag.Pictures[0].Data.Data;
				}				
				return null;
			}
		}		
	}	
}
