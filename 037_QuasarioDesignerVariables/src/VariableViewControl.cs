/*
 * Shows an editor for whatever object the agent reports as selected. The constructor stacks five
 * fill-docked editors in the client panel, all hidden, and subscribes to the agent's
 * SelectionChanged event, which Dispose later removes. OnSelectionChanged sets the subheader text,
 * shows the one editor matching the selection and hides the rest. A selection of any other kind,
 * or a variable of an unhandled type, leaves every editor hidden.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Designer.Variables
{
	public partial class VariableViewControl : UserControl
	{
		public VariableViewControl(VariableAgent agent)
		{
			// ResizeRedraw repaints the whole control on every resize, and double buffering with
			// all painting in WM_PAINT avoids flicker while that happens.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// Must run before the editors are added, because it creates m_clientPanel and
			// m_subHeader.
			InitializeComponent();
			m_agent = agent;

			m_agent.SelectionChanged += OnSelectionChanged;

			// All five editors fill the same panel and overlap, so only visibility decides which
			// one the user sees.
			m_numberControl = new EditNumberControl();
			m_numberControl.Dock = DockStyle.Fill;
			m_clientPanel.Controls.Add(m_numberControl);

			m_booleanControl = new EditBooleanControl();
			m_booleanControl.Dock = DockStyle.Fill;
			m_clientPanel.Controls.Add(m_booleanControl);

			m_stringControl = new EditStringControl();
			m_stringControl.Dock = DockStyle.Fill;
			m_clientPanel.Controls.Add(m_stringControl);

			m_deviceControl = new EditDeviceControl();
			m_deviceControl.Dock = DockStyle.Fill;
			m_clientPanel.Controls.Add(m_deviceControl);

			m_bindingPanel = new BindingPanel();
			m_bindingPanel.Dock = DockStyle.Fill;
			m_clientPanel.Controls.Add(m_bindingPanel);
			m_bindingPanel.Hide();

			// Nothing is selected yet, so every editor starts hidden.
			m_numberControl.Hide();
			m_booleanControl.Hide();
			m_stringControl.Hide();
			m_deviceControl.Hide();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Detaching here stops the longer-lived agent from calling into a disposed
				// control.
				m_agent.SelectionChanged -= OnSelectionChanged;

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void OnSelectionChanged(object selection)
		{
			// Both casts return null for a null selection or for any other type, which leads to
			// the "No Selection" branch. A binding is checked before a variable.
			VariableBinding binding = selection as VariableBinding;
			Variable var = selection as Variable;

			if (binding != null)
			{
				m_subHeader.Text = binding.Name;
				m_bindingPanel.SetBinding(binding);
				m_bindingPanel.Show();
				m_numberControl.Hide();
				m_booleanControl.Hide();
				m_stringControl.Hide();
				m_deviceControl.Hide();
			}
			else if (var != null)
			{
				if (var.VariableType == Quasario.Client.VariableType.VARIABLE_NUMBER)
				{
					m_subHeader.Text = var.Name;
					m_numberControl.SetVariable(var);
					m_numberControl.Show();
					m_bindingPanel.Hide();
					m_booleanControl.Hide();
					m_stringControl.Hide();
					m_deviceControl.Hide();
				}
				else if (var.VariableType == Quasario.Client.VariableType.VARIABLE_BOOL)
				{
					m_subHeader.Text = var.Name;
					m_booleanControl.SetVariable(var);
					m_booleanControl.Show();
					m_bindingPanel.Hide();
					m_numberControl.Hide();
					m_stringControl.Hide();
					m_deviceControl.Hide();
				}
				else if (var.VariableType == Quasario.Client.VariableType.VARIABLE_STRING)
				{
					m_subHeader.Text = var.Name;
					m_stringControl.SetVariable(var);
					m_stringControl.Show();
					m_bindingPanel.Hide();
					m_booleanControl.Hide();
					m_numberControl.Hide();
					m_deviceControl.Hide();
				}
				else if (var.VariableType == Quasario.Client.VariableType.VARIABLE_DEVICEID)
				{
					m_subHeader.Text = var.Name;
					m_deviceControl.SetVariable(var);
					m_deviceControl.Show();
					m_bindingPanel.Hide();
					m_booleanControl.Hide();
					m_numberControl.Hide();
					m_stringControl.Hide();
				}
				else
				{
					// Hiding everything here keeps an editor from the previous selection off
					// screen.
					m_subHeader.Text = "Unsupported Variable Type";
					m_bindingPanel.Hide();
					m_numberControl.Hide();
					m_booleanControl.Hide();
					m_stringControl.Hide();
					m_deviceControl.Hide();
				}
			}
			else
			{
				m_subHeader.Text = "No Selection";
				m_bindingPanel.Hide();
				m_numberControl.Hide();
				m_booleanControl.Hide();
				m_stringControl.Hide();
				m_deviceControl.Hide();
			}
		}
	}
}
