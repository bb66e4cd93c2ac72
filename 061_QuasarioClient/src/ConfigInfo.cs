/*
 * Plain data holders for driver configuration metadata, filled and read by other code, with no
 * logic beyond name display and proxy-type derivation. ProxyConfigInfo and ProtocolConfigInfo
 * extend the shared ConfigInfo fields, while DriverSearchResult carries a flat copy of similar
 * fields for one search row.
 */
namespace Quasario.Client
{
	using System;
	using System.Collections.Specialized;
	using System.Collections;
	using System.IO;

	public class ConfigInfo 
	{		
		public string				Name;
		public int					Version;
		public string				Model;
		public string				Manfacturer;
		public string				Path;
		
		public string				Creator;
		public string				CreatedDate;
		public string				ModifiedDate;
		public StringCollection		Categories;
		public string				SmallImagePath;
		public string				LargeImagePath;
		public string				AssemblyName;
		public string Confidence;
		public string Controllability;
		public string Documentation;
		public string IsCertified;

		public StringCollection RFNetworks;

		public override string ToString()
		{
			// List and combo controls that call ToString show the driver by Name.
			return Name;
		}
	}

	public class ProxyConfigInfo : ConfigInfo
	{
		public virtual string ProxyType
		{
			// The proxy type is the file name of Path without folder or extension, so a Path of
			// "drivers\relay.c4i" gives "relay".
			get { return System.IO.Path.GetFileNameWithoutExtension(Path); }
		}
	}

	public class ProxyRef
	{		
		public int BindingID		= 0;
		public string ProxyName		= "";
		public string DisplayName	= "";		
		public string SmImagePath	= "";
		public string LgImagePath	= "";
	}

	public class ProtocolConfigInfo : ConfigInfo
	{
		/// <summary>
		/// Untyped list; callers must cast each element when reading it.
		/// </summary>
		public ArrayList Proxies;
	}

	public class ComboConfigInfo : ConfigInfo
	{
	}

	// This class holds the data need for the DriverSearchForm.
	public class DriverSearchResult 
	{
		public string Filename;
		public string Proxy;
		public string Name;
		public string Model;
		public string Manfacturer;
		public string Creator;
		public string CreatedDate;
		public string ModifiedDate;
		public string Confidence;
		public string Controllability;
		public string Documentation;
		public string IsCertified;
	}
}
