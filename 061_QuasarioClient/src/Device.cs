/*
 * Represents one device item and the driver assembly that runs it. FromXml reads the config file
 * name and device data, loads the driver through the file manager, pushes the ID and name into it,
 * and initializes it. The Driver setter wires the driver's events back to the controller, file
 * manager and item manager. The static create method and the edit and export methods show driver
 * forms, serialize the driver's config as a devicedata element, and write it to a file or hand it
 * to the controller. Most other members forward to the driver and return empty or default values
 * when no driver is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
    public class Device : SystemItem
    {
		private static readonly ILog log = 	log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Null when the device has no driver or loading failed; most driver-facing members check
        /// for this.
        /// </summary>
        private IDriver m_driver = null;
        private string m_assemblyName = null;
        /// <summary>
        /// Name of the config data file behind this device. EditConfigData compares it across
        /// devices to find which ones share a configuration, then points it at a newly generated
        /// file name.
        /// </summary>
        private string m_configDataFile = null;

        private string m_manufacturer = "";
        private string m_model = "";

        internal Device()
        {
        }

        internal override void FromXml(XmlNode node)
        {
            // The base call comes first so that ID and Name are already set when they are handed
            // to the driver below.
            base.FromXml(node);

            // Parse out the config_data_file element
            XmlNode itemdata = node["itemdata"];
            // Without an itemdata element the file name stays null.
            if (itemdata != null)
            {
                this.m_configDataFile = XmlConvert.ToText(itemdata["config_data_file"]);
            }


            // Parse out of the device data element
            XmlNode devicedata = node["devicedata"];
            if (devicedata != null)
            {
                // Make sure the assembly has been specified since you could have a device without a driver
                string xml = devicedata.OuterXml;
                m_assemblyName = XmlConvert.ToText(devicedata["control"]);
                m_model = XmlConvert.ToText(devicedata["model"]);
                m_manufacturer = XmlConvert.ToText(devicedata["manufacturer"]);
                // An empty control element means a device with no driver, so no load is tried and
                // no message is shown.
                if (AssemblyName.Length > 0)
                {
                    // Assigning through the property attaches the driver's event handlers before
                    // Initialize runs, so a driver that raises events during setup is already
                    // connected.
                    Driver = C4System.Instance.FileManager.LoadDriver(AssemblyName, xml);
                    if (Driver != null)
                    {
                        // Copies this device's ID into Driver.DeviceID.
                        SetID(ID);
                        // we need to set the name before initializing since some drivers setup media after initialization...
                        Driver.Name = Name;
                        Driver.Initialize();
                        // Returning here skips the failure message, which is shown only when the
                        // loader gives back null.
                        return;
                    }

                    // Notify the user that the driver failed 
                    string message = String.Format("The {0} portion of the driver for '{1}' failed to initialize.\nSome of the functionality may fail to work correctly within {0}."
                                                   , Application.ProductName
                                                   , this.Name);
                    C4System.Instance.ShowMessageBox(message
                                                     , Application.ProductName
                                                     , MessageBoxButtons.OK
                                                     , MessageBoxIcon.Error
                                                     , MessageBoxDefaultButton.Button1);
                }
            }
        }

        public IDriver Driver
        {
            get { return this.m_driver; }
            internal set
            {
                // Handlers go onto whatever driver is assigned; a null assignment only clears the
                // field.
                this.m_driver = value;

                // Attach the events
                if (this.m_driver != null)
                {
                    // Each driver event is answered by a private handler below. The handlers act
                    // with this device's ID or query the shared item, file and media managers.
                    m_driver.SendToDevice += new SendToDeviceEventHandler(OnSendToDevice);
                    m_driver.SendToDeviceEx += new SendToDeviceExEventHandler(OnSendToDeviceEx);
                    m_driver.GetDevicesByType += new GetDevicesByTypeEventHandler(OnGetDevicesByType);
                    m_driver.GetControllers += new GetControllersEventHandler(OnGetControllers);
                    m_driver.LoadImage += new LoadImageEventHandler(OnLoadImage);
                    m_driver.SaveImage += new SaveImageEventHandler(OnSaveImage);
                    m_driver.MediaScanningProgressChanged += new MediaScanningProgressChangedEventHandler(OnMediaScanningProgressChanged);
                }
            }
        }

		/// <summary>
		/// Null when there is no driver or the driver does not implement IDriverProperties.
		/// </summary>
		public IDriverProperties IDriverProperties
		{
		    get { return m_driver as IDriverProperties; }
		}

		internal string AssemblyName{ get { return m_assemblyName; } }
		
		
		public string ConfigDataFile { get { return m_configDataFile; } }

		public string Manufacturer { get { return m_manufacturer; } }

		public string Model { get { return m_model; } }

        /// <summary>
        /// Overridden so that the driver's DeviceID follows each change to the item ID.
        /// </summary>
        internal override void SetID(int id)
        {
            base.SetID(id);
            if (Driver != null)
            {
                Driver.DeviceID = id;
            }
        }

        /// <summary>
        /// Creates a new driver config file from a template. The file at info.Path is read whole
        /// and fed to the driver loader, and a temporary Device is built only so the driver gets
        /// its event wiring and can supply its Create form. When the user confirms, the driver's
        /// config is wrapped in a devicedata element, and manufacturer, model and proxy are read
        /// back out of it. The text is then written over info.Path when edit is true, or to a
        /// freshly generated unique name otherwise. Write failures are logged; earlier failures,
        /// such as an unreadable template, are shown in a message box.
        /// </summary>
        public static void  CreateNewConfigDataFile(ConfigInfo info, bool edit)
        {
            //  Read out the contents of the file
            try
            {
                StreamReader sr = new StreamReader(info.Path);
                string data = sr.ReadToEnd();
                sr.Close();

                // Load up the driver outside of the normal device driver loading
                IDriver driver = C4System.Instance.FileManager.LoadDriver(info.AssemblyName, data);
                if (driver != null)
                {
                    // Create an instance of this driver so that we can get the data from it
                    Device device = new Device();
                    device.Driver = driver;

                    // Launch the configuration form
                    System.Windows.Forms.Form form = device.CreateForm(DriverFormType.Create);
                    if (form != null)
                    {
                        if (DialogResult.OK == form.ShowDialog(C4System.Instance.OwnerWindow))
                        {
                            try
                            {
                                // Store the new device
                                StringWriter w = new StringWriter();
                                XmlTextWriter xw = new XmlTextWriter(w);
                                xw.Formatting = Formatting.Indented;
                                xw.WriteStartElement("devicedata");
                                driver.GetConfigData(xw);
                                xw.WriteEndElement(); // devicedata
                                xw.Close();
                                string configData = w.ToString();
                                // The text is parsed again so that XPath can pick out the values
                                // that name the file.
                                XmlDocument doc = XmlConvert.CreateDocument(configData);
                                if (doc != null)
                                {
                                    // Assemble the driver name from the manufacturer and model in the driver xml file
                                    string manufacturer = XmlConvert.ToText(doc.SelectSingleNode("//devicedata/manufacturer"));
                                    string model = XmlConvert.ToText(doc.SelectSingleNode("//devicedata/model"));
                                    // The proxy element is searched anywhere in the document, not
                                    // only under devicedata.
                                    string proxyName = XmlConvert.ToText(doc.SelectSingleNode("//proxy"));

                                    string fileName = info.Path;
                                    if (!edit)
                                    {
                                        fileName = C4System.Instance.ConfigDataManager.GenerateUniqueFilename(proxyName, manufacturer, model, true);
                                    }
                                    // File.CreateText overwrites an existing file, which the edit
                                    // path relies on when it reuses info.Path.
                                    StreamWriter streamWriter = System.IO.File.CreateText(fileName);
                                    streamWriter.Write(configData);
                                    streamWriter.Close();

                                    // Notify the user of the information
                                    if (edit)
                                    {
                                        C4System.Instance.ShowMessageBox("The changes to your driver have been saved.\n\nDevices in the system that use this driver must be removed\nand then re-added for the changes to take effect.",
                                                                         Application.ProductName,
                                                                         MessageBoxButtons.OK,
                                                                         MessageBoxIcon.Information,
                                                                         MessageBoxDefaultButton.Button1);
                                    }
                                    else
                                    {
                                        C4System.Instance.ShowMessageBox("Your new driver has been saved and can be accessed from the 'Search' tab.",
                                                                         Application.ProductName,
                                                                         MessageBoxButtons.OK,
                                                                         MessageBoxIcon.Information,
                                                                         MessageBoxDefaultButton.Button1);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                log.Error("Error writing config data file to disk.", ex);
                            }
                        }
                        // The form is disposed whether the dialog was accepted or cancelled.
                        form.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                C4System.Instance.ShowMessageBox(ex.Message,
                                                 "Error", 
                                                 MessageBoxButtons.OK, 
                                                 MessageBoxIcon.Error, 
                                                 MessageBoxDefaultButton.Button1);
            }
        }

        public bool CanEditConfigData
        {
            get
            {
                // False when there is no driver; otherwise reports whether the driver offers a
                // Configure form.
                bool canEdit = false;
                if (this.Driver != null)
                {
                    canEdit = Driver.HasForm(DriverFormType.Configure);
                }
                return canEdit;
            }
        }

        /// <summary>
        /// Shows the driver's Configure form and, on OK, saves the edited config under a new file
        /// name. The config is serialized, stamped as user edited with the current time, rewrapped
        /// in a devicedata element, and given a name that no device currently uses. If other
        /// devices share this device's current file, the user chooses. Yes moves them to the new
        /// file and reloads their drivers, No updates only this device, and Cancel saves nothing.
        /// Errors after the dialog are logged; errors creating or showing the form go to a message
        /// box.
        /// </summary>
        public void EditConfigData()
        {
            try
            {
                if (Driver != null)
                {
					Form form = CreateForm(DriverFormType.Configure);
					if (form != null && DialogResult.OK == form.ShowDialog(C4System.Instance.OwnerWindow))
					{
						try
						{                                
							// Store the new device
							StringWriter w = new StringWriter();
							XmlTextWriter xw = new XmlTextWriter(w);
							xw.Formatting = Formatting.Indented;
							xw.Indentation = 4;
							xw.IndentChar =  ' ';
							xw.WriteStartElement("devicedata");
							Driver.GetConfigData(xw);
							xw.WriteEndElement(); // devicedata
							xw.Close();
							string configData = w.ToString();

							// set the creator to 'user edited'
							XmlDocument doc = XmlConvert.CreateDocument(configData);
							if (doc != null)
							{
								XmlNode root = doc.SelectSingleNode("//devicedata");
								if(root != null)
								{
									// A path starting with // searches from the document root, not
									// from root, so the first creator element anywhere in the
									// document is the one changed.
									XmlNode creatorNode = root.SelectSingleNode("//devicedata/creator");
									if (creatorNode != null)
									{
										creatorNode.InnerText = "User Edited";
									}
									XmlNode timeNode = root.SelectSingleNode("//devicedata/modified");
									if(timeNode != null)
									{
										IFormatProvider format = new CultureInfo("en-US", true);
										// en-US formatting keeps the timestamp text independent of
										// the machine's culture settings.
										timeNode.InnerText = DateTime.Now.ToString(format);
									}
								}

								StringWriter sw = new StringWriter();
								XmlTextWriter wr = new XmlTextWriter(sw);
								wr.Formatting = Formatting.Indented;
								wr.WriteStartElement("devicedata");
								// WriteRaw copies the edited children verbatim, without
								// re-escaping, under a fresh devicedata element. This is the text
								// that every later step saves.
								wr.WriteRaw(root.InnerXml);
								wr.WriteEndElement();
								wr.Close();
								configData = sw.ToString();

								// find all device items using this driver and associate this device with them.  This prevents
								// data being cross-contaminated between drivers, yet allows for uniform driver data. 
								ArrayList devices = C4System.Instance.ItemManager.GetAllDevices();
								ArrayList matches = new ArrayList();
								string original = "";
								string oldDataFile = "";
								// Finds this device's entry among all devices to learn its current
								// config file name.
								foreach(Device d in devices)
								{
									if (d.Equals(this))
									{
										original = d.ConfigDataFile;
									}
								}
								oldDataFile = original;

								// create a new pathname for the edited config data file
								int index = 0;
								bool uniqueTag = false;
								while(!uniqueTag)
								{
									string tail1 = "_UE.c4i";
									string tail2 = "_" + index + "_NUE.c4i";
									index++;
									if (oldDataFile.EndsWith(tail1))
									{
										oldDataFile = oldDataFile.Replace(tail1, tail2);
									}
									else
									{
										// need to check twice for second edit of same driver
										if (oldDataFile.EndsWith("_NUE.c4i"))
										{
											// pull off "_num" and "_NUE"
											oldDataFile = oldDataFile.Substring(0, oldDataFile.LastIndexOf("_"));
											oldDataFile = oldDataFile.Substring(0, oldDataFile.LastIndexOf("_"));
											oldDataFile = oldDataFile + tail2;
										}
										else
										{
											oldDataFile = oldDataFile.Replace(".c4i", tail2);
										}
									}
									// A name counts as unique only if no device at all, this one
									// included, currently uses it.
									uniqueTag = true;
									foreach(Device d in devices)
									{
										if (d.ConfigDataFile.Equals(oldDataFile))
										{
											// found an instance of this file name, try again
											uniqueTag = false;
										}
									}
								}

					    		
								// determine if other devices use the same data... only users will ever see that the driver is edited
								foreach(Device d in devices)
								{
									// Other devices sharing the original file, found by comparing
									// file names and excluding this device's ID.
									if (d.ConfigDataFile.Equals(original) && d.ID != this.ID)
									{
										// returned true, means other devices use the same data 
										matches.Add(d.ID);
									}
								}
								if (matches.Count > 0)
								{
									string text = "There are ";
									text += matches.Count;
									text += " other devices in your project that use the same driver, which you have edited.\n\nDo you want these changes to apply to them as well?";
									DialogResult dr = C4System.Instance.ShowMessageBox(text, "Edit Driver", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

									// 'Yes' does cause other devices with the same file as this one to receive the changes 
									if (dr == DialogResult.Yes)
									{
										// go through matched list and initalize each 
										foreach(Device d in devices)
										{
											// save this edited device's config data into the proper xml files
											if (d.ConfigDataFile.Equals(original) && d.ID != this.ID)
											{
												// Moving them onto the same new file keeps them
												// grouped together for the next edit.
												d.m_configDataFile = oldDataFile;
												C4System.Instance.Controller.EditDeviceData(d.ID, configData, oldDataFile);

												// reload the real driver after writing out to the correct xml files
												XmlDocument docData = XmlConvert.CreateDocument(configData);
												if (docData != null)
												{
													XmlNode newRootNode = docData["devicedata"];
													if (newRootNode != null)
													{
														// Their drivers are reloaded from the edited
														// devicedata element. This device's driver already
														// holds the edits from its form, so it is not
														// reloaded.
														d.Driver.LoadConfigData(newRootNode);
													}
												}
											} 
										}
									}
									// 'Cancel' means don't save anything 
									else if (dr == DialogResult.Cancel)
									{
										// Nothing has been saved yet, so cancelling leaves this
										// device and every other device on its original file.
										return;
									}
									// 'No' let's just fall through and save below
								}

								// Reached after Yes, after No, or when no other device shares the
								// file.
								m_configDataFile = oldDataFile;

								// edit the config data of this device
								C4System.Instance.Controller.EditDeviceData(ID, configData, oldDataFile);
							}
						}
						catch (Exception ex)
						{
							log.Error("Error writing config data file to disk.", ex);
						}
					}
				}
			}
			catch (Exception ex)
			{
				C4System.Instance.ShowMessageBox(ex.Message,
					"Error", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error, 
					MessageBoxDefaultButton.Button1);
			}
        }

        /// <summary>
        /// Builds an export copy of this device's config. The device XML is fetched from the
        /// controller by ID, and the devicedata element's manufacturer, model, name, creator and
        /// modified values are replaced where those elements exist. The element is then written to
        /// a unique file named from proxy, manufacturer and model. Failures are only logged, so the
        /// user sees no message when the export does not complete.
        /// </summary>
        public void ExportConfigData(string manufacturer, string model, string creator)
        {
            // We have to export the config data via a client function because the export can involve
            // modifications of the driver that happen in memory and cannot be pulled reliably via a live 
            // controller query.

            try
            {
                string deviceXml = C4System.Instance.Controller.GetItem(ID);
                XmlDocument doc = XmlConvert.CreateDocument(deviceXml);
                if (doc != null)
                {
                    XmlNode node = doc.SelectSingleNode("//devicedata");
                    if (node != null)
                    {
                        XmlNode manufacturerNode = node.SelectSingleNode("//devicedata/manufacturer");
                        if (manufacturerNode != null)
                        {
                            manufacturerNode.InnerText = manufacturer;
                        }
                        XmlNode modelNode = node.SelectSingleNode("//devicedata/model");
                        if (modelNode != null)
                        {
                            modelNode.InnerText = model;
                        }
                        XmlNode nameNode = node.SelectSingleNode("//devicedata/name");
                        if (nameNode != null)
                        {
                            // For example, manufacturer M and model 100 give the name M 100.
                            nameNode.InnerText = String.Format("{0} {1}",manufacturer, model);
                        }

                        XmlNode creatorNode = node.SelectSingleNode("//devicedata/creator");
                        if (creatorNode != null)
                        {
                            creatorNode.InnerText = creator;
                        }

                        XmlNode timeNode = node.SelectSingleNode("//devicedata/modified");
                        if (timeNode != null)
                        {
                            IFormatProvider format = new CultureInfo("en-US", true);
                            timeNode.InnerText = DateTime.Now.ToString(format);
                        }

                        // Assemble file name from proxy, manufacturuer and model
                        string proxyName = XmlConvert.ToText(doc.SelectSingleNode("//proxy"));
                        string fileName = C4System.Instance.ConfigDataManager.GenerateUniqueFilename(proxyName,manufacturer, model, true);

                        // The file uses the system default encoding and two-space indentation.
                        XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.Default);
                        writer.Formatting = Formatting.Indented;
                        writer.IndentChar = ' ';
                        writer.Indentation = 2;
                        if (node != null)
                        {
                            node.WriteTo(writer);
                        }
                        writer.Close();

                        // Notify the user of the information
                        C4System.Instance.ShowMessageBox("Your exported driver has been saved and can be accessed from the 'Search' tab.",
                                                         Application.ProductName,
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Information,
                                                         MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error writing config data file to disk.", ex);
            }
        }
   
        public virtual Room Room
        {
            // Null when the parent is not a Room.
            get { return this.Parent as Room; }
        }

        public override string ToString()
        {
            // Joins the room and device names with an arrow, for example Den->Tuner.
            return String.Format("{0}->{1}",this.Room.Name,this.Name);
        }

        private void OnSendToDevice(string data)
        {
            // An ID of -1 marks a device with no controller ID; data for such a device is dropped.
            if (ID != -1)
            {
                C4System.Instance.Controller.SendToDevice(ID, data);
            }
        }

        private string OnSendToDeviceEx(string data)
        {
            if (ID != -1)
            {
                return C4System.Instance.Controller.SendToDeviceEx(ID, data);
            }
            // Null tells the driver that nothing was sent.
            return null;
        }

        private Image OnLoadImage(string reference)
        {
            return C4System.Instance.FileManager.LoadImage(reference);
        }

        private void OnSaveImage(Image image, string reference)
        {
            C4System.Instance.FileManager.SaveImage(image, reference);
        }

        private ArrayList OnGetDevicesByType(string type)
        {
            // Collects the drivers, not the Device items, of each device matching the type, and
            // skips devices that have no driver.
            ArrayList devices = new ArrayList();
            ArrayList items = C4System.Instance.ItemManager.GetDevicesOfType(new string[]{type});
            foreach(Device dev in items)
            {
                if (dev.Driver != null)
                {
                   devices.Add(dev.Driver);
                }
            }
            return devices;
        }

        private List<IDriver> OnGetControllers()
        {
            // Scans all devices and keeps only loaded drivers that report IsController.
            List<IDriver> controllers = new List<IDriver>();
            ArrayList devices = C4System.Instance.ItemManager.GetAllDevices();
            foreach(Device dev in devices)
            {
                if (dev.Driver != null && dev.Driver.IsController)
                {
                    controllers.Add(dev.Driver);
                }
            }
            return controllers;
        }

        /// <summary>
        /// Sends string </paramref>data</paramref> to an instance of a driver
        /// running on a live controller.  Requires that a connection to a controller
        /// has already been established.
        /// </summary>
        public void SendToDevice(string data)
        {
            if (ID != -1)
            {
                C4System.Instance.Controller.SendToDevice(ID, data);
            }
        }

        /// <summary>
        /// Non-blocking version of the SendToDevice command, which returns a string '</paramref>asyncID</paramref>'
        /// which can be used to track the success or failure of the command. 
        /// </summary>
        public string SendToDeviceAsync(string data)
        {
            if (ID != -1)
            {
                return C4System.Instance.Controller.SendToDeviceEx(ID, data);
            }
            // Returned in place of an async ID when this device has no controller ID.
            return "Device ID invalid";
        }

		public override string[] DeviceType
		{
			get 
			{
				// Returns an empty array when no driver is loaded.
				if (Driver != null)
				{
					return Driver.GetServiceType();
				}
				else
				{
					return new string[]{};
				}
			}
		}
		
        #region Forms and controls

        private bool HasControl(DriverControlType controlType)
        {
            return Driver != null && Driver.HasControl(controlType);
        }

        /// <summary>
        /// Each call asks the driver for a new control. A driver exception is logged, and a control
        /// that is already disposed is logged and discarded; either case yields null.
        /// </summary>
        private Control CreateControl(DriverControlType controlType)
        {
            Control control = null;
            if (Driver != null)
            {
                try
                {
                    control = Driver.CreateControl(controlType);
                    if (control != null && control.IsDisposed)
                    {
						control = null;
                        log.Error(String.Format("{0}'s {1} control is already disposed.", Name, controlType.ToString()));
                    }
                }
                catch (Exception ex)
                {
				    log.Error(String.Format("Error obtaining {0} control from driver: '{1}'.", controlType.ToString(), this.Name), ex);
				}
            }
            return control;
        }

        /// <summary>
        /// Same handling as CreateControl, applied to forms.
        /// </summary>
        private Form CreateForm(DriverFormType formType)
        {
            Form form = null;
            if (Driver != null)
            {
                try
                {
                    form = Driver.CreateForm(formType);
                    if (form != null && form.IsDisposed)
					{
						form = null;
						log.Error(String.Format("{0}'s {1} form is already disposed.", Name, formType.ToString()));
                    }
			    }
                catch (Exception ex)
                {
                    log.Error(String.Format("Error obtaining {0} form from driver: '{1}'.", formType.ToString(), this.Name), ex);
				}
            }
            return form;
        }

        /// <summary>
        /// Each Has/Control pair below maps to one DriverControlType, and the Control getters build
        /// a new control on every read.
        /// </summary>
        public bool HasControlsControl
        {
            get { return HasControl(DriverControlType.Controls); }
        }

        public Control ControlsControl
        {
            get { return CreateControl(DriverControlType.Controls); }
        }

        public bool HasIconControl
        {
            get { return HasControl(DriverControlType.Icon); }
        }

        public Control IconControl
        {
            get { return CreateControl(DriverControlType.Icon); }
        }
        public bool HasPropertiesControl
        {
            get { return HasControl(DriverControlType.Properties); }
        }

        public Control PropertiesControl
        {
            get { return CreateControl(DriverControlType.Properties); }
        }
        public bool HasEventsControl
        {
            get { return HasControl(DriverControlType.Events); }
        }

        public Control EventsControl
        {
            get { return CreateControl(DriverControlType.Events); }
        }
        public bool HasCommandsControl
        {
            get { return HasControl(DriverControlType.Commands); }
        }

        public Control CommandsControl
        {
            get { return CreateControl(DriverControlType.Commands); }
        }
        public bool HasConditionalsControl
        {
            get { return HasControl(DriverControlType.Conditionals); }
        }

        public Control ConditionalsControl
        {
            get { return CreateControl(DriverControlType.Conditionals); }
        }
        public bool HasLoopsControl
        {
            get { return HasControl(DriverControlType.Loops); }
        }

        public Control LoopsControl
        {
            get { return CreateControl(DriverControlType.Loops); }
        }
        public bool HasNetworkControl
        {
            get { return HasControl(DriverControlType.Network); }
        }

        public Control NetworkControl
        {
            get { return CreateControl(DriverControlType.Network); }
        }
        public bool HasIdentifyControl
        {
            get { return HasControl(DriverControlType.Identify); }
        }

        public Control IdentifyControl
        {
            get { return CreateControl(DriverControlType.Identify); }
        }
        public bool HasMediaControl
        {
            get { return HasControl(DriverControlType.Media); }
        }

        public Control MediaControl
        {
            get { return CreateControl(DriverControlType.Media); }
        }
        #endregion

        #region Media Driver Support

        public virtual int MediaCount
        {
            get 
            {
                if (Driver != null)
                {
                    return Driver.MediaCount;
                }
                // Zero when no driver is loaded.
                return 0;
            }
        }

        public virtual MediaTypes MediaTypes
        {
            get 
            {
                if (Driver != null)
                {
                    return Driver.MediaTypes;
                }
                // MediaTypes.Invalid signals that no driver is loaded.
                return MediaTypes.Invalid;
            }
        }

        public virtual bool CanIdentifyMedia
        {
            get { return Driver != null && Driver.CanIdentifyMedia; }
        }

        public string MediaSharePath
        {
            get 
            {
                // Empty string, not null, when there is no file-based driver.
                string path = "";
                if (this.Driver != null)
                {
                    IFileBasedMediaDriver fileDriver = this.Driver as IFileBasedMediaDriver;
                    if (fileDriver != null)
                    {
                        path = fileDriver.MediaSharePath;
                    }
                }
                return path;
            }
        }

        public string MediaPath
        {
            get 
            {
                // Null when no usable path exists. The driver's value is used first, and the fixed
                // audio folder applies only when the driver returned null for that one config
                // file.
                string path = null;
                if (this.Driver != null)
                {
                    IFileBasedMediaDriver fileDriver = this.Driver as IFileBasedMediaDriver;
                    if (fileDriver != null)
                    {
                        path = fileDriver.MediaPath;
                    }

					// the digital audio driver provides no media path of its own, so its audio folder is used
					if (path == null && this.ConfigDataFile == "fenvotor.c4i")
					{
						path = "media\\audio";
					}
				}

                // normalize empty string to null to free driver from empty string checks
                if (path != null && path.Length == 0)
                {
                    path = null;
                }

                return path;
            }
        }

        public string PicturePath
        {
            get 
            {
                // Empty string when there is no file-based driver; unlike MediaPath, an empty
                // result is not turned into null.
                string path = "";
                if (this.Driver != null)
                {
                    IFileBasedMediaDriver fileDriver = this.Driver as IFileBasedMediaDriver;
                    if (fileDriver != null)
                    {
                        path = fileDriver.PicturePath;               
                    }
                }
                return path;
            }
        }

        public void IdentifyMedia(ArrayList IndicesToScan)
        {
            // Does nothing without a driver; otherwise the indices go to the driver unchanged.
            if (this.Driver != null)
            {
                Driver.IdentifyMedia(IndicesToScan);
            }
        }

        public void StopIdentifyMedia()
        {
            if (this.Driver != null)
            {
                Driver.StopIdentifyMedia();
            }
        }

        #endregion

        #region Broadcast Driver Support

        public string BroadcastSearchType
        {
            get
            {
                // Never returns null: an empty string covers a missing driver, a driver without
                // IBroadcastDriver, or a null search type.
                string path = null;
                if (this.Driver != null)
                {
                    IBroadcastDriver broadcastDriver = this.Driver as IBroadcastDriver;
                    if (broadcastDriver != null)
                    {
                        path = broadcastDriver.BroadcastSearchType;
                    }
                }
                if (path != null)
                {
                    return path;
                }
                return "";
            }
        }

        #endregion

        #region IDriver generic access support
        
        public bool HasCapability(string key)
        {
            bool has = false;
            if (this.Driver != null)
            {
                try
                {
                    has = this.Driver.HasCapability(key);
                }
                catch (Exception ex)
                {
                    log.Error("Error in HasCapability()", ex);
                }
            }
            return has;
        }

        public string GetCapability(string key)
        {
            // Empty string when there is no driver or the driver throws.
            string value = "";
            if (this.Driver != null)
            {
                try
                {
                    value = this.Driver.GetCapability(key);
                }
                catch (Exception ex)
                {
                    log.Error("Error in GetCapability()", ex);
                }
            }
            return value;
        }

        #endregion
	
        private void OnMediaScanningProgressChanged(int deviceId, int total, int current)
        {
            // Passes on the device ID the driver supplied, which need not be this device's ID.
            C4System.Instance.FireMediaScanProgress(deviceId, total, current);
        }
    }
}
