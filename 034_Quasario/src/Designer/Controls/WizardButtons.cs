namespace Quasario.Designer.Controls {
  using System.Drawing;

  /// <summary>
  /// Loads a wizard button's four images: name.png is normal, _2 hot, _3 pressed, _4 disabled
  /// </summary>
  internal class WizardButtonImages {
    internal static void Load(ImageButton button, string name) {
      button.NormalImage   = Load(name + ".png");
      button.HotImage      = Load(name + "_2.png");
      button.PressedImage  = Load(name + "_3.png");
      button.DisabledImage = Load(name + "_4.png");
    }

    static Image Load(string file) {
      return Image.FromStream(typeof(WizardButtonImages).Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images." + file));
    }
  }

  /// <summary>
  /// Back button for wizard
  /// </summary>
  public class BackButton : ImageButton {
    public BackButton() {
      WizardButtonImages.Load(this, "btn_back");
    }
  }

  /// <summary>
  /// OK button for wizard dialogs
  /// </summary>
  public class OKButton : ImageButton {
    public OKButton() {
      WizardButtonImages.Load(this, "btn_ok");
    }
  }

  /// <summary>
  /// Cancel button for wizard dialogs
  /// </summary>
  public class CancelButton : ImageButton {
    public CancelButton() {
      WizardButtonImages.Load(this, "btn_cancel");
    }
  }
}
