/*
 * A strip-shaped WinForms control that shows one Driver: name, model and manufacturer labels
 * across the top, and the image of the driver's current state painted at the top-left. The
 * constructor fills the labels and subscribes to the driver's StateChanged and NameChanged events,
 * whose handlers repaint or relabel, and Dispose removes those subscriptions. Resizing snaps the
 * width to fixed steps. Loading sends the driver its fourth command, and a double-click opens the
 * driver's control panel in a modal popup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace talvonor
{
    public class IconControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The driver shown. The constructor reads its Name at once, so it must be non-null when
        /// the control is created.
        /// </summary>
        private readonly Driver m_driver;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList image32;
        private System.Windows.Forms.ImageList image16;
        private System.Windows.Forms.Label labelManufacturer;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Base unit for sizes: twice this, 32, is both the collapsed width and the limit below
        /// which Paint draws the small image.
        /// </summary>
        private int m_iHeight = 16;
        /// <summary>
        /// Width step used by IconControl_Resize; widths snap to one, two or three multiples of
        /// this.
        /// </summary>
        private int m_iWidth = 200;

        public IconControl(Driver driver)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_driver = driver;

            labelName.Text = m_driver.Name;
            // Model and manufacturer get fixed placeholder text; only the name label follows the
            // driver, through OnNameChanged.
            labelModel.Text = "Not Implemented";
            labelManufacturer.Text = "Not Implemented";

			m_driver.StateChanged += new Quasario.Common.Driver.StateChangedEventHandler(OnStateChanged);
            m_driver.NameChanged += new Quasario.Common.Driver.NameChangedEventHandler(OnNameChanged);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate over the same target and method compares equal, so this removes
                // the handler added in the constructor; without it the driver would keep the
                // disposed control reachable and keep calling it.
                m_driver.StateChanged -= new Quasario.Common.Driver.StateChangedEventHandler(OnStateChanged);
                m_driver.NameChanged -= new Quasario.Common.Driver.NameChangedEventHandler(OnNameChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconControl));
            this.image32 = new System.Windows.Forms.ImageList(this.components);
            this.image16 = new System.Windows.Forms.ImageList(this.components);
            this.labelManufacturer = new System.Windows.Forms.Label();
            this.labelModel = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // image32
            // 
            this.image32.ImageSize = new System.Drawing.Size(32, 32);
            this.image32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image32.ImageStream")));
            this.image32.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // image16
            // 
            this.image16.ImageSize = new System.Drawing.Size(16, 16);
            this.image16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image16.ImageStream")));
            this.image16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // labelManufacturer
            // 
            this.labelManufacturer.Location = new System.Drawing.Point(480, 0);
            this.labelManufacturer.Name = "labelManufacturer";
            this.labelManufacturer.Size = new System.Drawing.Size(112, 16);
            this.labelManufacturer.TabIndex = 21;
            // 
            // labelModel
            // 
            this.labelModel.Location = new System.Drawing.Point(248, 0);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(144, 16);
            this.labelModel.TabIndex = 20;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(72, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(120, 16);
            this.labelName.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(400, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 18;
            this.label3.Text = "Manufacturer:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(208, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "Model:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(32, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 16;
            this.label1.Text = "Name:";
            // 
            // IconControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelManufacturer);
            this.Controls.Add(this.labelModel);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "IconControl";
            this.Size = new System.Drawing.Size(600, 32);
            this.Resize += new System.EventHandler(this.IconControl_Resize);
            this.Load += new System.EventHandler(this.IconControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IconControl_Paint);
            this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Width snaps to steps of m_iWidth: below 200 it becomes 32, 200–399 becomes 200, 400–599
        /// becomes 400, and 600 or more becomes 600. Setting Width here raises Resize again; a tile
        /// that docks the icon to fill sets the width back each time, so a filled icon keeps its width.
        /// </summary>
        private void IconControl_Resize(object sender, System.EventArgs e)
        {
            // A filled control takes whatever size its parent gives it; snapping here would fight
            // the docking layout.
            if (this.Dock == DockStyle.Fill)
            {
                return;
            }
            // Example with m_iWidth 200: a width of 450 fails the first two tests, is under 600,
            // and becomes 400.
            if (this.Width < m_iWidth)
            {
                this.Width = m_iHeight * 2;
            }
            else if (this.Width < m_iWidth * 2)
            {
                this.Width = m_iWidth;
            }
            else if (this.Width < (m_iWidth * 3))
            {
                this.Width = m_iWidth * 2;
            }
            else if (this.Width >= (m_iWidth * 3))
            {
                this.Width = m_iWidth * 3;
            }

            // Repaint so Paint picks the image again for the new size.
            this.Invalidate();
        }

        private void IconControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Under 32 pixels in either dimension the state's SmallImage is drawn, otherwise
            // LargeImage, in both cases unscaled at the top-left and read from CurrentState on
            // every paint.
            if ((this.Height < ((m_iHeight * 2))) || (this.Width < ((m_iHeight * 2))))
            {
                if (m_driver.RelayState)
                {
                    e.Graphics.DrawImage(m_driver.CurrentState.SmallImage, 0, 0);
                }
                else
                {
                    e.Graphics.DrawImage(m_driver.CurrentState.SmallImage, 0, 0);
                }
            }
            else if (this.Width < m_iWidth)
            {
                if (m_driver.RelayState)
                {
                    e.Graphics.DrawImage(m_driver.CurrentState.LargeImage, 0, 0);
                }
                else
                {
                    e.Graphics.DrawImage(m_driver.CurrentState.LargeImage, 0, 0);
                }
            }
            else
            {
                if (m_driver.RelayState)
                {
                    e.Graphics.DrawImage(m_driver.CurrentState.LargeImage, 0, 0);
                }
                else
                {
                    e.Graphics.DrawImage(m_driver.CurrentState.LargeImage, 0, 0);
                }
            }
        }

        private void IconControl_DoubleClick(object sender, System.EventArgs e)
        {
            // The popup hosts a freshly created control from the driver's ControlControl getter
            // and is titled with the driver's name; ShowDialog blocks here until the popup closes.
            Quasario.Common.Driver.FormPopup popup = new Quasario.Common.Driver.FormPopup();
            popup.AddControl(m_driver.ControlControl);
            popup.Text = m_driver.Name;
            popup.MaximizeBox = false;
            popup.ShowDialog();
        }

		private void OnStateChanged(Quasario.Common.Driver.DriverBase driver)
		{
			// A repaint is enough, because Paint reads CurrentState each time.
			Invalidate();
		}

        private void OnNameChanged(string name)
        {
            // Uses the event argument rather than reading the driver's Name again.
            labelName.Text = name;
            Invalidate();
        }

        private void IconControl_Load(object sender, System.EventArgs e)
        {
            // Index 3 is the GET_RELAY_STATE command the Driver constructor adds fourth, so every
            // load sends that request to the driver.
            m_driver.DataToDriver(m_driver.Commands[3].Data);
        }
    }
}
