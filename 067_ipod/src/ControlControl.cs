/*
 * Shows an iPort dock's browse list and now-playing details, and sends transport and list commands
 * back to the driver. The driver pushes updates through OnPropertyChanged into PropertyChanged,
 * which moves onto the UI thread and routes each Property to its labels, list or tab. Buttons and
 * list actions build DriverCommand payloads and pass them to DataToDriver (no reply) or
 * DataToDriverEx (string reply). The browse list fills in batches: each ListItems message appends
 * items, and Check_GetNext asks for the next batch once the user scrolls to the bottom. The
 * m_GottenItems flag allows only one GET_NEXT request per received batch.
 */
using System;
using System.Drawing;
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using Crestron;
using System.Windows.Forms;

namespace ipod
{
	// The UI for the Navigator.
	public class ControlControl : System.Windows.Forms.UserControl
	{
		  private System.ComponentModel.IContainer components;
		private Quasario.Common.Driver.C4Button buttonSkipForward;
		private Quasario.Common.Driver.C4Button buttonScanFoward;
		private Quasario.Common.Driver.C4Button buttonSkipReverse;
		private Quasario.Common.Driver.C4Button buttonPlay;
		private Quasario.Common.Driver.C4Button buttonPause;
		private Quasario.Common.Driver.C4Button buttonScanReverse;
		private Quasario.Common.Driver.C4Button buttonStop;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageSelection;
		private System.Windows.Forms.TabPage tabPageControls;
        private IPortListBox listBoxNavigation;
		private System.Windows.Forms.Label labelTimeRem;
		private System.Windows.Forms.Label labelTime;
		private System.Windows.Forms.Label labelAlbum;
		private System.Windows.Forms.Label labelArtist;
		private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Label label1;
		private Quasario.Designer.Controls.GradientPanel gradientPanel2;
        private System.Windows.Forms.Label labelIpodName;

		private Quasario.Common.Driver.C4Button PlaySelectButton;
		
		// a reference to your driver instance
		private readonly Driver m_driver;

		/// <summary>
		/// m_totalItems holds the last total_items value and is kept until a clear arrives.
		/// m_numItems and m_first hold the current message's num_items and first. m_numTotal is a
		/// running count of real entries received, and Check_GetNext sends it as the FIRST offset.
		/// </summary>
		private int m_totalItems, m_numItems, m_numTotal, m_first;

        private System.Windows.Forms.TextBox tb_count;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lb_totalitems;
        private System.Windows.Forms.ListBox lb_numitems;
        /// <summary>
        /// Set when GET_NEXT is sent and cleared by every ListItems message, so scrolling again
        /// before the batch arrives sends no duplicate request.
        /// </summary>
        private bool m_GottenItems;

		/// <summary>
		/// Default constructor for the ControlControl
		/// </summary>
		public ControlControl()
		{
			// This constructor leaves m_driver null and subscribes to nothing, so it only builds
			// the layout.
			m_driver = null;
			m_totalItems = 0;
			m_numItems = 0;
			m_numTotal = 0;
			m_first = 0;

			m_GottenItems = false;

			InitializeComponent();			
		}

		/// <summary>
		/// Constructor for the ControlControl
		/// </summary>
		/// <param name="driver">the driver that this UI represents</param>
		public ControlControl( Driver driver )
		{
			InitializeComponent();

			// keep a reference to the driver.
			m_driver = driver;

			// register a callback for when a property is changed.
			m_driver.OnPropertyChanged += new EventHandlerProperty( PropertyChanged );
		}


		 /// <summary>
		 /// The driver may raise this off the UI thread. BeginInvoke reposts the same call to the
		 /// UI thread without blocking the driver while it waits, and the second pass takes the
		 /// else branch.
		 /// </summary>
		 public void PropertyChanged(Property prop, object val)
		{
			if (this.InvokeRequired)
			{
				//Don't want to wait, but invoking will force the 'this' to wait...
				this.BeginInvoke(new EventHandlerProperty(PropertyChanged), new object[] { prop, val });
			}
			else
			{
				switch (prop)
				{
					case Property.ListItems:
					{
						XmlDocument xml = new XmlDocument();
						xml.LoadXml( val.ToString() );
						// Check for a clear.
				        // clear = true or false;
				
				        bool bClear = false;
                        string title="";

						// These are reset on every message, so a missing num_items or first reads
						// as 0. m_totalItems is not reset here and keeps its old value unless a
						// clear arrives.
						m_numItems = 0;
						m_first = 0;

				        XmlNode Node = xml.SelectSingleNode( "//clear" );
				        if( Node != null )
						{
					        try
							{
						        // A clear value that cannot be parsed falls into the empty catch
						        // and leaves bClear false, so the items are appended.
						        bClear = bool.Parse( Node.InnerText );
					        }
							catch { }
				        }

				        // Without a clear, new items are added after the existing ones; this is
				        // how later batches extend the list.
				        if( bClear )
						{
				            listBoxNavigation.Items.Clear();
					        m_totalItems = 0;
                            m_numTotal = 0;

                            lb_totalitems.Items.Clear();
                            lb_numitems.Items.Clear();   

				        }

				        // Get the title element.
				        Node = xml.SelectSingleNode("//title");
				        if (Node != null)
				        {
					        try
					        {
						        title = Node.InnerText;
					        }
					        catch { }
				        }

				        // A message with no title element blanks the header, because title starts
				        // as an empty string.
				        gradientPanel2.Text = title;
						m_GottenItems = false;

						// Get the total_items value.
						Node = xml.SelectSingleNode("//total_items");
						if (Node != null)
						{
							try
							{
								m_totalItems = int.Parse(Node.InnerText);
							}
							catch { }
						}

						// Get the num_items value.
						Node = xml.SelectSingleNode("//num_items");
						if (Node != null)
						{
							try
							{
								m_numItems = int.Parse(Node.InnerText);
							}
							catch { }
						}

						// Get the first value.
						Node = xml.SelectSingleNode("//first");
						if (Node != null)
						{
							try
							{
								m_first = int.Parse(Node.InnerText);
							}
							catch { }
						}


						// Get the items.
						XmlNode n = xml.SelectSingleNode("//items");
                        
                        // These list boxes are hidden and log each message's counts, one row per
                        // message.
                        lb_totalitems.Items.Add(m_totalItems.ToString());
                        lb_numitems.Items.Add(m_numItems.ToString());

						if (n != null)
						{
							// loop through and add each item to the list
							foreach (XmlNode item in n.SelectNodes("//item"))
							{
                                XmlNode nodeText = item.SelectSingleNode("text");
                                XmlNode nodeId = item.SelectSingleNode("id");

                                String text = nodeText.InnerText;
                                String id = nodeId.InnerText;

                                // Placeholder entries are not counted. For a batch of "[ MENU ]",
                                // "All", "Song A" and "Song B", four rows are added to the list
                                // box but m_numTotal grows by only 2, so the next FIRST offset
                                // counts only real entries.
                                if (text != "[ MENU ]" && text != "All")
                                    m_numTotal++;

                                // An item with empty text is counted above but not shown.
                                if (text != "")
                                    listBoxNavigation.Items.Add(new IPortListItem(text, id));
							}
						}

						
			        }
					break;
				    case Property.iport_name:
                        labelIpodName.Text = (string)val;
                        break;
					case Property.busy:
					    // The value must be a boxed bool, or the cast throws. While busy, the list
					    // is greyed and the wait cursor is shown.
					    bool bBusy = (bool) val;
						if(bBusy)
						{
							Cursor.Current = Cursors.WaitCursor;
                            listBoxNavigation.ForeColor = SystemColors.GrayText;
						}
						else
						{
							Cursor.Current = Cursors.Default;
                            listBoxNavigation.ForeColor = SystemColors.ControlText;
						}
						break;
					case Property.playing_song_album_name:		
                        labelAlbum.Text = val.ToString();
                        break;
				    //The Track and Artist property
				    case Property.playing_song_artist_name:
                        labelArtist.Text = val.ToString();
                        break;
				    //The state
				    case Property.play_status:
                        label1.Text = val.ToString();
                        break;
					case Property.playing_song_title_name:
						labelTitle.Text = val.ToString();
						break;
					// InnerXml is used, so any markup inside elapsed or remaining appears
					// literally. A missing element blanks its label.
					case Property.Time:
					{
						XmlDocument xml = new XmlDocument();
						xml.LoadXml( val.ToString() );
						string strElapsed = "";
						string strRem = "";
                        XmlNode Node = xml.SelectSingleNode("//elapsed");
				        if( Node != null )
				        {
					        strElapsed = Node.InnerXml;
				        }

				        Node = xml.SelectSingleNode("//remaining");
				        if( Node != null )
				        {
					        strRem = Node.InnerXml;
				        }

                        labelTime.Text = strElapsed;
						labelTimeRem.Text = strRem;
				    }
                    break;
				    case Property.Progress:
				    {
					    XmlDocument xml = new XmlDocument();
					    xml.LoadXml( val.ToString() );
					    string strCurrent = "0";
					    string strTotal = "0";
						
					    // Get the upper and lower value.
					    XmlNode Node = xml.SelectSingleNode("//current");
					    if( Node != null )
					    {
						    strCurrent = Node.InnerXml;
					    }
					    Node = xml.SelectSingleNode("//total");
					    if( Node != null )
					    {
						    strTotal = Node.InnerXml;
					    }

					    // For current "3" and total "12" the label reads "3 of 12". When both are
					    // "0" or both are missing, the label is cleared.
					    if (strCurrent != "0" || strTotal != "0")
					    {
                            labelProgress.Text = strCurrent + " of " + strTotal;
					    }
					    else
					    {
						    labelProgress.Text = "";
						}
					}
                    break;
					// Any other page value leaves the selected tab unchanged.
					case Property.Page:
                        if (val.Equals("NowPlaying"))
                        {
						    tabControl1.SelectedTab = tabPageControls;
						    tabPageControls.Refresh();
                            tabControl1.Refresh();
                        }
                        if (val.Equals("Selection"))
                        {
						    tabControl1.SelectedTab = tabPageSelection;
						    tabPageSelection.Refresh();
                            tabControl1.Refresh();
                        }
                        break;
				} // end switch...
				// This runs after every property, including ones no case handles, and keeps the
				// hidden count box equal to the number of list rows.
				tb_count.Text = listBoxNavigation.Items.Count.ToString();
			}
		} // end PropertyChanged.
		

		/// <summary>
		/// cleans up resources used by the driver UI
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The new delegate has the same target and method as the one added in the constructor,
			// so delegate equality removes that subscription. This stops the driver from calling
			// into a disposed control.
			if( disposing )
			{
				// unregister a callback for when a property is changed
				if( m_driver != null )
					m_driver.OnPropertyChanged -= new EventHandlerProperty( PropertyChanged );
				// clean up any components being used
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
            this.buttonSkipForward = new Quasario.Common.Driver.C4Button();
            this.buttonScanFoward = new Quasario.Common.Driver.C4Button();
            this.buttonSkipReverse = new Quasario.Common.Driver.C4Button();
            this.buttonPlay = new Quasario.Common.Driver.C4Button();
            this.buttonPause = new Quasario.Common.Driver.C4Button();
            this.buttonScanReverse = new Quasario.Common.Driver.C4Button();
            this.buttonStop = new Quasario.Common.Driver.C4Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSelection = new System.Windows.Forms.TabPage();
            this.lb_numitems = new System.Windows.Forms.ListBox();
            this.lb_totalitems = new System.Windows.Forms.ListBox();
            this.tb_count = new System.Windows.Forms.TextBox();
            this.listBoxNavigation = new IPortListBox();
            this.gradientPanel2 = new Quasario.Designer.Controls.GradientPanel();
            this.PlaySelectButton = new Quasario.Common.Driver.C4Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPageControls = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelTimeRem = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.labelAlbum = new System.Windows.Forms.Label();
            this.labelArtist = new System.Windows.Forms.Label();
            this.labelProgress = new System.Windows.Forms.Label();
            this.labelIpodName = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPageSelection.SuspendLayout();
            this.tabPageControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSkipForward
            // 
            this.buttonSkipForward.BackColor = System.Drawing.Color.Transparent;
            this.buttonSkipForward.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSkipForward.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.Depress")));
            this.buttonSkipForward.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.Disabled")));
            this.buttonSkipForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonSkipForward.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.Hover")));
            this.buttonSkipForward.Location = new System.Drawing.Point(336, 280);
            this.buttonSkipForward.Name = "buttonSkipForward";
            this.buttonSkipForward.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.Normal")));
            this.buttonSkipForward.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSkipForward.Selected")));
            this.buttonSkipForward.Size = new System.Drawing.Size(45, 77);
            this.buttonSkipForward.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonSkipForward.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonSkipForward.TabIndex = 29;
            this.buttonSkipForward.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSkipForward.Click += new System.EventHandler(this.buttonSkipForward_Click);
            // 
            // buttonScanFoward
            // 
            this.buttonScanFoward.BackColor = System.Drawing.Color.Transparent;
            this.buttonScanFoward.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonScanFoward.Depress = ((System.Drawing.Image)(resources.GetObject("buttonScanFoward.Depress")));
            this.buttonScanFoward.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonScanFoward.Disabled")));
            this.buttonScanFoward.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonScanFoward.Hover = ((System.Drawing.Image)(resources.GetObject("buttonScanFoward.Hover")));
            this.buttonScanFoward.Location = new System.Drawing.Point(289, 280);
            this.buttonScanFoward.Name = "buttonScanFoward";
            this.buttonScanFoward.Normal = ((System.Drawing.Image)(resources.GetObject("buttonScanFoward.Normal")));
            this.buttonScanFoward.Selected = ((System.Drawing.Image)(resources.GetObject("buttonScanFoward.Selected")));
            this.buttonScanFoward.Size = new System.Drawing.Size(42, 77);
            this.buttonScanFoward.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonScanFoward.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonScanFoward.TabIndex = 25;
            this.buttonScanFoward.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonScanFoward.Click += new System.EventHandler(this.buttonScanFoward_Click);
            this.buttonScanFoward.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonScanFoward_KeyUp);
            this.buttonScanFoward.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonScanFoward_KeyDown);
            this.buttonScanFoward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonScanFoward_MouseUp);
            this.buttonScanFoward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonScanFoward_MouseDown);
            // 
            // buttonSkipReverse
            // 
            this.buttonSkipReverse.BackColor = System.Drawing.Color.Transparent;
            this.buttonSkipReverse.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSkipReverse.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSkipReverse.Depress")));
            this.buttonSkipReverse.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSkipReverse.Disabled")));
            this.buttonSkipReverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonSkipReverse.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSkipReverse.Hover")));
            this.buttonSkipReverse.Location = new System.Drawing.Point(8, 280);
            this.buttonSkipReverse.Name = "buttonSkipReverse";
            this.buttonSkipReverse.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSkipReverse.Normal")));
            this.buttonSkipReverse.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSkipReverse.Selected")));
            this.buttonSkipReverse.Size = new System.Drawing.Size(48, 77);
            this.buttonSkipReverse.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonSkipReverse.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonSkipReverse.TabIndex = 23;
            this.buttonSkipReverse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSkipReverse.Click += new System.EventHandler(this.buttonSkipReverse_Click);
            // 
            // buttonPlay
            // 
            this.buttonPlay.BackColor = System.Drawing.Color.Transparent;
            this.buttonPlay.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonPlay.Depress = ((System.Drawing.Image)(resources.GetObject("buttonPlay.Depress")));
            this.buttonPlay.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonPlay.Disabled")));
            this.buttonPlay.Hover = ((System.Drawing.Image)(resources.GetObject("buttonPlay.Hover")));
            this.buttonPlay.Location = new System.Drawing.Point(112, 280);
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Normal = ((System.Drawing.Image)(resources.GetObject("buttonPlay.Normal")));
            this.buttonPlay.Selected = ((System.Drawing.Image)(resources.GetObject("buttonPlay.Selected")));
            this.buttonPlay.Size = new System.Drawing.Size(57, 77);
            this.buttonPlay.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonPlay.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonPlay.TabIndex = 26;
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // buttonPause
            // 
            this.buttonPause.BackColor = System.Drawing.Color.Transparent;
            this.buttonPause.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonPause.Depress = ((System.Drawing.Image)(resources.GetObject("buttonPause.Depress")));
            this.buttonPause.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonPause.Disabled")));
            this.buttonPause.Hover = ((System.Drawing.Image)(resources.GetObject("buttonPause.Hover")));
            this.buttonPause.Location = new System.Drawing.Point(169, 280);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Normal = ((System.Drawing.Image)(resources.GetObject("buttonPause.Normal")));
            this.buttonPause.Selected = ((System.Drawing.Image)(resources.GetObject("buttonPause.Selected")));
            this.buttonPause.Size = new System.Drawing.Size(57, 77);
            this.buttonPause.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonPause.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonPause.TabIndex = 27;
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // buttonScanReverse
            // 
            this.buttonScanReverse.BackColor = System.Drawing.Color.Transparent;
            this.buttonScanReverse.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonScanReverse.Depress = ((System.Drawing.Image)(resources.GetObject("buttonScanReverse.Depress")));
            this.buttonScanReverse.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonScanReverse.Disabled")));
            this.buttonScanReverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonScanReverse.Hover = ((System.Drawing.Image)(resources.GetObject("buttonScanReverse.Hover")));
            this.buttonScanReverse.Location = new System.Drawing.Point(61, 280);
            this.buttonScanReverse.Name = "buttonScanReverse";
            this.buttonScanReverse.Normal = ((System.Drawing.Image)(resources.GetObject("buttonScanReverse.Normal")));
            this.buttonScanReverse.Selected = ((System.Drawing.Image)(resources.GetObject("buttonScanReverse.Selected")));
            this.buttonScanReverse.Size = new System.Drawing.Size(42, 77);
            this.buttonScanReverse.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonScanReverse.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonScanReverse.TabIndex = 24;
            this.buttonScanReverse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonScanReverse.Click += new System.EventHandler(this.buttonScanReverse_Click);
            this.buttonScanReverse.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonScanReverse_KeyUp);
            this.buttonScanReverse.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonScanReverse_KeyDown);
            this.buttonScanReverse.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonScanReverse_MouseUp);
            this.buttonScanReverse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonScanReverse_MouseDown);
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.Color.Transparent;
            this.buttonStop.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonStop.Depress = ((System.Drawing.Image)(resources.GetObject("buttonStop.Depress")));
            this.buttonStop.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonStop.Disabled")));
            this.buttonStop.Hover = ((System.Drawing.Image)(resources.GetObject("buttonStop.Hover")));
            this.buttonStop.Location = new System.Drawing.Point(226, 280);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Normal = ((System.Drawing.Image)(resources.GetObject("buttonStop.Normal")));
            this.buttonStop.Selected = ((System.Drawing.Image)(resources.GetObject("buttonStop.Selected")));
            this.buttonStop.Size = new System.Drawing.Size(52, 77);
            this.buttonStop.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonStop.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.buttonStop.TabIndex = 28;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSelection);
            this.tabControl1.Controls.Add(this.tabPageControls);
            this.tabControl1.Location = new System.Drawing.Point(24, 48);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(400, 400);
            this.tabControl1.TabIndex = 235;
            // 
            // tabPageSelection
            // 
            this.tabPageSelection.Controls.Add(this.lb_numitems);
            this.tabPageSelection.Controls.Add(this.lb_totalitems);
            this.tabPageSelection.Controls.Add(this.tb_count);
            this.tabPageSelection.Controls.Add(this.listBoxNavigation);
            this.tabPageSelection.Controls.Add(this.gradientPanel2);
            this.tabPageSelection.Controls.Add(this.PlaySelectButton);
            this.tabPageSelection.Controls.Add(this.label4);
            this.tabPageSelection.Controls.Add(this.label3);
            this.tabPageSelection.Controls.Add(this.label2);
            this.tabPageSelection.Location = new System.Drawing.Point(4, 22);
            this.tabPageSelection.Name = "tabPageSelection";
            this.tabPageSelection.Size = new System.Drawing.Size(392, 374);
            this.tabPageSelection.TabIndex = 0;
            this.tabPageSelection.Text = "Selection";
            // 
            // lb_numitems
            // 
            this.lb_numitems.Location = new System.Drawing.Point(119, 304);
            this.lb_numitems.Name = "lb_numitems";
            this.lb_numitems.Size = new System.Drawing.Size(76, 69);
            this.lb_numitems.TabIndex = 243;
            this.lb_numitems.Visible = false;
            // 
            // lb_totalitems
            // 
            this.lb_totalitems.Location = new System.Drawing.Point(14, 304);
            this.lb_totalitems.Name = "lb_totalitems";
            this.lb_totalitems.Size = new System.Drawing.Size(76, 69);
            this.lb_totalitems.TabIndex = 242;
            this.lb_totalitems.Visible = false;
            // 
            // tb_count
            // 
            this.tb_count.Location = new System.Drawing.Point(230, 304);
            this.tb_count.Name = "tb_count";
            this.tb_count.Size = new System.Drawing.Size(64, 20);
            this.tb_count.TabIndex = 238;
            this.tb_count.Text = "";
            this.tb_count.Visible = false;
            // 
            // listBoxNavigation
            // 
            this.listBoxNavigation.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxNavigation.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.listBoxNavigation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listBoxNavigation.ItemHeight = 23;
            this.listBoxNavigation.Location = new System.Drawing.Point(0, 23);
            this.listBoxNavigation.Name = "listBoxNavigation";
            this.listBoxNavigation.ScrollAlwaysVisible = true;
            this.listBoxNavigation.ScrollBarPercentOfMaxHorizontal = 0;
            this.listBoxNavigation.ScrollBarPercentOfMaxVertical = 0;
            this.listBoxNavigation.Size = new System.Drawing.Size(392, 257);
            this.listBoxNavigation.TabIndex = 0;
            this.listBoxNavigation.DoubleClick += new System.EventHandler(this.listBoxNavigation_DoubleClick);
            this.listBoxNavigation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listBoxNavigation_KeyUp);
            this.listBoxNavigation.ScrollExpanded += new ScrollEventHandlerExpanded(this.listBoxNavigation_ScrollExpanded);
            this.listBoxNavigation.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MouseWheel_custom);
            // 
            // gradientPanel2
            // 
            this.gradientPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel2.HasBottomBorder = true;
            this.gradientPanel2.HasTopBorder = false;
            this.gradientPanel2.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel2.Name = "gradientPanel2";
            this.gradientPanel2.PanelType = Quasario.Designer.Controls.GradientPanelType.Listitem;
            this.gradientPanel2.Size = new System.Drawing.Size(392, 23);
            this.gradientPanel2.TabIndex = 6;
            this.gradientPanel2.Text = "Music";
            // 
            // PlaySelectButton
            // 
            this.PlaySelectButton.BackColor = System.Drawing.Color.Transparent;
            this.PlaySelectButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PlaySelectButton.Depress = ((System.Drawing.Image)(resources.GetObject("PlaySelectButton.Depress")));
            this.PlaySelectButton.Disabled = ((System.Drawing.Image)(resources.GetObject("PlaySelectButton.Disabled")));
            this.PlaySelectButton.Hover = ((System.Drawing.Image)(resources.GetObject("PlaySelectButton.Hover")));
            this.PlaySelectButton.Location = new System.Drawing.Point(327, 288);
            this.PlaySelectButton.Name = "PlaySelectButton";
            this.PlaySelectButton.Normal = ((System.Drawing.Image)(resources.GetObject("PlaySelectButton.Normal")));
            this.PlaySelectButton.Selected = ((System.Drawing.Image)(resources.GetObject("PlaySelectButton.Selected")));
            this.PlaySelectButton.Size = new System.Drawing.Size(57, 77);
            this.PlaySelectButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.PlaySelectButton.Style = Quasario.Common.Driver.C4Style.StateImage;
            this.PlaySelectButton.TabIndex = 237;
            this.PlaySelectButton.Click += new System.EventHandler(this.PlaySelectButton_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(117, 282);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 241;
            this.label4.Text = "<num_items>";
            this.label4.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 282);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 23);
            this.label3.TabIndex = 240;
            this.label3.Text = "<total_items>";
            this.label3.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(222, 282);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 239;
            this.label2.Text = "Num In Listbox";
            this.label2.Visible = false;
            // 
            // tabPageControls
            // 
            this.tabPageControls.Controls.Add(this.label1);
            this.tabPageControls.Controls.Add(this.labelTitle);
            this.tabPageControls.Controls.Add(this.labelTimeRem);
            this.tabPageControls.Controls.Add(this.labelTime);
            this.tabPageControls.Controls.Add(this.labelAlbum);
            this.tabPageControls.Controls.Add(this.labelArtist);
            this.tabPageControls.Controls.Add(this.labelProgress);
            this.tabPageControls.Controls.Add(this.buttonPause);
            this.tabPageControls.Controls.Add(this.buttonScanFoward);
            this.tabPageControls.Controls.Add(this.buttonSkipReverse);
            this.tabPageControls.Controls.Add(this.buttonScanReverse);
            this.tabPageControls.Controls.Add(this.buttonPlay);
            this.tabPageControls.Controls.Add(this.buttonStop);
            this.tabPageControls.Controls.Add(this.buttonSkipForward);
            this.tabPageControls.Location = new System.Drawing.Point(4, 22);
            this.tabPageControls.Name = "tabPageControls";
            this.tabPageControls.Size = new System.Drawing.Size(392, 374);
            this.tabPageControls.TabIndex = 1;
            this.tabPageControls.Text = "Now Playing";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(368, 22);
            this.label1.TabIndex = 37;
            this.label1.Text = "Now Playing";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(12, 80);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(368, 48);
            this.labelTitle.TabIndex = 36;
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelTimeRem
            // 
            this.labelTimeRem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelTimeRem.Location = new System.Drawing.Point(200, 232);
            this.labelTimeRem.Name = "labelTimeRem";
            this.labelTimeRem.Size = new System.Drawing.Size(176, 32);
            this.labelTimeRem.TabIndex = 35;
            this.labelTimeRem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTime
            // 
            this.labelTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelTime.Location = new System.Drawing.Point(16, 232);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(176, 32);
            this.labelTime.TabIndex = 34;
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAlbum
            // 
            this.labelAlbum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelAlbum.Location = new System.Drawing.Point(12, 176);
            this.labelAlbum.Name = "labelAlbum";
            this.labelAlbum.Size = new System.Drawing.Size(368, 48);
            this.labelAlbum.TabIndex = 33;
            this.labelAlbum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelArtist
            // 
            this.labelArtist.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelArtist.Location = new System.Drawing.Point(12, 128);
            this.labelArtist.Name = "labelArtist";
            this.labelArtist.Size = new System.Drawing.Size(368, 48);
            this.labelArtist.TabIndex = 32;
            this.labelArtist.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelProgress
            // 
            this.labelProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelProgress.Location = new System.Drawing.Point(12, 48);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(368, 16);
            this.labelProgress.TabIndex = 31;
            this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelIpodName
            // 
            this.labelIpodName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelIpodName.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelIpodName.Location = new System.Drawing.Point(0, 0);
            this.labelIpodName.Name = "labelIpodName";
            this.labelIpodName.Size = new System.Drawing.Size(456, 35);
            this.labelIpodName.TabIndex = 236;
            this.labelIpodName.Text = "iPort";
            this.labelIpodName.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ControlControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.labelIpodName);
            this.Controls.Add(this.tabControl1);
            this.Name = "ControlControl";
            this.Size = new System.Drawing.Size(456, 464);
            this.Load += new System.EventHandler(this.ControlControl_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageSelection.ResumeLayout(false);
            this.tabPageControls.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The transport buttons send one-shot commands named after the Command enum value. They
		/// use DataToDriver because no reply is read.
		/// </summary>
		private void buttonSkipReverse_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.SKIP_REV.ToString()).Data);
		}

		private void buttonScanReverse_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.SCAN_REV.ToString()).Data);
		}

		private void buttonPlay_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.PLAY.ToString()).Data);
		}

		private void buttonPause_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.PAUSE.ToString()).Data);
		}

		private void buttonStop_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.STOP.ToString()).Data);
		}

		private void buttonScanFoward_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.SCAN_FWD.ToString()).Data);
		}

		private void buttonSkipForward_Click(object sender, System.EventArgs e)
		{
            m_driver.DataToDriver(new DriverCommand(Command.SKIP_FWD.ToString()).Data);
		}

		private void ControlControl_Load(object sender, System.EventArgs e)
		{
			// The current settings are requested synchronously when the control loads. An empty
			// reply skips the XML parsing.
			DriverCommand dcmdSend = new DriverCommand( 0, "QUERY_CURRENT_SETTINGS", "" );
			string strOut = m_driver.DataToDriverEx( dcmdSend.Data );
			
			if( strOut != "" )
			{
				XmlDocument xml = new XmlDocument();
				xml.LoadXml( strOut );
				
				XmlNode Node = xml.SelectSingleNode( "//powerstate" );
                if (Node != null)
                {
                    try
                    {
                        // The parsed power value stays local to this block, and a value that
                        // cannot be parsed is ignored.
                        bool power = bool.Parse(Node.InnerText);
                    }
                    catch
                    {
                    }
                }

				Node = xml.SelectSingleNode( "//trackstate" );
            }
			// The dock's shuffle, repeat and name arrive a moment later, through PropertyChanged.
			m_driver.LoadState();
			this.Invalidate();
			// If the driver is already busy at load time, the list is greyed the same way the busy
			// property does it.
			if (m_driver.Busy)
			{
                listBoxNavigation.ForeColor = SystemColors.GrayText;
			}
		}


		private void listBoxNavigation_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// LIST_SELECT is sent even with no selection, just without the ITEM parameter. Any
				// exception, including a failed cast of the selected item, is swallowed.
				DriverCommand dcmdSend = new DriverCommand( 0, "LIST_SELECT", "");

				IPortListItem nli = (IPortListItem) listBoxNavigation.SelectedItem;

				if( nli != null )
				{
					dcmdSend.AddStaticParameter( "ITEM", "NUMBER", nli.ID );
				}

				string strOut = m_driver.DataToDriverEx( dcmdSend.Data );
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Asks for more items when the view reaches the bottom of the loaded rows and the reported
		/// total is larger than the row count. At 23-pixel rows in a 257-pixel list, about 11 rows
		/// fit, so TopIndex equals Count-11 when the last row is visible.
		/// </summary>
		private void Check_GetNext()
		{	
            if ( (listBoxNavigation.TopIndex == listBoxNavigation.Items.Count-11) &&
                 m_totalItems > listBoxNavigation.Items.Count && !m_GottenItems )
			{
				m_GottenItems = true;
				DriverCommand dcmd = new DriverCommand( 0, "GET_NEXT", "" );

				dcmd.AddStaticParameter( "FIRST", "NUMBER", m_numTotal.ToString() );
				
				// Requests the remaining count, halved when it is over 100. For total 500 with 48
				// received, 452 are left, so NUM is 226 starting at FIRST 48.
				int iNum = m_totalItems - m_numTotal;
				
				if(iNum > 100)
				    iNum /= 2;
		
				dcmd.AddStaticParameter( "NUM", "NUMBER", iNum.ToString() );

				string strOut = m_driver.DataToDriverEx( dcmd.Data );
			}

		}
		private void listBoxNavigation_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
 			// Return and Space act like a double-click. The bottom check runs after every key
 			// because keyboard movement can scroll the list.
 			if( e.KeyCode == Keys.Return || e.KeyCode == Keys.Space )
			{
				listBoxNavigation_DoubleClick(sender, null );
			}
			
			Check_GetNext();
		}

		private void PlaySelectButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				IPortListItem nli = (IPortListItem) listBoxNavigation.SelectedItem;
				if( nli != null )
				{
  					// Items with IDs -1, -2 or -3 send nothing.
  					if(nli.ID != "-1" && nli.ID != "-2" && nli.ID != "-3")
  					{					
  						DriverCommand dcmd = new DriverCommand( 0, "SELECT_PLAY", "");
  						dcmd.AddStaticParameter( "INDEX", "NUMBER", nli.ID );
  				        string strOut = m_driver.DataToDriverEx( dcmd.Data );
  					}
				}
				else
				{
					DriverCommand dcmd = new DriverCommand( 0, "SELECT_PLAY", "");
					// With nothing selected, SELECT_PLAY is sent with index -1.
					dcmd.AddStaticParameter( "INDEX", "NUMBER", "-1" );
  				    string strOut = m_driver.DataToDriverEx( dcmd.Data );
				}
			}
			catch
			{
				// Any exception while selecting, such as a selected item of the wrong type, is
				// shown in the list header.
				gradientPanel2.Text = "Error";
			}

		}

		private void buttonScanFoward_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
    		// Pressing the scan buttons sends START_SCAN_FWD or START_SCAN_REV, and releasing them
    		// sends the matching STOP command. A Click on the same button also sends its separate
    		// SCAN command.
    		m_driver.DataToDriver(new DriverCommand("START_SCAN_FWD").Data); 
		}

		private void buttonScanFoward_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("START_SCAN_FWD").Data); 
		}

		private void buttonScanReverse_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("START_SCAN_REV").Data); 
		}

		private void buttonScanReverse_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("START_SCAN_REV").Data); 
		}

		private void buttonScanFoward_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("STOP_SCAN_FWD").Data); 
		}

		private void buttonScanFoward_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("STOP_SCAN_FWD").Data); 
		}

		private void buttonScanReverse_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("STOP_SCAN_REV").Data); 
		}

		private void buttonScanReverse_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
    		m_driver.DataToDriver(new DriverCommand("STOP_SCAN_REV").Data); 
		}

		/// <summary>
		/// Scrollbar movement runs the same bottom-of-list check as keys.
		/// </summary>
		private void listBoxNavigation_ScrollExpanded(object sender, ScrollEventArgsExpanded e)
		{
			Check_GetNext();
		}

		private void MouseWheel_custom(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The mouse wheel also scrolls the list, so it runs the same check.
			Check_GetNext();
		}
	}
}
