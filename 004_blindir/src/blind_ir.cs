/*
 * Describes an infrared-controlled blind to the driver framework. The constructor registers a
 * proxy connection, an IR output control connection, and up, down and stop command codes on the
 * base class. The setup wizard shows an information page, plus a code-editing page when codes
 * exist. Saving also records a stop capability.
 */
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System.Windows.Forms;
using System.Xml;

namespace blind_ir
{
  enum Capability
  {
    can_stop
  }

  enum ProxyConnection
  {
    BLIND = 5001
  }

  enum ControlConnection
  {
    IR_OUT = 1
  }

  enum IR
  {
    STOP = 2,
    UP = 113,
    DOWN = 114
  }

  public class Driver : IRProtocolBase
  {
    public Driver()
      : base("100021", "blind_ir", "blind")
    {
      // Add proxy connections
      Connections.Add(new DriverConnection((int)ProxyConnection.BLIND, "BLIND", (int)CONNECTION_TYPE.PROXY, false, "BLIND"));

      // Add control connections
      Connections.Add(new DriverConnection((int)ControlConnection.IR_OUT, "IR Sensor", (int)CONNECTION_TYPE.CONTROL, true, "IR_OUT"));

      // Add command codes
      CommandCodes.Add(new CommandCode((int)IR.UP, "Up"));
      CommandCodes.Add(new CommandCode((int)IR.DOWN, "Down"));
      CommandCodes.Add(new CommandCode((int)IR.STOP, "Stop"));
    }

    protected override Form OnGetWizardForm()
    {
      VirtualDriverWizard wizard = new VirtualDriverWizard("IR Controlled Blinds");
      wizard.AddPage(new InfoWizardPage(this, "Information"));
      // The code-editing page is skipped when no command codes are registered.
      if (CommandCodes.Count > 0)
      {
        wizard.AddPage(new SetCodesWizardPage(this, "Edit IR Codes"));
      }

      return wizard;
    }

    protected override void OnSaveConfigData(XmlWriter writer)
    {
      // Registered before the base save call, with its value as the string form of true.
      AddCapability(Capability.can_stop.ToString(), true.ToString());

      base.OnSaveConfigData(writer);
    }

    protected override void OnLoadConfigData(XmlNode node)
    {
      // Loading adds nothing of its own and defers entirely to the base.
      base.OnLoadConfigData(node);
    }
  }
}
