/*
 * A WinForms user control that lists the agent's macros in a drop-down and reports the chosen one
 * as an event trigger. It subscribes to the agent's MacroListChanged event when constructed and
 * rebuilds the list when it loads and whenever that event fires, moving the work onto the UI
 * thread first if needed. On a rebuild it keeps the previous selection when a macro with the same
 * text is still present. Each selection raises EventItemChanged with the macro's Id and a
 * description, and Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using Quasario.Designer.Interfaces;
using System.Windows.Forms;

namespace dralarix
{
    public class EventsControl : UserControl, IEventControl
    {
        event EventItemChangedEventHandler m_EventItemChanged;
        public event EventItemChangedEventHandler EventItemChanged
        {
            add { m_EventItemChanged += value; }
            remove { m_EventItemChanged -= value; }
        }

        Agent m_agent;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox m_macroComboBox;
        private System.Windows.Forms.Label label1;

        public EventsControl(Agent agent)
        {
            InitializeComponent();
            m_agent = agent;
            m_agent.MacroListChanged += new MacroListChangedHandler(BuildList);
        }

        private void BuildList()
        {
            // The event may come from another thread, and Invoke runs the rebuild on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(new MacroListChangedHandler(BuildList));
                return;
            }
            // Saves the selected item's display text before Clear throws the selection away.
            string selected = "";
            if (m_macroComboBox.SelectedIndex >= 0)
            {
                selected = m_macroComboBox.SelectedItem.ToString();
            }
            m_macroComboBox.Items.Clear();
            m_macroComboBox.Items.AddRange(m_agent.GetMacros().ToArray());

            if (m_macroComboBox.Items.Count > 0)
            {
                bool foundSelection = false;
                // Selects the first item whose text matches. For example, if "B" was selected and
                // the new list is A, B, C, index 1 is chosen. Because Clear reset the index to -1,
                // this still fires SelectedIndexChanged and reports the macro again.
                for(int i = 0; i < m_macroComboBox.Items.Count; i++)
                {
                    if (m_macroComboBox.Items[i].ToString() == selected)
                    {
                        m_macroComboBox.SelectedIndex = i;
                        foundSelection = true;
                        break;
                    }
                }

                if (!foundSelection)
                {
                    // If the previous macro is gone, the first macro is selected.
                    m_macroComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                // With no macros the index is -1, so the handler raises nothing.
                m_macroComboBox_SelectedIndexChanged(this, null);
            }

        }

        private void EventsControl_Load(object sender, EventArgs e)
        {
            BuildList();
        }

        private void m_macroComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_macroComboBox.SelectedIndex >= 0)
            {
                Macro macro = (Macro)m_macroComboBox.SelectedItem;
                if (macro != null)
                {
                    if (m_EventItemChanged != null && macro != null)
                    {
                        m_EventItemChanged(macro.Id, string.Format("When {0} is executed", macro.Name));
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handler added in the constructor, so the agent holds no reference to a
            // disposed control.
            m_agent.MacroListChanged -= new MacroListChangedHandler(BuildList);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_macroComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_macroComboBox
            // 
            this.m_macroComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_macroComboBox.FormattingEnabled = true;
            this.m_macroComboBox.Location = new System.Drawing.Point(84, 10);
            this.m_macroComboBox.Name = "m_macroComboBox";
            this.m_macroComboBox.Size = new System.Drawing.Size(127, 21);
            this.m_macroComboBox.TabIndex = 3;
            this.m_macroComboBox.SelectedIndexChanged += new System.EventHandler(this.m_macroComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select Macro:";
            // 
            // EventsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_macroComboBox);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(256, 256);
            this.Load += new System.EventHandler(this.EventsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
