/*
 * Defines a network driver built on the proxy protocol base that offers a one-page setup wizard,
 * records a media-type capability on each save and reports a broadcast search type. The search
 * type comes from a stored capability when one exists; otherwise it is chosen from the driver's
 * name.
 */
using System.Xml;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using Quasario.Designer.Interfaces;

namespace rf_network
{
	public class Driver : ProxyProtocolBase, IBroadcastDriver
	{
		public Driver() : base("100028", "rf_network")
		{}
		
		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard modeWizard = new VirtualDriverWizard("RF Network");
			
			// The wizard has a single information page.
			modeWizard.AddPage(new InfoWizardPage(this, "Information"));
					
			return modeWizard;
		}		

		protected override void OnSaveConfigData(XmlWriter writer)
		{
			int type_cable = 8;
			
			// Set before the base save runs, so the capability is in place when the base class
			// writes the configuration.
			AddCapability(Capability.media_type.ToString(), type_cable.ToString());
			
			base.OnSaveConfigData(writer);
		}
		
		protected override void OnLoadConfigData(XmlNode node)
		{			
			// Only defers to the base class; nothing driver-specific is read back.
			base.OnLoadConfigData(node);
		}
		
		/// <summary>
		/// The member's ToString gives the capability key, so the key is "media_type".
		/// </summary>
		private enum Capability
		{
			media_type
		}		
		
		public string BroadcastSearchType
        {
            get
            {
                string broadcastSearchType = GetCapability("broadcast_search_type");

                // Only null falls back to the name table; an empty stored string is returned as
                // is.
                if (broadcastSearchType == null)
                {
                    if (base.Name == "AM/FM Radio")
                        broadcastSearchType = "FM";
                    else if (base.Name == "FM Radio")
                        broadcastSearchType = "FM";
                    else if (base.Name == "AM Radio")
                        broadcastSearchType = "AM";
                    else if (base.Name == "Cable TV")
                        broadcastSearchType = "CABLE";
                    else if (base.Name == "DirecTV")
                        broadcastSearchType = "DIRECTV";
                    else if (base.Name == "Dish Network")
                        broadcastSearchType = "DISH";
                    else if (base.Name == "XM Radio")
                        broadcastSearchType = "XM";
					 else if (base.Name == "Sirius Audio")
                        broadcastSearchType = "SIRIUS";
					 else if (base.Name == "UHF/VHF")
                        broadcastSearchType = "OFF_AIR_BROADCAST";
					 else if (base.Name == "Sky Network")
                        broadcastSearchType = "SATELLITE_VIDEO";
					 else if (base.Name == "Star Network")
                        broadcastSearchType = "SATELLITE_VIDEO";
					 else if (base.Name == "USDTV")
                        broadcastSearchType = "OFF_AIR_BROADCAST";
					else if (base.Name == "Voom Network")
                        broadcastSearchType = "SATELLITE_VIDEO";
                }
                
                // Names not in the table leave the result null; for example "Sky Network" gives
                // "SATELLITE_VIDEO" and "AM/FM Radio" gives "FM".
                return broadcastSearchType;
            }
        }
	}
}
