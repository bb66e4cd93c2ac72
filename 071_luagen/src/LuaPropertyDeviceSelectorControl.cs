/*
 * Shows a device-selector property as a comma-separated ID string and lets the user pick devices
 * and rooms through a browse dialog. The base class supplies the name box, dirty flag and the Set
 * and Cancel buttons. A dialog result only changes the text and marks the control dirty, and Set
 * copies the text into the property through UpdatePropertyValue.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Quasario.Designer.Controls;
using Quasario.Client;


namespace lua_gen
{
	public partial class LuaPropertyDeviceSelectorControl : LuaPropertyControl
	{
		private LuaPropertyDeviceSelector m_propertyDeviceSelector;

		public LuaPropertyDeviceSelectorControl( LuaPropertyDeviceSelector propertyDeviceSelector ) :
			base( propertyDeviceSelector )
		{
			InitializeComponent();

			m_propertyDeviceSelector = propertyDeviceSelector;

			// The base constructor already calls this override before m_propertyDeviceSelector is
			// assigned, so that first call does nothing and the value is shown by this second
			// call.
			DisplayPropertyValue();
		}

		protected override void DisplayPropertyValue()
		{
			if( m_propertyDeviceSelector != null )
			{
				this.StringPropertyValue_textBox.Text = m_propertyDeviceSelector.CurrentValue;
				base.DisplayPropertyValue();
			}
		}

		protected override void UpdatePropertyValue()
		{
			m_propertyDeviceSelector.CurrentValue = this.StringPropertyValue_textBox.Text;
			base.UpdatePropertyValue();
		}

		/// <summary>
		/// Writes straight to the property and redisplays, which also clears the dirty flag and
		/// hides Set and Cancel.
		/// </summary>
		public void SetValue( String value )
		{
			m_propertyDeviceSelector.CurrentValue = value;
			DisplayPropertyValue();
		}

		private void buttonSelectDevices_Click( object sender, EventArgs e )
		{
			BrowseSystemItemsForm itemForm = new BrowseSystemItemsForm();
			itemForm.MultiSelect = m_propertyDeviceSelector.IsMultiSelect;
			String[] NamesOfDevices = new String[ m_propertyDeviceSelector.C4IList.Count ];
			int count = 0;
			foreach( String str in m_propertyDeviceSelector.C4IList )
			{
				NamesOfDevices[ count ] = str;
				count++;
			}

			// Each entry is looked up as a device first, then as a room. Empty entries and IDs
			// matching neither are dropped, so "5,,7" gives at most two checked items.
			String currentSetDevices = m_propertyDeviceSelector.CurrentValue;
			//separated by commas, and then just split that up to get the ids...
			String[] tempCheckedDeviceIds = currentSetDevices.Split( ',' );
			ArrayList checkedDevices = new ArrayList();
			foreach( string TempDeviceId in tempCheckedDeviceIds )
			{
				if( !String.IsNullOrEmpty( TempDeviceId ) )
				{
					Device tempDevice = C4System.Instance.ItemManager.DeviceFromID( Int32.Parse( TempDeviceId ) );
					if( tempDevice != null )
					{
						checkedDevices.Add( tempDevice );
					}
					else
					{
						Room TempRoom = C4System.Instance.ItemManager.RoomFromID( Int32.Parse( TempDeviceId ) );
						if( TempRoom != null )
						{
							checkedDevices.Add( TempRoom );
						}
					}
				}
			}
			itemForm.CheckedItems = checkedDevices;
			itemForm.DeviceTypes = NamesOfDevices;

			itemForm.Description = "Select devices to be used for this property";
			itemForm.Text = "Select devices...";

			// Checked devices and rooms are joined by commas in the dialog's order, so device 5
			// and room 7 give "5,7". Other item types are skipped.
			string newID = "";
			bool IsFirstDevice = true;

			DialogResult result = itemForm.ShowDialog( this );
			if( result == DialogResult.OK )
			{
				foreach( object checkedItem in itemForm.CheckedItems )
				{
					Device checkedDevice = checkedItem as Device;
					if( checkedDevice != null )
					{
						if( IsFirstDevice )
						{
							newID += checkedDevice.ID;
							IsFirstDevice = false;
						}
						else
						{
							newID += ("," + checkedDevice.ID);
						}
					}
					else
					{
						Room checkedRoom = checkedItem as Room;
						if( checkedRoom != null )
						{
							if( IsFirstDevice )
							{
								newID += checkedRoom.ID;
								IsFirstDevice = false;
							}
							else
							{
								newID += ("," + checkedRoom.ID);
							}
						}
					}
				}

				this.StringPropertyValue_textBox.Text = newID;
				IsDirty = true;
			}
		}
	}
}
