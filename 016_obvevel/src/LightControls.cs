using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;

namespace obvevel
{
	/// <summary>A dimmable load of the scene: its level, ramp rate and the rate's unit.</summary>
	public class LightLevelControl : UserControl
	{
		public event RemoveLoadHandler RemoveLoadEvent;
		internal readonly int m_deviceID;
		public int ramplevel;
		public int ramprate;
		public int TimeType;
		private readonly ViewControl m_view;
		private readonly NumericUpDown m_level = new NumericUpDown();
		private readonly NumericUpDown m_rate = new NumericUpDown();
		private readonly ComboBox m_timeType = new ComboBox();
		/// <summary>
		/// True while PopulateControls writes values, so OnChanged neither copies them back nor
		/// marks the view unsaved.
		/// </summary>
		private bool m_populating;

		public LightLevelControl( ViewControl view, Device device )
		{
			m_view = view;
			m_deviceID = device.ID;
			Size = new Size( 250, 90 );
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add( LoadLabel( device ) );
			Controls.Add( RemoveButton( this, m_deviceID ) );
			AddField( "Level (%):", m_level, 28 );
			AddField( "Ramp rate:", m_rate, 56 );
			// Raised from the default of 100 after AddField has placed the box. PopulateControls
			// clamps to this value.
			m_rate.Maximum = 100000;
			m_timeType.DropDownStyle = ComboBoxStyle.DropDownList;
			// The names are listed in declaration order, so the selected index equals the TimeType
			// value: 0 is Milliseconds, 2 is Minutes.
			m_timeType.Items.AddRange( Enum.GetNames( typeof( TimeType ) ) );
			m_timeType.SetBounds( 150, 56, 90, 21 );
			m_timeType.SelectedIndexChanged += new EventHandler( OnChanged );
			Controls.Add( m_timeType );
		}

		public void PopulateControls()
		{
			m_populating = true;
			m_level.Value = Math.Max( 0, Math.Min( 100, ramplevel ) );
			m_rate.Value = Math.Max( 0, Math.Min( (int)m_rate.Maximum, ramprate ) );
			// A stored value outside the list falls back to index 0, Milliseconds.
			m_timeType.SelectedIndex = TimeType >= 0 && TimeType < m_timeType.Items.Count ? TimeType : 0;
			m_populating = false;
		}

		private void AddField( string text, NumericUpDown box, int top )
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds( 4, top + 3, 70, 16 );
			box.SetBounds( 76, top, 70, 21 );
			box.ValueChanged += new EventHandler( OnChanged );
			Controls.Add( label );
			Controls.Add( box );
		}

		private void OnChanged( object sender, EventArgs e )
		{
			if ( !m_populating )
			{
				ramplevel = (int)m_level.Value;
				ramprate = (int)m_rate.Value;
				// No selection (-1) is stored as 0.
				TimeType = Math.Max( 0, m_timeType.SelectedIndex );
				m_view.NeedsToSave = true;
			}
		}

		internal void FireRemoveLoad()
		{
			if ( RemoveLoadEvent != null )
			{
				RemoveLoadEvent( this, m_deviceID );
			}
		}

		internal static Label LoadLabel( Device device )
		{
			Label label = new Label();
			label.Text = device.Name;
			label.Font = new Font( label.Font, FontStyle.Bold );
			label.SetBounds( 4, 4, 170, 18 );
			return label;
		}

		internal static Button RemoveButton( Control row, int deviceID )
		{
			Button remove = new Button();
			remove.Text = "Remove";
			remove.Name = "m_removeButton";
			remove.SetBounds( 176, 1, 64, 23 );
			// One handler serves both row types. A row of any other type makes the cast throw
			// InvalidCastException.
			remove.Click += delegate
			{
				LightLevelControl level = row as LightLevelControl;
				if ( level != null )
					level.FireRemoveLoad();
				else
					( (LightOnOffControl)row ).FireRemoveLoad();
			};
			return remove;
		}
	}

	/// <summary>A load that can only be switched: on or off in the scene.</summary>
	public class LightOnOffControl : UserControl
	{
		public event RemoveLoadHandler RemoveLoadEvent;
		internal readonly int m_deviceID;
		public readonly CheckBox On = new CheckBox();
		private readonly ViewControl m_view;

		public LightOnOffControl( ViewControl view, Device device )
		{
			m_view = view;
			m_deviceID = device.ID;
			Size = new Size( 250, 56 );
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add( LightLevelControl.LoadLabel( device ) );
			Controls.Add( LightLevelControl.RemoveButton( this, m_deviceID ) );
			On.Text = "On";
			On.Name = "On";
			On.SetBounds( 4, 28, 100, 20 );
			Controls.Add( On );
		}

		public void SetState( bool on )
		{
			On.Checked = on;
			On.CheckedChanged += delegate { m_view.NeedsToSave = true; };
		}

		internal void FireRemoveLoad()
		{
			if ( RemoveLoadEvent != null )
			{
				RemoveLoadEvent( this, m_deviceID );
			}
		}
	}
}
