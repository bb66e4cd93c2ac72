/*
 * A WinForms user control that lists the agent's macros in a drop-down and reports the chosen
 * macro as an action code item. The constructor subscribes to the agent's MacroListChanged event.
 * BuildList refills the list when the control loads and whenever that event fires, and moves the
 * work onto the UI thread if needed. Each change of selection raises CodeItemChanged with a label
 * and the data from BuildExecuteMacro. Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using Quasario.Designer.Interfaces;
using System.Windows.Forms;

namespace dralarix
{
    public class CommandsControl : UserControl, ICodeItemControl
    {
        event CodeItemChangedEventHandler m_CodeItemChanged;
        public event CodeItemChangedEventHandler CodeItemChanged
        {
            add { m_CodeItemChanged += value; }
            remove { m_CodeItemChanged -= value; }
        }

        Agent m_agent;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_macroComboBox;

        public CommandsControl(Agent agent)
        {
            InitializeComponent();
            m_agent = agent;
            // Dispose removes this handler with a new delegate, which works because delegates with
            // the same target and method compare equal.
            m_agent.MacroListChanged += new MacroListChangedHandler(BuildList);
        }

        private void BuildList()
        {
            // MacroListChanged may be raised off the UI thread, so Invoke reruns BuildList on the
            // UI thread and waits for it.
            if (InvokeRequired)
            {
                Invoke(new MacroListChangedHandler(BuildList));
                return;
            }
            m_macroComboBox.Items.Clear();
            m_macroComboBox.Items.AddRange(m_agent.GetMacros().ToArray());
            if(m_macroComboBox.Items.Count > 0)
            {
                // Clear leaves the index at -1, so setting it to 0 fires SelectedIndexChanged and
                // reports the first macro.
                m_macroComboBox.SelectedIndex = 0;
                return;
            }
            // With an empty list SelectedItem is null, so the handler runs but raises nothing.
            m_macroComboBox_SelectedIndexChanged(this, null);
        }

        private void CommandsControl_Load(object sender, EventArgs e)
        {
            BuildList();
        }

        private void m_macroComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetChangedCodeItem();
        }

        private void SetChangedCodeItem()
        {
            Macro macro = (Macro)m_macroComboBox.SelectedItem;

            if (m_CodeItemChanged != null && macro != null)
               {
                // The label uses the macro's ToString text.
                string name = string.Format("Execute Macro '{0}'",macro);
                m_CodeItemChanged(CodeItemType.Action, name,m_agent.BuildExecuteMacro(macro).Data);
            }
        }

        protected override void Dispose(bool disposing)
        {
            m_agent.MacroListChanged -= new MacroListChangedHandler(BuildList);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.m_macroComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Macro:";
            // 
            // m_macroComboBox
            // 
            this.m_macroComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_macroComboBox.FormattingEnabled = true;
            this.m_macroComboBox.Location = new System.Drawing.Point(84, 10);
            this.m_macroComboBox.Name = "m_macroComboBox";
            this.m_macroComboBox.Size = new System.Drawing.Size(127, 21);
            this.m_macroComboBox.TabIndex = 1;
            this.m_macroComboBox.SelectedIndexChanged += new System.EventHandler(this.m_macroComboBox_SelectedIndexChanged);
            // 
            // CommandsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_macroComboBox);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(256, 256);
            this.Load += new System.EventHandler(this.CommandsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
