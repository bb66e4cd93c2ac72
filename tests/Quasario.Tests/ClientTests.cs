using System;
using System.IO;
using System.Text;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	[Collection("C4System")]
	public class ClientTests
	{
		public ClientTests()
		{
			PluginTestBase.Initialize();
		}

		// Framing and reply parsing of Controller, through C4System's connect: the system password is
		// checked, the version and the item tree are read from the replies; AddUser sends the password
		// as Base64 of crypt("4J", password) and reads the new user's id.
		[Fact]
		public void ConnectReadsTheProjectAndAddUserSendsTheHash()
		{
			using (LoopbackListener director = new LoopbackListener())
			{
				director.Replies["AuthenticatePassword"] = "<success/>";
				director.Replies["GetVersionInfo"] = "<versions><version name=\"Director\" version=\"2.1.0.5\"/></versions>";
				director.Replies["GetItems"] = "<systemitems><item><id>1</id><name>Home</name><type>1</type><subitems>"
					+ "<item><id>2</id><name>Site</name><type>2</type></item></subitems></item></systemitems>";
				director.Replies["AddUser"] = "<user_id>7</user_id>";

				Assert.True(C4System.Instance.ConnectToController("127.0.0.1", director.Port, null, false, "pw1"));
				try
				{
					Assert.Contains(">pw1</param>", director.Request("AuthenticatePassword"));
					Assert.Equal("Home", C4System.Instance.SystemRoot.Name);
					Assert.Equal("Site", C4System.Instance.ItemManager.ItemFromID(2).Name);
					Assert.Equal(0, new ControllerVersion("2.1.0.5").CompareTo(C4System.Instance.ControllerVersion));

					User user = new User();
					user.Login = "anne";
					user.Password = "secret";
					AccessControlManager.AddUser(user);
					Assert.Equal(7u, user.Id);
					string hash = Convert.ToBase64String(Encoding.UTF8.GetBytes("4JhfIOYJC6OaE"));
					Assert.Contains(">" + hash + "</param>", director.Request("AddUser"));
				}
				finally
				{
					C4System.Instance.Disconnect();
				}
			}
		}

		// A wrong system password: the controller's reason comes back as a SecurityException.
		[Fact]
		public void WrongSystemPasswordIsRefused()
		{
			using (LoopbackListener director = new LoopbackListener())
			{
				director.Replies["AuthenticatePassword"] = "<fail>bad password</fail>";
				var e = Assert.Throws<System.Security.SecurityException>(() =>
					C4System.Instance.ConnectToController("127.0.0.1", director.Port, null, false, "wrong"));
				Assert.Equal("bad password", e.Message);
				Assert.False(C4System.Instance.Controller.Connected());
			}
		}

		// The driver catalogue reads a .c4i from the user driver folder.
		[Fact]
		public void ConfigDataManagerReadsADriverFile()
		{
			// No catalogue watches the folder while the file is written, so only the new catalogue opens it.
			PluginTestBase.StopWatchingDriverFolders();
			string file = Path.Combine(FileManager.UserConfigDataLocation, "test_lamp_acme.c4i");
			File.WriteAllText(file, "<devicedata><name>Test Lamp</name><version>3</version><manufacturer>Acme</manufacturer>"
				+ "<model>L1</model><proxy>light</proxy><control>lua_gen</control></devicedata>");
			try
			{
				C4System.Instance.Initialize();
				ConfigInfo info = C4System.Instance.ConfigDataManager.GetConfigInfoByName("test_lamp_acme.c4i");
				Assert.NotNull(info);
				Assert.Equal("Acme", info.Manfacturer);
				Assert.Equal("L1", info.Model);
				Assert.True(C4System.Instance.ConfigDataManager.Manufacturers.Contains("Acme"));
			}
			finally
			{
				File.Delete(file);
			}
		}

		// DVD locations import: "slot,title" rows, quoted titles with commas kept whole.
		[Fact]
		public void DvdLocationCsvRowsAreRead()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "1,Alien\n2,\"Crouching Tiger, Hidden Dragon\"\n");
			try
			{
				var rows = DvdLocationInfo.GetDvdLocationsFromCsvFile(file);
				Assert.Equal(2, rows.Count);
				Assert.Equal(2, rows[1].Location);
				Assert.Equal("Crouching Tiger, Hidden Dragon", rows[1].Title);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void LatLongComesFromTheShippedZipcodes()
		{
			string lat, lon;
			C4System.Instance.MediaManager.GetLatLongFromZip("60601", out lat, out lon);
			Assert.StartsWith("41.88", lat);
			Assert.StartsWith("-87.61", lon);
			C4System.Instance.MediaManager.GetLatLongFromZip("00000", out lat, out lon);
			Assert.Equal("", lat);
		}

		// Project properties: a new location writes the root's item data back whole, its zip code kept.
		[Fact]
		public void StoringProjectPropertiesKeepsTheZipCode()
		{
			using (LoopbackListener director = new LoopbackListener())
			{
				director.Replies["AuthenticatePassword"] = "<success/>";
				director.Replies["GetVersionInfo"] = "<versions><version name=\"Director\" version=\"2.1.0.5\"/></versions>";
				director.Replies["GetItems"] = "<systemitems><item><id>1</id><name>Home</name><type>1</type>"
					+ "<itemdata><zipcode>60601</zipcode></itemdata></item></systemitems>";
				Assert.True(C4System.Instance.ConnectToController("127.0.0.1", director.Port, null, false, "pw1"));
				try
				{
					C4System.Instance.ItemManager.UpdateProjectProperties("41.88", "-87.61");
					DirectorProcess.Wait(() => director.Request("EditItemData") != null);
					Assert.Contains("<zipcode>60601</zipcode>", director.Request("EditItemData"));
				}
				finally
				{
					C4System.Instance.Disconnect();
				}
			}
		}
	}
}
