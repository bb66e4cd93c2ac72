/*
 * Binds UI items to Command objects. InstanceAdded records each item-to-command pair in a shared
 * hashtable and hooks the item's click source. The click handler then looks up the sender and
 * calls Execute on its command. The two subclasses adapt this to menu items and toolbar buttons,
 * and they also set those items' enabled and checked states.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Quasario.Designer
{
	public abstract class CommandExecutor
	{
		protected CommandExecutor()
		{
		}

		public abstract void Enable(object item, bool bEnable);

		public abstract void Check(object item, bool bCheck);

		protected Hashtable hashInstances = new Hashtable();

		public virtual void InstanceAdded(object item, Command cmd)
		{
			// Hashtable.Add throws if the same item is registered twice.
			hashInstances.Add(item, cmd);
		}

		protected Command GetCommandForInstance(object item)
		{
			return hashInstances[item] as Command;
		}
	}

	public class MenuItemExecutor : CommandExecutor
	{
		public MenuItemExecutor()
		{}

		public override void InstanceAdded(object item, Command cmd)
		{
			MenuItem menu = (MenuItem) item;
			menu.Click += new EventHandler(menuItem_Click);
			base.InstanceAdded(item, cmd);
		}

		public override void Enable(object item, bool bEnable)
		{
			MenuItem menu = (MenuItem)item;
			menu.Enabled = bEnable;
		}

		public override void Check(object item, bool bCheck)
		{
			MenuItem menu = (MenuItem)item;
			menu.Checked = bCheck;
		}

		private void menuItem_Click(object sender, System.EventArgs e)
		{
			Command cmd = GetCommandForInstance( sender );
			cmd.Execute();
		}
	}


	public class ToolBarButtonExecutor : CommandExecutor
	{
		public ToolBarButtonExecutor()
		{}

		public override void InstanceAdded(object item, Command cmd)
		{
			ToolBarButton button = (ToolBarButton) item;
			ToolBarButtonClickEventHandler onClick = new ToolBarButtonClickEventHandler(toolbar_ButtonClick);
            // Every button on a toolbar raises the same ButtonClick event, so the handler is
            // removed before it is added. This keeps one subscription per toolbar for this
            // executor, and the clicked button is found later through args.Button.
            button.Parent.ButtonClick -= onClick;
			button.Parent.ButtonClick += onClick;
			base.InstanceAdded(item, cmd);
		}

		public override void Enable(object item, bool bEnable)
		{
			ToolBarButton button = (ToolBarButton)item;
			button.Enabled = bEnable;
		}

		public override void Check(object item, bool bCheck)
		{
			ToolBarButton button = (ToolBarButton)item;
			button.Style = ToolBarButtonStyle.ToggleButton;
			button.Pushed = bCheck;
		}

		private void toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs args)
		{
			Command cmd = GetCommandForInstance( args.Button );
			cmd.Execute();
		}
	}
}
