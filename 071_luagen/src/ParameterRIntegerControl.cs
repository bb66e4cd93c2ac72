/*
 * Edits a ranged integer command parameter with a numeric box whose bounds and start value come
 * from the parameter.
 */
using System;

namespace lua_gen
{
	public partial class ParameterRIntegerControl : lua_gen.ParameterBaseControl
	{
		public ParameterRIntegerControl()
		{
			InitializeComponent();
		}

		public ParameterRIntegerControl( ParameterRangedInteger MyRangedIntegerInfo, CommandsControl ParentControl )
			: base( MyRangedIntegerInfo )
		{
			InitializeComponent();
			m_ParentControl = ParentControl;
			m_MyRangedIntegerInfo = MyRangedIntegerInfo;
			ParamRIntegerValue_numericUpDown.Maximum = m_MyRangedIntegerInfo.Maximum;
			ParamRIntegerValue_numericUpDown.Minimum = m_MyRangedIntegerInfo.Minimum;
			ParamRIntegerValue_numericUpDown.Value = m_MyRangedIntegerInfo.CurValue;
			// Setting Maximum, Minimum and Value above can raise ValueChanged. The flag keeps
			// those changes from writing back and sending the command during construction.
			m_SetupCompleted = true;
		}


		private void ParamRIntegerValue_numericUpDown_ValueChanged( object sender, EventArgs e )
		{
			if( m_SetupCompleted )
			{
				// Each later change stores the value and asks the parent control to send the
				// selected command.
				m_MyRangedIntegerInfo.CurValue = ( int )ParamRIntegerValue_numericUpDown.Value;
				m_ParentControl.SendSelectedCommand();
			}
		}
	}
}
