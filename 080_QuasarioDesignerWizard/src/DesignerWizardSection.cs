using System.Drawing;

using Quasario.Designer.Controls;

namespace Quasario.Designer.Wizard
{
	/// <summary>
	/// A section of the interview. Its background and button images are set by their manifest
	/// names in this assembly.
	/// </summary>
	public class DesignerWizardSection : WizardSection
	{
		public DesignerWizardSection(WizardForm wizard, bool showList, bool showExtraControl)
			: base(wizard)
		{
			ShowList = showList;
			ShowExtraControl = showExtraControl;
			// The button exists from construction on, so the image setters can be used on a new
			// section.
			Button = new ImageRadioButton();
		}

		public string BackgroundImage
		{
			set { Background = LoadImage(value); }
		}

		public string ButtonNormalImage
		{
			set { Button.NormalImage = LoadImage(value); }
		}

		public string ButtonHotImage
		{
			set { Button.HotImage = LoadImage(value); }
		}

		public string ButtonPressedImage
		{
			set { Button.PressedImage = LoadImage(value); }
		}

		public string ButtonCheckedImage
		{
			set { Button.CheckedImage = LoadImage(value); }
		}

		public string ButtonDisabledImage
		{
			set { Button.DisabledImage = LoadImage(value); }
		}

		private static Image LoadImage(string name)
		{
			// The name must be the full manifest resource name. A missing resource gives a null
			// stream, and the load throws. The stream is left open because an image read from a
			// stream needs it while the image is in use.
			return Image.FromStream(typeof(DesignerWizardSection).Assembly.GetManifestResourceStream(name));
		}
	}
}
