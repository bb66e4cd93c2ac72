/*
 * Shows one code item template as an icon picked by its type and a bold label whose text comes
 * from the item manager. Setting CodeItemData refreshes both at once. A double-click on the icon
 * adds a new code item under the assigned CodeItem through the code item manager. A press followed
 * by a move beyond the system drag threshold starts a drag-drop carrying the CodeItemData. Mouse
 * down sets the drag box and mouse up clears it, so a drag can only begin after a fresh press on
 * the icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Quasario.Designer.Interfaces;
using Quasario.Client;

namespace Quasario.Designer.Programming
{
  public class CodeItemDataControl : System.Windows.Forms.UserControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private System.Windows.Forms.PictureBox m_codeItemImage;
    private System.Windows.Forms.Label m_codeItemLabel;

    private Image m_commandImage;
    private Image m_conditionalImage;
    private Image m_loopImage;

    /// <summary>
    /// Area the pointer must leave before a drag starts, and Rectangle.Empty means no press is
    /// pending. For example, a 4x4 drag size and a press at (10,10) give a box from (8,8) to
    /// (12,12).
    /// </summary>
    Rectangle m_dragBox;
    /// <summary>
    /// Parent that a double-click adds under; double-clicks do nothing while this is null.
    /// </summary>
    CodeItem m_codeItem;

    public CodeItemData m_codeItemData;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.m_codeItemImage = new System.Windows.Forms.PictureBox();
      this.m_codeItemLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // m_codeItemImage
      // 
      this.m_codeItemImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_codeItemImage.Location = new System.Drawing.Point(8, 8);
      this.m_codeItemImage.Name = "m_codeItemImage";
      this.m_codeItemImage.Size = new System.Drawing.Size(24, 24);
      this.m_codeItemImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.m_codeItemImage.TabIndex = 3;
      this.m_codeItemImage.TabStop = false;
      this.m_codeItemImage.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.OnGiveDragFeedback);
      this.m_codeItemImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.m_codeItemImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.m_codeItemImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      // 
      // m_codeItemLabel
      // 
      this.m_codeItemLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
      this.m_codeItemLabel.UseMnemonic = false;
      this.m_codeItemLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.m_codeItemLabel.Location = new System.Drawing.Point(40, 0);
      this.m_codeItemLabel.Name = "m_codeItemLabel";
      this.m_codeItemLabel.Size = new System.Drawing.Size(256, 40);
      this.m_codeItemLabel.TabIndex = 2;
      this.m_codeItemLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // CodeItemDataControl
      // 
      this.BackColor = SystemColors.Window;
      this.Controls.Add(this.m_codeItemImage);
      this.Controls.Add(this.m_codeItemLabel);
      this.Name = "CodeItemDataControl";
      this.Size = new System.Drawing.Size(304, 40);
      this.ResumeLayout(false);
    }

		public CodeItemDataControl()
		{
      InitializeComponent();

      // Each icon is copied into a second Bitmap so that the stream-backed source and its stream
      // can be released at once, since GDI+ needs a stream-backed bitmap's stream to stay open.
      Stream commandStream = this.GetType().Assembly.GetManifestResourceStream( "Quasario.Designer.Programming.command.gif" );
      Bitmap commandSource = new Bitmap( commandStream );
      m_commandImage = new Bitmap( commandSource );
      commandSource.Dispose();
      commandStream.Close();

      Stream conditionalStream = this.GetType().Assembly.GetManifestResourceStream( "Quasario.Designer.Programming.conditional.gif" );
      Bitmap conditionalSource = new Bitmap( conditionalStream );
      m_conditionalImage = new Bitmap( conditionalSource );
      conditionalSource.Dispose();
      conditionalStream.Close();

      Stream loopStream = this.GetType().Assembly.GetManifestResourceStream( "Quasario.Designer.Programming.loop.gif" );
      Bitmap loopSource = new Bitmap( loopStream );
      m_loopImage = new Bitmap( loopSource );
      loopSource.Dispose();
      loopStream.Close();
		}

    public CodeItemData CodeItemData
    {
      get { return m_codeItemData; }
      set
      {
        m_codeItemData = value;
        // Label and icon are cleared first, so null data or a type matching no case leaves the
        // control blank.
        m_codeItemLabel.Text = "";
        m_codeItemImage.Image = null;

        if ( ( m_codeItemData != null ) )
        {
          m_codeItemLabel.Text = C4System.Instance.ItemManager.ReplaceText( value.DeviceID, value.Description );

          switch ( value.Type )
          {
            case CodeItemType.TypeCommand:
              m_codeItemImage.Image = m_commandImage;
              break;
            case CodeItemType.TypeConditional:
              m_codeItemImage.Image = m_conditionalImage;
              break;
            case CodeItemType.TypeLoop:
              m_codeItemImage.Image = m_loopImage;
              break;
          }
        }
      }
    }

    internal CodeItem CodeItem
    {
      get { return m_codeItem; }
      set { m_codeItem = value; }
    }
    private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // The first press of a double-click arrives with Clicks of 1 and still sets a drag box
      // before this branch runs on the second press.
      if ( ( e.Button == MouseButtons.Left ) && ( e.Clicks == 2 ) )
      {
        if ( ( CodeItem != null ) && ( m_codeItemData != null ) )
        {
          C4System.Instance.CodeItemManager.AddCodeItem( CodeItem, null, m_codeItemData.Type, m_codeItemData.DeviceID, m_codeItemData.Description, m_codeItemData.XmlData );
        }
      }
      else if ( ( e.Button == MouseButtons.Left ) && ( e.Clicks == 1 )  ) 
      {
        Size dragSize = SystemInformation.DragSize;
        // Centres the threshold box on the press point.
        m_dragBox = new Rectangle( new Point( e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2 ), dragSize );
      }
    }

    private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
      {
        // A drag starts only while the left button is held, after a press, once the pointer leaves
        // the box.
        if ( ( m_dragBox != Rectangle.Empty ) &&
          !m_dragBox.Contains( e.X, e.Y ) )
        {
          if ( m_codeItemData != null )
          {
            m_codeItemImage.DoDragDrop( m_codeItemData, DragDropEffects.All );
          }
        }
      }
    }

    private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Clearing here stops later moves from starting a drag without a new press.
      m_dragBox = Rectangle.Empty;
    }
    private void OnGiveDragFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
    {
      e.UseDefaultCursors = false;
    }
  }

  /// <summary>
  /// Carries a template's device, type, description and XML; this object is the drag-drop payload
  /// and supplies the arguments to AddCodeItem.
  /// </summary>
  public class CodeItemData
  {
    public int DeviceID;
    public CodeItemType Type;
    public string Description;
    public string XmlData;

    public CodeItemData( int deviceID, CodeItemType type, string desciption, string xmlData )
    {
      DeviceID = deviceID;
      Type = type;
      Description = desciption;
      XmlData = xmlData;
    }
  }

}
