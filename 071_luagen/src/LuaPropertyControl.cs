using System;
using System.Windows.Forms;

namespace lua_gen
{
	public partial class LuaPropertyControl : UserControl
	{
		protected PropertyLua m_MyLuaProperty; //this is the underlying property that actually holds the data
		private bool m_IsDirty; //used to see if the control is dirty
		private Driver m_Driver;

		public LuaPropertyControl()
		{
			this.InitializeComponent();
		}

		public string GetName()
		{
			return m_MyLuaProperty.PropertyName;
		}

		public int GetAttribs()
		{
			return m_MyLuaProperty.Attribs;
		}

		/// <summary>
		/// Changing the attributes can show or hide the whole row.
		/// </summary>
		public void SetAttribs( int attribs )
		{
			m_MyLuaProperty.Attribs = attribs;
			this.Visible = m_MyLuaProperty.IsVisible;
		}

		/// <summary>
		/// A null property skips display and leaves the name box empty.
		/// </summary>
		public LuaPropertyControl( PropertyLua MyLuaProperty )
		{
			InitializeComponent();

			m_MyLuaProperty = MyLuaProperty;

			if( m_MyLuaProperty != null )
			{
				this.PropertyName_textBox.Text = m_MyLuaProperty.PropertyName;
				this.CheckUpdateButtons();
				// This runs before any derived constructor body, so a derived override sees its
				// own fields still unset here and must tolerate that.
				DisplayPropertyValue();
			}
		}

		public Driver DriverHook
		{
			set
			{
				m_Driver = value;
			}
		}

		/// <summary>
		/// Always assign through this property, not the field, so Set and Cancel visibility stays
		/// in step with the dirty state.
		/// </summary>
		protected bool IsDirty
		{
			set
			{
				m_IsDirty = value;
				//if it's dirty, then show set and cancel buttons, otherwise hide them
				CheckUpdateButtons();
			}
			get
			{
				return m_IsDirty;
			}
		}

		private void CheckUpdateButtons()
		{
			this.Set_button.Visible = IsDirty;
			this.Cancel_button.Visible = IsDirty;
		}

		//this is the default method that gets the value of the property and displays it on the control
		//need to override in derived class to display the correct value
		protected virtual void DisplayPropertyValue()
		{
			//we just displayed a new value, so set the control to not dirty
			IsDirty = false;
		}

		//this is the default method that takes the value from the control and update the underlying property
		//need to override in derived class to set the value of the property
		protected virtual void UpdatePropertyValue()
		{
			IsDirty = false;
		}

		/// <summary>
		/// The property is updated from the control before sending, so the driver receives the
		/// edited value rather than the old one.
		/// </summary>
		private void Set_button_Click( object sender, EventArgs e )
		{
			UpdatePropertyValue();
			m_Driver.SendUpdateProperty( m_MyLuaProperty );
		}

		/// <summary>
		/// Redisplaying the stored value discards the pending edit and clears the dirty state.
		/// </summary>
		private void Cancel_button_Click( object sender, EventArgs e )
		{
			DisplayPropertyValue();
		}

		private void LuaPropertyControl_Load( object sender, EventArgs e )
		{
			if( m_MyLuaProperty != null )
			{
				this.Visible = m_MyLuaProperty.IsVisible;
			}
		}

		private void AttribChanged( object sender, EventArgs e )
		{
			this.Visible = m_MyLuaProperty.IsVisible;
		}
	}
}
