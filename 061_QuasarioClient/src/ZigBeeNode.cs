using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;
using System.ComponentModel;

namespace Quasario.Client
{
    /// <summary>
    /// Represents a long address or EUID or any ZigBee device that has all relevant parameters available via an EUID.
    /// </summary>
    public class ZigBeeLongId
    {
        /// <summary>
        /// Display form of the address. Use Addr for comparisons.
        /// </summary>
        public string Address
        {
            // A zero address is the "never parsed" sentinel, and is shown as "Unknown". Otherwise
            // the value is 16 lowercase hex digits, zero-padded.
            get { return m_address == 0 ? "Unknown" : string.Format("0x{0:x16}", m_address); }
        }

        public ulong Addr
        {
            get { return m_address; }
        }

        /// <summary>
        /// class_id, tracking_level and version are captured from the XML attributes but are not
        /// read anywhere in this class.
        /// </summary>
        private int m_classId = 0;
        private int m_trackingLevel = 0;
        private string m_xmlVersion = "";

        private ulong m_address = 0;

        public ZigBeeLongId()
        {
        }

        internal ZigBeeLongId(string addr)
        {
            // Parses hex, so "1A2B" becomes 0x1A2B. On a malformed string TryParse sets the
            // address to 0, and Address then shows "Unknown".
            ulong.TryParse(addr, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out m_address);
        }

        internal ZigBeeLongId(XmlNode node)
        {
            XmlAttribute attr = node.Attributes["class_id"];
            if (attr != null)
                int.TryParse(attr.Value, out m_classId);
            attr = node.Attributes["tracking_level"];
            if (attr != null)
                int.TryParse(attr.Value, out m_trackingLevel);
            attr = node.Attributes["version"];
            if (attr != null)
                m_xmlVersion = attr.Value;

            // "addr" holds hex text, while "id_" below holds a decimal number. The two nodes use
            // different encodings.
            XmlNode addr = node.SelectSingleNode("addr");
            if (addr != null)
                ulong.TryParse(addr.InnerText, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out m_address);
            XmlNode eui = node.SelectSingleNode("id_");
            if (eui != null)
            {
                // When "id_" is present it overrides any value read from "addr". It is parsed as
                // decimal, not hex, and its bytes are then reversed. If the parse fails, m_address
                // becomes 0 even if "addr" had already set it.
                if(ulong.TryParse(eui.InnerText, out m_address))
                    SwapAddressBytes();
            }
        }

        public static ZigBeeLongId FromXml(XmlNode node)
        {
            return new ZigBeeLongId(node);
        }

        public override string ToString()
        {
            return Address;
        }

        /// <summary>
        /// Reverses the byte order of the 64-bit address. For example, 0x0102030405060708 becomes
        /// 0x0807060504030201. Each byte is masked before shifting, so no bits carry between byte
        /// slots, and the additions act like a bitwise OR.
        /// </summary>
        private void SwapAddressBytes()
        {
            ulong swapped = 0;

            swapped += (m_address >> 56) & 0x00000000000000FF;
            swapped += ((m_address >> 48) & 0x00000000000000FF) << 8;
            swapped += ((m_address >> 40) & 0x00000000000000FF) << 16;
            swapped += ((m_address >> 32) & 0x00000000000000FF) << 24;

            swapped += ((m_address >> 24) & 0x00000000000000FF) << 32;
            swapped += ((m_address >> 16) & 0x00000000000000FF) << 40;
            swapped += ((m_address >> 8) & 0x00000000000000FF) << 48;
            swapped += (m_address & 0x00000000000000FF) << 56;

            m_address = swapped;
        }
    }

    /// <summary>
    /// Represents a ZigBee Network Route. Multiple ZigBee network routes exist on a ZigBeeNode.
    /// </summary>
    public class ZigBeeRoute
    {
        public List<int> Route
        {
            get { return m_route; }
        }

        public int FailureCount
        {
            get { return m_failureCount; }
        }

        public ZigBeeLongId Zap
        {
            get { return m_zap; }
        }

        private int m_classId = 0;
        private int m_trackingLevel = 0;
        private string m_xmlVersion = "";

        private List<int> m_route = new List<int>();
        private ZigBeeLongId m_zap = new ZigBeeLongId();
        private int m_failureCount = 0;

        internal ZigBeeRoute()
        {
        }

        internal ZigBeeRoute(XmlNode node)
        {
            XmlAttribute attr = node.Attributes["class_id"];
            if (attr != null)
                int.TryParse(attr.Value, out m_classId);
            attr = node.Attributes["tracking_level"];
            if (attr != null)
                int.TryParse(attr.Value, out m_trackingLevel);
            attr = node.Attributes["version"];
            if (attr != null)
                m_xmlVersion = attr.Value;

            XmlNode failures = node.SelectSingleNode("failures_");
            if (failures != null)
                int.TryParse(failures.InnerText, out m_failureCount);
            XmlNode zap = node.SelectSingleNode("zap_");
            if (zap != null)
                m_zap = ZigBeeLongId.FromXml(zap);
            // The source route is a flat string of 4-hex-digit short ids. For example, "00A1003F"
            // yields 0x00A1 and 0x003F, and Reverse then gives [0x003F, 0x00A1].
            XmlNode route = node.SelectSingleNode("source_route/contents");
            if (route != null)
            {
                string buf = route.InnerText;
                // Clear is redundant after construction, but it keeps the list free of leftovers
                // if the parsing is reused.
                m_route.Clear();
                // Substring throws ArgumentOutOfRangeException if the text length is not a
                // multiple of 4. A trailing fragment is not skipped.
                for (int i = 0; i < buf.Length; i = i + 4)
                {
                    int addr;
                    // Chunks that are not valid hex are silently dropped, so the list can be
                    // shorter than Length/4.
                    if(int.TryParse(buf.Substring(i, 4), NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out addr))
                        m_route.Add(addr);
                }
                // The stored order is the reverse of the order in the XML. GetRouteNodes and
                // ToString both depend on this reversed order.
                m_route.Reverse();
            }
        }

        public static ZigBeeRoute FromXml(XmlNode node)
        {
            return new ZigBeeRoute(node);
        }

        /// <summary>
        /// Maps each short id in the route to a node, in route order, using the first node whose
        /// ShortId matches. This is a linear scan, O(route × nodes).
        /// </summary>
        public List<ZigBeeNode> GetRouteNodes(List<ZigBeeNode> allNodes)
        {
            List<ZigBeeNode> nodes = new List<ZigBeeNode>();

            for (int i = 0; i < m_route.Count; i++)
            {
                bool found = false;
                foreach (ZigBeeNode node in allNodes)
                {
                    if (node.ShortId == m_route[i])
                    {
                        nodes.Add(node);
                        found = true;
                        break;
                    }
                }
                // Returns null, not a partial list, if any hop is not among the known nodes.
                // Callers must check for null. An empty route gives an empty list.
                if (!found)
                    return null;
            }
            return nodes;
        }

        /// <summary>
        /// Format is the zap address, then "-&gt;0xNNNN" for each hop, then " Failures: n". For
        /// example: "0x00124b0001020304-&gt;0x003f-&gt;0x00a1 Failures: 2".
        /// </summary>
        public override string ToString()
        {
            StringBuilder value = new StringBuilder();
            value.Append(m_zap.ToString());
            for (int i = 0; i < m_route.Count; i++)
            {
                value.Append("->");
                value.Append(string.Format("0x{0:x4}", m_route[i]));
            }
            value.Append(" Failures: " + m_failureCount);
            return value.ToString();
        }
    }

    /// <summary>
    /// Wraps one of the ZigBee devices attached to the ZigBee mesh. This includes the coordinator module
    /// and all installed ZigBee nodes.
    /// </summary>
    public class ZigBeeNode
    {
        /// <summary>
        /// Represents a node's device type in the ZigBee mesh.
        /// </summary>
        public enum ZigBeeDeviceType
        {
            /// <summary>
            /// The device type has not yet been determined.
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// The node is the ZigBee network coordinator.
            /// </summary>
            Coordinator = 1,
            /// <summary>
            /// The node is a router (serves to extend the mesh).
            /// </summary>
            Router = 2,
            /// <summary>
            /// The node is an end device (e.g. keypad).
            /// </summary>
            EndDevice = 3,
            /// <summary>
            /// The node is a "sleepy" end device (e.g. a Synapse remote).
            /// </summary>
            SleepyEndDevice = 4,
            /// <summary>
            /// The node is a mobile end device.
            /// </summary>
            MobileEndDevice = 5
        }

        /// <summary>
        /// Reference point for "last_contact_", which is given in seconds since 1970-01-01 UTC.
        /// </summary>
        public static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        [Browsable(false)]
        public Device Device { get { return m_device; } internal set { m_device = value; } }

        /// <summary>
        /// This is the unique identifier of a ZigBee node.
        /// </summary>
        [Browsable(true)]
        [DisplayName("EUID")]
        [Description("The unique identifier for this ZigBee node.")]
        [Category("Node Info")]
        public ZigBeeLongId Euid { get { return m_euid; } }
        /// <summary>
        /// The parent device's product id (e.g. c4:mio41).
        /// </summary>
        [Browsable(true)]
        [DisplayName("Product SKU")]
        [Description("The device's product SKU.")]
        [Category("Node Info")]
        public string Product { get { return m_product; } }

        /// <summary>
        /// The ZigBee mesh's unique short id for this node (read this to get the ZigBee network address).
        /// This value will be -1 until a device is physically attached to ZServer or ZServer queries
        /// the network for its list of ZigBee nodes. Do not hard code this value as it will change if 
        /// the network goes down or a node is unplugged.
        /// </summary>
        [Browsable(false)]
        public int ShortId { get { return m_shortId; } }

        /// <summary>
        /// The ZigBee mesh's unique short id for this node (read this to get the ZigBee network address).
        /// This value will be -1 until a device is physically attached to ZServer or ZServer queries
        /// the network for its list of ZigBee nodes. Do not hard code this value as it will change if 
        /// the network goes down or a node is unplugged.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Logical Address")]
        [Description("The logical address or short ID for this ZigBee node.")]
        [Category("Node Info")]
        public string LogicalAddress { get { return string.Format("0x{0:x4}", m_shortId); } }
        /// <summary>
        /// Whether or not this node is online.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Online")]
        [Description("Whether or not the ZigBee node is online and communicating on the mesh.")]
        [Category("Node Info")]
        public bool IsOnline { get { return m_isOnline; } }

        /// <summary>
        /// The profile of reflash to use on this node.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Reflash Profile")]
        [Description("The reflash profile for this ZigBee node.")]
        [Category("Node Info")]
        public int ReflashProfile { get { return m_reflashProfile; } }

        /// <summary>
        /// The current firmware version installed on this node.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Firmware Version")]
        [Description("The current firmware version for this ZigBee node.")]
        [Category("Node Info")]
        public string FirmwareVersion { get { return m_fwVersion; } }

        /// <summary>
        /// The number of times this node has reboot since ZServer started.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Reboots")]
        [Description("The number of times this node has rebooted since ZServer started.")]
        [Category("Statistics")]
        public int RebootCount { get { return m_rebootCount; } }

        /// <summary>
        /// The routes that this node can use to send/receive messages on the ZigBee mesh.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [DisplayName("Routes")]
        [Description("The routes that this ZigBee node can use to send/recieve messages.")]
        [Category("Node Info")]
        public List<ZigBeeRoute> Routes { get { return m_routes; } }

        /// <summary>
        /// Whether or not this device is being updated.
        /// </summary>
        [Browsable(false)]
        public bool IsUpdating { get { return m_isUpdating; } }
        /// <summary>
        /// The current update percentage of this device.
        /// </summary>
        [Browsable(false)]
        public int UpdatePercentage { get { return m_updatePercentage; } }

        /// <summary>
        /// Returns this node's device type.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Device Type")]
        [Description("The node's device type.")]
        [Category("Node Info")]
        public ZigBeeDeviceType DeviceType { get { return m_deviceType; } }
        /// <summary>
        /// When true, the node's radio is powered down to decrease power consumption.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Low Power")]
        [Description("Indicates whether this node is a \"low power\" node such as a remote.")]
        [Category("Node Info")]
        public bool IsLowPower
        {
            get
            {
                // Nodes whose product contains "c4:" count as low power for any end-device type,
                // plain EndDevice included. Other products count only when sleepy or mobile.
                if (m_product.Contains("c4:") && (m_deviceType == ZigBeeDeviceType.EndDevice ||
                    m_deviceType == ZigBeeDeviceType.SleepyEndDevice || m_deviceType == ZigBeeDeviceType.MobileEndDevice))
                    return true;
                // For everything else, only sleepy and mobile end devices are treated as low
                // power.
                return (m_deviceType == ZigBeeDeviceType.SleepyEndDevice || m_deviceType == ZigBeeDeviceType.MobileEndDevice);
            }
        }
        /// <summary>
        /// True when a node is awake and not in a low power mode.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Awake")]
        [Description("True if the node is currently not in \"low power\" mode. (Meaningless for nodes that are not \"low power\" nodes.)")]
        [Category("Node Info")]
        public bool IsAwake { get { return m_isAwake; } }

        /// <summary>
        /// The number of packets successfully sent from this node.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Accepted Packet Successes")]
        [Description("The number of packets successfully transmitted onto the mesh.")]
        [Category("Statistics")]
        public int AcceptedPacketSuccesses { get { return m_acceptedPacketSuccesses; } }

        /// <summary>
        /// The number of packets that were not successfully accepted for transmission.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Accepted Packet Failures")]
        [Description("The number of packets that failed to transmit onto the mesh.")]
        [Category("Statistics")]
        public int AcceptedPacketFailures { get { return m_acceptedPacketFailures; } }

        /// <summary>
        /// The number of packets successfully delivered to the end destination from this node.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Packet Delivery Successes")]
        [Description("The number of packets successfully delivered to the destination.")]
        [Category("Statistics")]
        public int PacketDeliverySuccesses { get { return m_packetDeliverySuccesses; } }

        /// <summary>
        /// The number of packets that were not able to be delivered to their end destination.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Packet Delivery Failures")]
        [Description("The number of packets that failed to reach the destination.")]
        [Category("Statistics")]
        public int PacketDeliveryFailures { get { return m_packetDeliveryFailures; } }

        /// <summary>
        /// The number of packets this node has received.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Inbound Unicast Packets")]
        [Description("The number of packets received over unicast (to this node's address).")]
        [Category("Statistics")]
        public int InboundUnicastCount { get { return m_inboundUnicastCount; } }

        /// <summary>
        /// The number of messages sent as a multicast, but received by this node.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Inbound Multicast Packets")]
        [Description("The number of packets received over multicast.")]
        [Category("Statistics")]
        public int InboundMulticastCount { get { return m_inboundMulticastCount; } }

        /// <summary>
        /// The number of packets this node has sent (includes failures).
        /// </summary>
        [Browsable(true)]
        [DisplayName("Outbound Packets")]
        [Description("The number of packets sent from this node.")]
        [Category("Statistics")]
        public int OutboundPacketCount { get { return m_outboundPacketCount; } }

        /// <summary>
        /// The number of source route failures this node has encountered.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Outbound Route Failures")]
        [Description("The number of outbound (source route) routing failures for the current node.")]
        [Category("Statistics")]
        public int SourceRouteFailures { get { return m_sourceRouteFailures; } }

        /// <summary>
        /// The number of many-to-one routing failures this node has encountered.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Inbound Route Failures")]
        [Description("The number of inbound (many-to-one) routing failures for the current node.")]
        [Category("Statistics")]
        public int ManyToOneRouteFailures { get { return m_manyToOneRouteFailures; } }

        /// <summary>
        /// The maximum number of hops packets have to take to get from this node to the network coordinator.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Max. Hops")]
        [Description("Historical maximum number of hops that were needed to deliver messages to this node.")]
        [Category("Node Info")]
        public int MaxHops { get { return m_maxHops; } }

        /// <summary>
        /// True if the last firmware update failed.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Update Failed")]
        [Description("Indicates whether the most recent firmware update failed.")]
        [Category("Node Info")]
        public bool UpdateFailed { get { return m_updateFailed; } }

        /// <summary>
        /// The device's name (or label).
        /// </summary>
        [Browsable(false)]
        [DisplayName("Device Name")]
        [Description("The ZigBee node's device name (label).")]
        [Category("Node Info")]
        public string Label { get { return m_label; } }

        /// <summary>
        /// The ZigBee channel this node is on.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Channel")]
        [Description("The ZigBee channel that the node is currently using.")]
        [Category("Node Info")]
        public int Channel { get { return m_channel; } }

        /// <summary>
        /// Last contact with this node (in local time).
        /// </summary>
        [Browsable(true)]
        [DisplayName("Last Contact")]
        [Description("The time when ZServer last communicated with this node.")]
        [Category("Node Info")]
        public DateTime LastContactTime { get { return m_lastContactTime; } }

        /// <summary>
        /// Link quality over this node's last hop to the ZigBee coordinator.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Link Quality")]
        [Description("")]
        [Category("Node Info")]
        public int LinkQuality { get { return m_linkQualityIndex; } }
        /// <summary>
        /// RSSI (received signal strength indicator) over this node's last hop to the ZigBee coordinator.
        /// </summary>
        [Browsable(false)]
        [DisplayName("RSSI")]
        [Description("The relative signal strength indication for this ZigBee node.")]
        [Category("Node Info")]
        public int RSSI { get { return m_rssi; } }

        /// <summary>
        /// The interval between polling messages from sleepy devices.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Sleepy Poll Interval")]
        [Description("The time between polling messages to sleepy devices.")]
        [Category("Statistics")]
        public string SleepyPollInterval { get { return TimeSpan.FromSeconds(m_sleepyPollInterval).ToString(); } }
        /// <summary>
        /// The number of times this node has booted (successfully).
        /// </summary>
        [Browsable(true)]
        [DisplayName("Boot Count")]
        [Description("The number of times the node has booted.")]
        [Category("Statistics")]
        public int BootCount { get { return m_bootCount; } }
        /// <summary>
        /// The number of messages pending in ZServer for this node.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Pending Queue Size")]
        [Description("The number of messages in the pending queue.")]
        [Category("Statistics")]
        public int PendingQueueSize { get { return m_pendingQueueSize; } }

        /// <summary>
        /// The number of messages in flight from ZServer
        /// </summary>
        [Browsable(true)]
        [DisplayName("Inflight Queue Size")]
        [Description("The number of messages in the inflight queue.")]
        [Category("Statistics")]
        public int InflightQueueSize { get { return m_inflightQueueSize; } }

        /// <summary>
        /// The amount of time this node took to flash the last time it was updated.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Reflash Time")]
        [Description("The amount of time the last reflash took.")]
        [Category("Statistics")]
        public string ReflashTime { get { return TimeSpan.FromSeconds(m_reflashTime).ToString(); } }

        private int m_classId = 0;
        private int m_trackingLevel = 0;
        private string m_xmlVersion = "";

        private Device m_device;
        private ZigBeeLongId m_euid = new ZigBeeLongId();
        private string m_product = "Unknown";
        /// <summary>
        /// -1 means the short id has not been assigned. LogicalAddress formats it as "0xffffffff",
        /// since x4 is only a minimum width.
        /// </summary>
        private int m_shortId = -1;
        private bool m_isOnline = false;
        private int m_reflashProfile = 0;
        private string m_fwVersion = "Unknown";
        private int m_rebootCount = 0;
        private List<ZigBeeRoute> m_routes = new List<ZigBeeRoute>();

        private bool m_isUpdating = false;
        private int m_updatePercentage = 0;

        private ZigBeeDeviceType m_deviceType = ZigBeeDeviceType.Unknown;
        private bool m_isAwake = false;
        private int m_acceptedPacketSuccesses = 0;
        private int m_acceptedPacketFailures = 0;
        private int m_packetDeliverySuccesses = 0;
        private int m_packetDeliveryFailures = 0;
        private int m_inboundUnicastCount = 0;
        private int m_inboundMulticastCount = 0;
        private int m_outboundPacketCount = 0;
        private int m_sourceRouteFailures = 0;
        private int m_manyToOneRouteFailures = 0;
        private int m_maxHops = 0;
        private bool m_updateFailed = false;

        private string m_label = "";
        private int m_channel = 0;
        private DateTime m_lastContactTime = DateTime.MinValue;
        private int m_linkQualityIndex = 0;
        private int m_rssi = 0;

        private int m_sleepyPollInterval = 0;
        private int m_bootCount = 0;
        private int m_pendingQueueSize = 0;
        private int m_inflightQueueSize = 0;
        private int m_reflashTime = 0;

        /// <summary>
        /// Indexed by the ZigBeeDeviceType numeric values 0 through 5. Keep it in the same order as
        /// the enum.
        /// </summary>
        public static readonly string[] ZigBeeDeviceTypeNames = {
            "Unknown",
            "Coordinator",
            "Router",
            "End Device",
            "Sleepy End Device",
            "Mobile End Device"
        };

        public ZigBeeNode(int shortId)
        {
            m_shortId = shortId;
        }

        /// <summary>
        /// The binding's Address is parsed as hex into the EUID. Only the device and the EUID are
        /// set, and all other fields keep their defaults.
        /// </summary>
        public ZigBeeNode(NetworkBinding binding)
        {
            // Uses "as", so m_device is null if the binding's device is not a Device. ToString
            // then falls back to the EUID.
            m_device = binding.Device as Device;
            m_euid = new ZigBeeLongId(binding.Address);
        }

        /// <summary>
        /// Each element is optional. A missing or unparsable element leaves the field default,
        /// except that a failed int.TryParse sets the field to 0, overwriting defaults such as the
        /// -1 short id.
        /// </summary>
        internal ZigBeeNode(XmlNode node)
        {
            XmlAttribute attr = node.Attributes["class_id"];
            if (attr != null)
                int.TryParse(attr.Value, out m_classId);
            attr = node.Attributes["tracking_level"];
            if (attr != null)
                int.TryParse(attr.Value, out m_trackingLevel);
            attr = node.Attributes["version"];
            if (attr != null)
                m_xmlVersion = attr.Value;

            XmlNode euid = node.SelectSingleNode("lid_");
            if (euid != null)
                m_euid = ZigBeeLongId.FromXml(euid);
            XmlNode productId = node.SelectSingleNode("product_");
            if (productId != null)
                m_product = productId.InnerText;
            XmlNode shortId = node.SelectSingleNode("sid_");
            if (shortId != null)
                int.TryParse(shortId.InnerText, out m_shortId);
            XmlNode online = node.SelectSingleNode("online_");
            // Only the exact text "1" counts as true. "true", " 1" and similar values all read as
            // false.
            if (online != null)
                m_isOnline = online.InnerText == "1";
            XmlNode reflashProfile = node.SelectSingleNode("reflash_profile_");
            if (reflashProfile != null)
                int.TryParse(reflashProfile.InnerText, out m_reflashProfile);
            XmlNode fwVersion = node.SelectSingleNode("fw_ver_");
            if (fwVersion != null)
                m_fwVersion = fwVersion.InnerText;
            XmlNode reboots = node.SelectSingleNode("reboots_");
            if (reboots != null)
                int.TryParse(reboots.InnerText, out m_rebootCount);
            // Routes keep the document order of "routes/item". The list is rebuilt from scratch.
            m_routes.Clear();
            foreach (XmlNode route in node.SelectNodes("routes/item"))
            {
                m_routes.Add(ZigBeeRoute.FromXml(route));
            }
            XmlNode updating = node.SelectSingleNode("updating_");
            if (updating != null)
                m_isUpdating = updating.InnerText == "1";
            XmlNode updatePercent = node.SelectSingleNode("update_percentage_");
            if (updatePercent != null)
                int.TryParse(updatePercent.InnerText, out m_updatePercentage);

            // The following information is considered experimental and may not always be available.
            XmlNode deviceType = node.SelectSingleNode("device_type_");
            if (deviceType != null)
            {
                int i;
                // The value is cast without range checking. An integer outside 0–5 yields an
                // unnamed enum value, and indexing ZigBeeDeviceTypeNames with it would throw.
                if(int.TryParse(deviceType.InnerText, out i))
                    m_deviceType = (ZigBeeDeviceType)i;
            }

            XmlNode awake = node.SelectSingleNode("awake_");
            if (awake != null)
                m_isAwake = awake.InnerText == "1";
            XmlNode acceptedSuccesses = node.SelectSingleNode("accepted_packet_successes_");
            if (acceptedSuccesses != null)
                int.TryParse(acceptedSuccesses.InnerText, out m_acceptedPacketSuccesses);
            XmlNode acceptedFailures = node.SelectSingleNode("accepted_packet_failures_");
            if (acceptedFailures != null)
                int.TryParse(acceptedFailures.InnerText, out m_acceptedPacketFailures);
            XmlNode deliverySuccesses = node.SelectSingleNode("packet_delivery_successes_");
            if (deliverySuccesses != null)
                int.TryParse(deliverySuccesses.InnerText, out m_packetDeliverySuccesses);
            XmlNode deliveryFailures = node.SelectSingleNode("packet_delivery_failures_");
            if (deliveryFailures != null)
                int.TryParse(deliveryFailures.InnerText, out m_packetDeliveryFailures);
            XmlNode inUnicast = node.SelectSingleNode("inbound_unicast_count_");
            if (inUnicast != null)
                int.TryParse(inUnicast.InnerText, out m_inboundUnicastCount);
            XmlNode inMulticast = node.SelectSingleNode("inbound_multicast_count_");
            if (inMulticast != null)
                int.TryParse(inMulticast.InnerText, out m_inboundMulticastCount);
            XmlNode outCount = node.SelectSingleNode("outbound_packet_count_");
            if (outCount != null)
                int.TryParse(outCount.InnerText, out m_outboundPacketCount);
            XmlNode srcRoute = node.SelectSingleNode("source_route_failures_");
            if (srcRoute != null)
                int.TryParse(srcRoute.InnerText, out m_sourceRouteFailures);
            XmlNode manyRoute = node.SelectSingleNode("many_to_one_route_failures_");
            if (manyRoute != null)
                int.TryParse(manyRoute.InnerText, out m_manyToOneRouteFailures);
            XmlNode maxHops = node.SelectSingleNode("max_hops_");
            if (maxHops != null)
                int.TryParse(maxHops.InnerText, out m_maxHops);
            XmlNode updateFailed = node.SelectSingleNode("update_failed_");
            if (updateFailed != null)
                m_updateFailed = updateFailed.InnerText == "1";
            XmlNode label = node.SelectSingleNode("label_");
            if (label != null)
                m_label = label.InnerText;
            XmlNode channel = node.SelectSingleNode("channel_");
            if (channel != null)
                int.TryParse(channel.InnerText, out m_channel);
            XmlNode lastContact = node.SelectSingleNode("last_contact_");
            if (lastContact != null)
            {
                double seconds;
                // Fractional seconds are accepted. The result is converted to local time for
                // display. If the element is missing or invalid, the time stays at
                // DateTime.MinValue.
                if (double.TryParse(lastContact.InnerText, out seconds))
                    m_lastContactTime = UNIX_EPOCH.AddSeconds(seconds).ToLocalTime();
            }
            XmlNode lqi = node.SelectSingleNode("lqi_");
            if (lqi != null)
                int.TryParse(lqi.InnerText, out m_linkQualityIndex);
            XmlNode rssi = node.SelectSingleNode("rssi_");
            if (rssi != null)
                int.TryParse(rssi.InnerText, out m_rssi);
            XmlNode poll = node.SelectSingleNode("sleepy_poll_interval_");
            if (poll != null)
                int.TryParse(poll.InnerText, out m_sleepyPollInterval);
            XmlNode boots = node.SelectSingleNode("boot_count_");
            if (boots != null)
                int.TryParse(boots.InnerText, out m_bootCount);
            XmlNode pendingQueue = node.SelectSingleNode("pending_queue_size_");
            if (pendingQueue != null)
                int.TryParse(pendingQueue.InnerText, out m_pendingQueueSize);
            XmlNode inflightQueue = node.SelectSingleNode("inflight_queue_size_");
            if (inflightQueue != null)
                int.TryParse(inflightQueue.InnerText, out m_inflightQueueSize);
            XmlNode reflashTime = node.SelectSingleNode("reflash_time_");
            if (reflashTime != null)
                int.TryParse(reflashTime.InnerText, out m_reflashTime);
        }

        public static ZigBeeNode FromXml(XmlNode node)
        {
            return new ZigBeeNode(node);
        }

        /// <summary>
        /// The display name falls back in order: "Room -&gt; Device" when a device is bound, then
        /// the EUID if it is known, then the logical address. The first branch requires
        /// m_device.Room to be non-null.
        /// </summary>
        public override string ToString()
        {
            if (m_device != null)
                return m_device.Room.Name + " -> " + m_device.Name;
            // Compares against the "Unknown" text that Address returns for a zero address.
            if (m_euid.Address != "Unknown")
                return m_euid.ToString();
            return this.LogicalAddress;
        }
    }
}
