using System;
using System.Windows.Forms;
using System.Xml;

namespace renretra
{
	/// <summary>
	/// The IO Extender's report: each value the device last sent, refreshed on UpdateDisplay.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		private Label labelStatus = new Label();
		private ListView listData = new ListView();

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			labelStatus.Name = "labelStatus";
			labelStatus.SetBounds(8, 8, 304, 20);
			listData.Name = "listData";
			listData.View = View.Details;
			listData.FullRowSelect = true;
			listData.Columns.Add("Item", 150, HorizontalAlignment.Left);
			listData.Columns.Add("Value", 150, HorizontalAlignment.Left);
			listData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listData.SetBounds(8, 32, 304, 200);
			Controls.Add(labelStatus);
			Controls.Add(listData);
			Size = new System.Drawing.Size(320, 240);
			// Subscribed here and removed in Dispose, so the driver stops calling into a disposed
			// control.
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(OnUpdateDisplay);
			// Shows the data the driver already holds, without waiting for the next report.
			OnUpdateDisplay();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(OnUpdateDisplay);
			}
			base.Dispose(disposing);
		}

		/// <summary>The device's data comes in off the UI thread; each value without child elements is a row.</summary>
		private void OnUpdateDisplay()
		{
			if (InvokeRequired)
			{
				// BeginInvoke only queues the refresh, so the driver's thread is not blocked
				// waiting on the UI.
				BeginInvoke(new EventHandlerDisplayUpdate(OnUpdateDisplay));
				return;
			}
			XmlDocument data = m_driver.LastData;
			// Cleared before the null check, so old rows never stay once the data is gone.
			listData.Items.Clear();
			labelStatus.Text = data == null ? "No report from the device yet." : "Last report from the device:";
			if (data == null)
			{
				return;
			}
			// Every element with no child elements, at any depth, is a row; elements with children
			// give no row. <a><b>1</b></a> gives the single row "b", "1".
			foreach (XmlElement element in data.SelectNodes("//*[not(*)]"))
			{
				listData.Items.Add(new ListViewItem(new string[] { element.Name, element.InnerText }));
			}
		}
	}
}
