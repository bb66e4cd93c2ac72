namespace Quasario.Designer.Controls {
  using System;
  using System.Drawing;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Quasario.Designer.Interfaces;
  using Quasario.Client;

  /// <summary>
  /// BrowseSystemItemsForm
  /// </summary>
  public class BrowseSystemItemsForm : System.Windows.Forms.Form {
    private System.Windows.Forms.Label m_description;
    private System.Windows.Forms.Button m_okButton;
    private System.Windows.Forms.Button m_cancelButton;
    private DeviceTree m_deviceTree;
    private System.ComponentModel.Container components;
    private System.Collections.ArrayList m_checkedItems;
    private string[] m_deviceTypes = null;
    private bool m_multiSelect;
    private bool m_includeRooms;
    /// <summary>
    /// Devices only until a caller sets ItemFilter before the form loads.
    /// </summary>
    private ItemFilter m_itemFilter = ItemFilter.Devices;//default it to only devices
    private AddItemCallback m_addItemCallback = null;
    // Mono drops a tree's selection when the closed dialog's handle goes: the node last selected is kept here.
    private TreeNode m_selectedNode;

    /// <summary>
    /// Creates a new BrowseSystemItemsForm
    /// </summary>
    public BrowseSystemItemsForm() {
  
      InitializeComponent();

      // Must run after InitializeComponent, because the setter writes to m_deviceTree.
      MultiSelect  = true;

      Icon = Utility.LoadApplicationIcon();
    }

    /// <summary>
    /// Disposes any watched objects.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.m_description = new System.Windows.Forms.Label();
      this.m_okButton = new System.Windows.Forms.Button();
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.m_deviceTree = new DeviceTree();
      this.SuspendLayout();
      // 
      // m_description
      // 
      this.m_description.Anchor =
        ((AnchorStyles)(AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right));
      this.m_description.Location = new System.Drawing.Point(8, 8);
      this.m_description.Name = "m_description";
      this.m_description.Size = new System.Drawing.Size(288, 40);
      this.m_description.TabIndex = 0;
      // 
      // m_okButton
      // 
      this.m_okButton.Anchor =
        ((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Right));
      this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_okButton.Location = new System.Drawing.Point(126, 350);
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.TabIndex = 1;
      this.m_okButton.Text = "OK";
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.Anchor =
        ((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Right));
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_cancelButton.Location = new System.Drawing.Point(214, 350);
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.TabIndex = 2;
      this.m_cancelButton.Text = "Cancel";
      // 
      // m_deviceTree
      // 
      this.m_deviceTree.AllowDrop = true;
      this.m_deviceTree.Anchor = 
        ((AnchorStyles)(AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right));
      this.m_deviceTree.CheckBoxes = true;
      this.m_deviceTree.DropTarget = null;
      this.m_deviceTree.FullRowSelect = true;
      this.m_deviceTree.HideSelection = false;
      this.m_deviceTree.HotTracking = true;
      this.m_deviceTree.ItemHeight = 18;
      this.m_deviceTree.LabelEdit = true;
      this.m_deviceTree.Location = new System.Drawing.Point(16, 56);
      this.m_deviceTree.Name = "m_deviceTree";
      this.m_deviceTree.ShowRootLines = false;
      this.m_deviceTree.Size = new System.Drawing.Size(272, 280);
      this.m_deviceTree.TabIndex = 3;
      this.m_deviceTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCheck);
      this.m_deviceTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeSelect);
      this.m_deviceTree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { m_selectedNode = e.Node; };
      // 
      // BrowseSystemItemsForm
      // 
      this.AcceptButton = this.m_okButton;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.m_cancelButton;
      this.ClientSize = new System.Drawing.Size(304, 382);
      this.Controls.Add(this.m_deviceTree);
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_okButton);
      this.Controls.Add(this.m_description);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BrowseSystemItemsForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Choose System Items";
      this.Load += new System.EventHandler(this.OnLoad);
      this.ResumeLayout(false);
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets or sets MultiSelect. If true, multiple items can be checked
    /// </summary>
    public bool MultiSelect {
      get {
        return m_multiSelect;
      }
      set {
        m_multiSelect = value;
        // Checkboxes appear only in multi-select. In single-select the dialog returns the selected
        // node instead; see AddCheckedChildren.
        m_deviceTree.CheckBoxes = m_multiSelect;
      }
    }

    /// <summary>
    /// AddCallback. Called when we should create a new connection.
    /// </summary>
    public AddItemCallback AddItemCallback {
      set {
        // Stored only. It reaches the tree in OnLoad, so it must be set before the form is shown.
        m_addItemCallback = value;
      }
    }

    /// <summary>
    /// Sets the description of the window
    /// </summary>
    public string Description {
      get {
        return m_description.Text;
      }
      set {
        m_description.Text = value;
      }
    }

    /// <summary>
    /// Device Types.  Values maybe "anydevice.c4i", "roomdevice.c4i", "c4_agent.c4i", or specific device name ("OnkyoTXNR800.c4i")
    /// </summary>
    public string[] DeviceTypes {
      get {
        return m_deviceTypes;
      }
      set {
        // The value must not be null, since the loop below enumerates it.
        m_deviceTypes = value;

        // test device types to see if we should include room devices
        foreach(string deviceType in m_deviceTypes) {
		      // Listing "roomdevice.c4i" makes rooms selectable. IsItemAllowed then stops
		      // accepting variables.
		      if(deviceType == "roomdevice.c4i") {
			      m_includeRooms = true;
			      break;
		      }
		    }
      }
    }

    /// <summary>
    /// Gets or sets the item filter
    /// </summary>
    public ItemFilter ItemFilter {
      get {
        return m_itemFilter;
      }
      set {
        m_itemFilter = value;
        // add root lines to show hierarchy
        if((m_itemFilter & ItemFilter.Agents) == ItemFilter.Agents) {
          this.m_deviceTree.ShowRootLines = true;
        } 
      }  
    }

    /// <summary>
    /// Gets or sets the currently cheecked items in the tree
    /// </summary>
	  public ArrayList CheckedItems {
      get {
        // get checked children
        ArrayList items = new ArrayList();
		    // Reads the tree's current state, so the getter never returns the list given to the
		    // setter.
		    AddCheckedChildren(m_deviceTree.Nodes, items);

        return items;
      }
      set {
        // Kept only as the set of items to pre-check when the form loads.
        m_checkedItems = value;
      }
    }
    #endregion

    #region Private Members

    /// <summary>
    /// Test tree node to see if it is allowed to be returned by dialog
    /// </summary>
    /// <param name="node">TreeNode to test for availability</param>
    /// <returns>True if item is allowed</returns>
    bool IsItemAllowed(TreeNode node) {
		  // A device is allowed when its own ConfigDataFile, or its ProtocolDevice's, matches an
		  // entry in DeviceTypes; with DeviceTypes null no device qualifies. Other nodes allow
		  // rooms when rooms are included, otherwise only variables. Example: {"roomdevice.c4i"}
		  // accepts rooms but no variables.
		  bool allowed = false;
		  // Test if item is device
		  ProxyDevice device = node.Tag as ProxyDevice;
		  if(device != null) {
        // check type of connection if filter is correct
        if(device != null && m_deviceTypes != null) {
          foreach(string deviceType in m_deviceTypes) {
            if(device.ConfigDataFile == deviceType) {
              allowed = true;
              break;
            }
            if(device.ProtocolDevice != null && device.ProtocolDevice.ConfigDataFile == deviceType) {
              allowed = true;
              break;
            }
          }
        }
      } else {
        // test if item is a room
        if(m_includeRooms) {
          Room room = node.Tag as Room;
          if (room!=null) {
            allowed = true;
          }
        } else {
          Variable variable = node.Tag as Variable;
          allowed = (variable != null);
        }
      }

		  return allowed;
	  }

    /// <summary>
	  /// Adds all checked children
	  /// </summary>
	  /// <param name="nodes"></param>
	  /// <param name="items"></param>
	  void AddCheckedChildren(TreeNodeCollection nodes, ArrayList items) {
      // Multi-select walks the whole tree, including children of unchecked nodes. Single-select
      // ignores the nodes argument and yields at most the selected node.
      if(MultiSelect) {
		    // go through items in tree control
		    foreach(TreeNode node in nodes) {
			    // if item is checked and allowed, add it
          if(node.Checked && IsItemAllowed(node)) {
            items.Add(node.Tag);
          }
			    // add its children
			    AddCheckedChildren(node.Nodes, items);
		    }
      } else {
        if(m_selectedNode != null && IsItemAllowed(m_selectedNode)) {
          items.Add(m_selectedNode.Tag);
        }
      }
    }
    
    /// <summary>
    /// OnLoad handler
    /// </summary>
    /// <param name="sender">Object sending</param>
    /// <param name="e">Event arguments</param>
    void OnLoad(object sender, System.EventArgs e) {
      // initialize the tree
      m_deviceTree.Initialize(m_itemFilter, m_deviceTypes, m_addItemCallback);

      // check selected items
      if(m_checkedItems != null) {
        // Applied after Initialize so the nodes to check already exist in the tree.
        m_deviceTree.CheckItems(m_checkedItems);
      }
    }

    /// <summary>
    /// check children of tree node
    /// </summary>
    /// <param name="node">TreeNode to check</param>
    /// <param name="check">bool flag to check/uncheck node</param>
    void CheckChildren(TreeNode node, bool check) {
      // iterate through children
      foreach(TreeNode child in node.Nodes) {
        // set its check state
        child.Checked = check;
        // recurse to grandchildren
        this.CheckChildren(child, check);
      }
    }

    /// <summary>
    /// OnAfterCheck handler
    /// </summary>
    /// <param name="sender">Object sending</param>
    /// <param name="e">Event arguments</param>
    void OnAfterCheck(object sender, TreeViewEventArgs e) {
      // set check-state of children
      this.CheckChildren(e.Node, e.Node.Checked);
    }

    /// <summary>
    /// OnBeforeSelect handler
    /// </summary>
    /// <param name="sender">Object sending</param>
    /// <param name="e">Event arguments</param>
    void OnBeforeSelect(object sender, TreeViewCancelEventArgs e) {
      // if we are not multi select, test if item is allowed before it is selected
      if(!this.MultiSelect) {
        // In single-select, nodes the dialog would not return cannot become the selection.
        if(!IsItemAllowed(e.Node)) {
          e.Cancel = true;
        }
      }
    }

    #endregion
  }
}
