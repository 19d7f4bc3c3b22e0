/*
 * A WPF window drives an IR module through GALTARIA library calls. It lists network interfaces,
 * searches for modules, opens a UDP socket, reads and writes network settings, and handles learned
 * IR commands. Every IR_MUDP_* call passes the socketHandle stored by one of the two UDP-open
 * buttons, so one of those buttons must run first. Commands are numbered from 1 across all devices
 * in a 13-entry summary: device count, total commands, then the counts of up to eleven devices.
 * IrCmdSummaryArr holds a copy of that summary, and other handlers read it along with two totals.
 * Learned data moves between the module, the library buffer and a file, and bulk download and load
 * run on worker threads that post progress through the Dispatcher.
 */
using System;
using GaltaRiaCharpLib = WelraRex.GALTARIA_Class2;
using System.Net.NetworkInformation;
using System.Threading;

namespace WelraRex
{
    /// <summary>
    /// IRMUDPDemoWin0.xaml 的互動邏輯
    /// </summary>
    public partial class IRMUDPDemoWin0 : System.Windows.Window
    {
        /// <summary>
        /// Handle returned by IR_MUDP_UDPNew or IR_MUDP_UDPNew1, passed by every IR_MUDP_* call in
        /// this window. It stays 0 until an open button has run, and opening again overwrites it.
        /// </summary>
        int socketHandle;
        /// <summary>
        /// Server address packed with the first connection text box in the highest byte, as built
        /// in the UDP-open handlers.
        /// </summary>
        uint serverIP;
        byte mbNetID = 1;
        /// <summary>
        /// Maps the output-channel combo index to the value sent to the library. Index 0 ("1")
        /// sends 1, index 1 ("2") sends 2, and index 2 ("1 + 2") sends 3. A combo with no selection
        /// (index -1) would index outside the array.
        /// </summary>
        byte[] IROutputChArr = { 1, 2, 3 };
        /// <summary>
        /// Eleven slots, one per device count box. The Loaded handler fills only the first three,
        /// so the other combo entries show just their number and an underscore.
        /// </summary>
        string[] deviceNameArr = new string[11];
        /// <summary>
        /// One name per command number 1 to 512. Only the first six are filled at load, so entries
        /// from "7_" on carry no name.
        /// </summary>
        string[] cmdNameArr = new string[512];
        int[] irCmdQtyInDevice = { 1, 2, 3 };
        /// <summary>
        /// Device count and total command count. The defaults match the example summary written at
        /// load (3 devices, 6 commands), and IrCmdCurrTotalCmd sets how many commands the download
        /// and load loops transfer.
        /// </summary>
        int IrDeviceTotalQty = 3;
        int IrCmdCurrTotalCmd = 6;
        /// <summary>
        /// Local copy of the 13-entry summary: [0] device count, [1] total commands, [2] to [12]
        /// the command counts of devices 1 to 11. cboDeviceName_DropDownClosed and the refresh
        /// handler read it to find where each device's commands start.
        /// </summary>
        int[] IrCmdSummaryArr = new int[13];

        public IRMUDPDemoWin0()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Worker threads for the load and download loops. Each click starts a new thread, and the
        /// field keeps only the latest one.
        /// </summary>
        System.Threading.Thread thLDIR, thDwLDIR;

        /// <summary>
        /// Fills every combo box, writes an example summary and example names into the library
        /// buffer, and sets the indicator rectangle to white. The name loop reads the same counts
        /// just written to the summary, so both describe one command layout.
        /// </summary>
        private void IRMUDPUtilWin0_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Height = 600;

            // [Step-3]
            cboAddrType.Items.Clear();
            cboAddrType.Items.Add("Static");
            cboAddrType.Items.Add("DHCP");
            cboAddrType.SelectedIndex = 0;

            // [Step-4]
            cboAddrType_S.Items.Clear();
            cboAddrType_S.Items.Add("Static");
            cboAddrType_S.Items.Add("DHCP");

            cboMBNetID1.Items.Clear();
            cboMBNetID.Items.Clear();
            cboMBNetID_S.Items.Clear();
            // Net IDs 1 to 247 go into three combos, so item index n-1 holds ID n. The settings
            // handlers rely on this when converting between index and ID.
            for (int i = 1; i < 248; i++)
            {
                cboMBNetID1.Items.Add(i.ToString());
                cboMBNetID.Items.Add(i.ToString());
                cboMBNetID_S.Items.Add(i.ToString());
            }
            cboMBNetID1.SelectedIndex = 0;
            cboMBNetID.SelectedIndex = 0;
            
            // [Step-4]
            cboHwMode_S.Items.Clear();
            cboHwMode_S.Items.Add("OP");
            cboHwMode_S.Items.Add("Init/FW");

            // [Step-3]
            cboWriteAction.Items.Add("No Set");
            cboWriteAction.Items.Add("Set & Reboot");
            cboWriteAction.Items.Add("Set & No Reboot");

            // [Step-5]
            cboIRCmdNo.Items.Clear();
            cboIRCmdNo2.Items.Clear();
            // Command numbers 1 to 512. The emit and name-buffer handlers send SelectedIndex + 1.
            for (int i = 1; i < 512 + 1; i++)
            {
                cboIRCmdNo.Items.Add(i.ToString());
                cboIRCmdNo2.Items.Add(i.ToString());
            }
            cboIRCmdNo.SelectedIndex = 0;
            cboIRCmdNo2.SelectedIndex = 0;

            // Item order must match IROutputChArr, where indices 0, 1 and 2 send channel values 1,
            // 2 and 3.
            cboIROutputCh.Items.Clear();
            cboIROutputCh.Items.Add("1");
            cboIROutputCh.Items.Add("2");
            cboIROutputCh.Items.Add("1 + 2");
            cboIROutputCh.SelectedIndex = 0;

            cboIROutputCh2.Items.Clear();
            cboIROutputCh2.Items.Add("1");
            cboIROutputCh2.Items.Add("2");
            cboIROutputCh2.Items.Add("1 + 2");
            cboIROutputCh2.SelectedIndex = 0;


            // Only devices 1 to 3 get names here, matching the example counts written to the
            // summary below.
            deviceNameArr[0] = "TV";
            deviceNameArr[1] = "Audio";
            deviceNameArr[2] = "A/C";

            cboDeviceName.Items.Clear();
            for (int i = 0; i < deviceNameArr.Length ; i++)
            {
                cboDeviceName.Items.Add((i+1).ToString() + "_" + deviceNameArr[i]);
            }
            cboDeviceName.SelectedIndex = 0;

            // Names are in global command order, following the counts 1, 2, 3 set below. Command 1
            // belongs to device 1, commands 2 and 3 to device 2, and commands 4 to 6 to device 3.
            cmdNameArr[0] = "Power Toggle";
            cmdNameArr[1] = "Vol+";
            cmdNameArr[2] = "Vol-";
            cmdNameArr[3] = "Power Toggle";
            cmdNameArr[4] = "Temperature+";
            cmdNameArr[5] = "Wind Direction";

            cboIrCmdNameArr.Items.Clear();
            for (int i = 0; i < cmdNameArr.Length; i++)
            {
                cboIrCmdNameArr.Items.Add((i + 1).ToString() + "_" + cmdNameArr[i]);
            }
            cboIrCmdNameArr.SelectedIndex = 0;

            // For example
            UInt16 modIndex = 33;
            // Entries 5 to 12 stay 0, meaning devices 4 to 11 have no commands. Each assignment
            // also copies its value into IrCmdSummaryArr.
            UInt16[] dataArr = new UInt16[13];// Allocate memory space first
            dataArr[0] = (UInt16)(IrCmdSummaryArr[0] = 3);//Device Qty
            dataArr[1] = (UInt16)(IrCmdSummaryArr[1] = 6);//Sum of IrCmd Qty
            dataArr[2] = (UInt16)(IrCmdSummaryArr[2] = 1);
            dataArr[3] = (UInt16)(IrCmdSummaryArr[3] = 2);
            dataArr[4] = (UInt16)(IrCmdSummaryArr[4] = 3);
            
            // Use the "store summary IR cmd feature" API and set summary data mentioned above.
            GaltaRiaCharpLib.IR_SetIRCmdSummaryBuffer(modIndex, dataArr, (UInt16)dataArr.Length);

            // Writes a device name and command name for each command number, where device i's
            // commands start after the counts of the devices before it. With counts 1, 2, 3,
            // device 0 writes command 1, device 1 writes 2 and 3 (offset dataArr[2] = 1), and
            // device 2 writes 4 to 6 (offset 1 + 2 = 3). Cases exist only for i = 0, 1 and 2, so a
            // larger device count matches no case.
            for (int i = 0; i < dataArr[0]; i++)
            {
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < dataArr[2]; j++)
                        {
                            // The library takes UTF-8 bytes with an explicit length, not a string.
                            var deviceNameBytes = System.Text.Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            var cmdNameBytes = System.Text.Encoding.UTF8.GetBytes(cmdNameArr[j]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + 1), deviceNameBytes, (UInt16)deviceNameBytes.Length, cmdNameBytes, (UInt16)cmdNameBytes.Length);
                        }
                        break;
                    case 1:
                        for (int j = 0; j < dataArr[3]; j++)
                        {
                            var deviceNameBytes = System.Text.Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            var cmdNameBytes = System.Text.Encoding.UTF8.GetBytes(cmdNameArr[j + dataArr[2]]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + dataArr[2] + 1), deviceNameBytes, (UInt16)deviceNameBytes.Length, cmdNameBytes, (UInt16)cmdNameBytes.Length);
                        }
                        break;
                    case 2:
                        for (int j = 0; j < dataArr[4]; j++)
                        {
                            var deviceNameBytes = System.Text.Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            var cmdNameBytes = System.Text.Encoding.UTF8.GetBytes(cmdNameArr[j + dataArr[2] + dataArr[3]]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + dataArr[2] + dataArr[3] + 1), deviceNameBytes, (UInt16)deviceNameBytes.Length, cmdNameBytes, (UInt16)cmdNameBytes.Length);
                        }
                        break;
                }
            }

            // [Step-5]
            cboModuleInfoIndex.Items.Clear();
            // Position in the list of modules found by the last search, 0 to 9, read by
            // btnGetModuleInfo_Click.
            for (int i = 0; i < 10; i++)
            {
                cboModuleInfoIndex.Items.Add(i.ToString());
            }
            cboModuleInfoIndex.SelectedIndex = 0;

            // White means the selected command has no IR data in the buffer. The selection
            // handlers turn it red when data exists.
            Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        }

        /// <summary>
        /// Shows the NIC count, then one message per NIC with its IPv4 address and description.
        /// </summary>
        private void btnGetInterfaces_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            int cnt = 0;
            // cnt is filled by the library. If it stays 0, the loop below does not run.
            GaltaRiaCharpLib.IR_ChkNIC(ref cnt);
            System.Windows.MessageBox.Show("Number of NICs = " + cnt.ToString(), "Check NIC");

            // The 128 + 5 size is passed as the buffer capacity. Only the returned description
            // length is decoded as ASCII.
            byte[] info = new byte[128 + 5];
            Int32 nicDescLen = 0;
            UInt32 ipv4 = 0;
            for (byte nicNo = 0; nicNo < cnt; nicNo++)
            {
                // info and nicDescLen are reused for each NIC. nicDescLen must not exceed
                // info.Length, or GetString throws.
                GaltaRiaCharpLib.IR_GetNICInfo(nicNo, info, info.Length, ref nicDescLen, ref ipv4);

                // The address is unpacked high byte first, so 0xC0A80001 shows as 192.168.0.1.
                byte b3 = (byte)(ipv4 >> 24);
                byte b2 = (byte)(ipv4 >> 16);
                byte b1 = (byte)(ipv4 >> 8);
                byte b0 = (byte)(ipv4);

                string msg = string.Format("NIC IPAddr = 0x" + ipv4.ToString("X") +
                                            " := " +
                                            b3.ToString() + "." + b2.ToString() + "." + b1.ToString() + "." + b0.ToString() +
                                            "\n" +
                                            "NIC Description = {0}",
                                            System.Text.Encoding.ASCII.GetString(info, 0, nicDescLen));
                System.Windows.MessageBox.Show(msg, "Check NIC Result");
            }
        }

        /// <summary>
        /// Asks the library to search for modules through the NIC whose address is typed in the
        /// four boxes. btnGetModuleInfo_Click later reads the found modules one at a time.
        /// </summary>
        private void btnSearchModule_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            byte cnt = 0;
            // uint.Parse throws on empty or non-numeric text, and each value must be 0 to 255 to
            // stay inside its byte. For example, 192, 168, 0, 10 packs to 0xC0A8000A.
            uint nic_ipaddr = (uint.Parse(txtIPNICByte0.Text) << 24 | (uint.Parse(txtIPNICByte1.Text)) << 16 |
                               (uint.Parse(txtIPNICByte2.Text) << 8) | uint.Parse(txtIPNICByte3.Text));
            GaltaRiaCharpLib.IR_EthSearchModules(nic_ipaddr, ref cnt, 500); // 300=>500
            // cnt holds the number of modules the library reports after the search.
            System.Windows.MessageBox.Show("Number of IR modules = " + cnt.ToString());
        }

        private void btnGetModuleInfo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads the result of the last search at the chosen position and copies each field
            // into the Step-4 display controls.
            ushort index = ushort.Parse(cboModuleInfoIndex.Text);
            GaltaRiaCharpLib.SearchRespEth searchRespEth = new GaltaRiaCharpLib.SearchRespEth();
            GaltaRiaCharpLib.IR_EthGetSearchModuleInfo(index, ref searchRespEth);
            // Only module index 33 is shown by name. Any other value shows "???".
            txtModuleName_S.Text = (searchRespEth.ucModIndex == 33) ? "IR-712-MTCP" : "???";
            // Address type 0 selects "Static" and 1 selects "DHCP". Any other value clears the
            // selection.
            switch (searchRespEth.ucAddrType)
            {
                case 0:
                    cboAddrType_S.SelectedIndex = 0;
                    break;
                case 1:
                    cboAddrType_S.SelectedIndex = 1;
                    break;
                default:
                    cboAddrType_S.SelectedIndex = -1;
                    break;
            }
            // IP, mask and gateway are unpacked high byte first, the same order the set handlers
            // use when packing.
            txtIPByte0_S.Text = ((byte)(searchRespEth.ulIPAddr >> 24)).ToString();
            txtIPByte1_S.Text = ((byte)(searchRespEth.ulIPAddr >> 16)).ToString();
            txtIPByte2_S.Text = ((byte)(searchRespEth.ulIPAddr >> 8)).ToString();
            txtIPByte3_S.Text = ((byte)(searchRespEth.ulIPAddr)).ToString();
            txtMaskByte0_S.Text = ((byte)(searchRespEth.ulMaskAddr >> 24)).ToString();
            txtMaskByte1_S.Text = ((byte)(searchRespEth.ulMaskAddr >> 16)).ToString();
            txtMaskByte2_S.Text = ((byte)(searchRespEth.ulMaskAddr >> 8)).ToString();
            txtMaskByte3_S.Text = ((byte)(searchRespEth.ulMaskAddr)).ToString();
            txtGWByte0_S.Text = ((byte)(searchRespEth.ulGWAddr >> 24)).ToString();
            txtGWByte1_S.Text = ((byte)(searchRespEth.ulGWAddr >> 16)).ToString();
            txtGWByte2_S.Text = ((byte)(searchRespEth.ulGWAddr >> 8)).ToString();
            txtGWByte3_S.Text = ((byte)(searchRespEth.ulGWAddr)).ToString();
            // ucNetID n selects item n-1, which shows ID n. An ID of 0 gives -1, which clears the
            // selection.
            cboMBNetID_S.SelectedIndex = searchRespEth.ucNetID - 1;
            txtIdleTOut_S.Text = searchRespEth.ulIdleTOut.ToString();
            // The version is the three low bytes shown dot-separated, bits 16 to 23 first, so
            // 0x010203 reads "1.2.3".
            txtFwVer_S.Text = ((byte)(searchRespEth.ulFwVer >> 16)).ToString() + "."
                             + ((byte)(searchRespEth.ulFwVer >> 8)).ToString() + "."
                             + ((byte)(searchRespEth.ulFwVer)).ToString();
            // [Step-5]
            cboHwMode_S.SelectedIndex = searchRespEth.ucHwMode == 0 ? 0 : 1;
            // The six MAC bytes sit in the low 48 bits, most significant first, each shown as two
            // lowercase hex digits. For example, 0x001122AABBCC reads 00 11 22 aa bb cc.
            txtMACByte0_S.Text = ((byte)(searchRespEth.dwlMacAddr >> (8*5))).ToString("x2");
            txtMACByte1_S.Text = ((byte)(searchRespEth.dwlMacAddr >> (8 * 4))).ToString("x2");
            txtMACByte2_S.Text = ((byte)(searchRespEth.dwlMacAddr >> (8 * 3))).ToString("x2");
            txtMACByte3_S.Text = ((byte)(searchRespEth.dwlMacAddr >> (8 * 2))).ToString("x2");
            txtMACByte4_S.Text = ((byte)(searchRespEth.dwlMacAddr >> (8 * 1))).ToString("x2");
            txtMACByte5_S.Text = ((byte)(searchRespEth.dwlMacAddr >> (8 * 0))).ToString("x2");
        }

        /// <summary>
        /// Empties the Step-4 display controls. The net ID combo goes back to its first item (ID 1)
        /// rather than to no selection.
        /// </summary>
        private void btnClearInfoCtrls_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            cboAddrType_S.SelectedIndex = -1;
            txtModuleName_S.Text = string.Empty;
            txtIPByte0_S.Text = string.Empty;
            txtIPByte1_S.Text = string.Empty;
            txtIPByte2_S.Text = string.Empty;
            txtIPByte3_S.Text = string.Empty;
            txtMaskByte0_S.Text = string.Empty;
            txtMaskByte1_S.Text = string.Empty;
            txtMaskByte2_S.Text = string.Empty;
            txtMaskByte3_S.Text = string.Empty;
            txtGWByte0_S.Text = string.Empty;
            txtGWByte1_S.Text = string.Empty;
            txtGWByte2_S.Text = string.Empty;
            txtGWByte3_S.Text = string.Empty;
            cboMBNetID_S.SelectedIndex = 0;
            txtIdleTOut_S.Text = string.Empty;
            // [Step-5]
            cboHwMode_S.SelectedIndex = -1;
            txtMACByte0_S.Text = string.Empty;
            txtMACByte1_S.Text = string.Empty;
            txtMACByte2_S.Text = string.Empty;
            txtMACByte3_S.Text = string.Empty;
            txtMACByte4_S.Text = string.Empty;
            txtMACByte5_S.Text = string.Empty;
        }

        /// <summary>
        /// Opens the UDP socket to the module address typed in the connection boxes, using the net
        /// ID from cboMBNetID1. The handle is stored for all later IR_MUDP_* calls and shown as
        /// returned.
        /// </summary>
        private void btnUDPNew_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            serverIP = ((uint.Parse(txtIPConnByte0.Text)) << 24 | 
                        (uint.Parse(txtIPConnByte1.Text)) << 16 |
                        (uint.Parse(txtIPConnByte2.Text)) << 8 | 
                         uint.Parse(txtIPConnByte3.Text));

            socketHandle = GaltaRiaCharpLib.IR_MUDP_UDPNew(serverIP, byte.Parse(cboMBNetID1.Text));
            System.Windows.MessageBox.Show("UDP Socket handle = " + socketHandle.ToString());
        }

        private void btnUDPNew1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Works like btnUDPNew_Click, but also passes the local NIC address from the search
            // boxes, packed the same way with the first box highest.
            uint locIP = ((uint.Parse(txtIPNICByte0.Text)) << 24 |
                           (uint.Parse(txtIPNICByte1.Text)) << 16 |
                           (uint.Parse(txtIPNICByte2.Text)) << 8 |
                            uint.Parse(txtIPNICByte3.Text));
            serverIP = ((uint.Parse(txtIPConnByte0.Text)) << 24 |
                        (uint.Parse(txtIPConnByte1.Text)) << 16 |
                        (uint.Parse(txtIPConnByte2.Text)) << 8 |
                         uint.Parse(txtIPConnByte3.Text));

            socketHandle = GaltaRiaCharpLib.IR_MUDP_UDPNew1(locIP, serverIP, byte.Parse(cboMBNetID1.Text));
            System.Windows.MessageBox.Show("UDP Socket handle = " + socketHandle.ToString());
        }

        private void btnCloseUDPSocket_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes the socket for the stored handle and shows the library's return code.
            int rtn = GaltaRiaCharpLib.IR_MUDP_UDPClose(socketHandle);
            System.Windows.MessageBox.Show("Close UDP Socket handle rtn = " + rtn.ToString());
        }

        /// <summary>
        /// Asks the connected module for its index. Only 33 writes a name, so any other result
        /// leaves the text box as it was.
        /// </summary>
        private void btnChkModuleName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UInt16 modIndex = 0;
            GaltaRiaCharpLib.IR_MUDP_ChkModuleName(socketHandle, ref modIndex);
            if (modIndex == 33) txtModuleIndex.Text = "IR-712-MTCP";
        }

        /// <summary>
        /// Reads the network settings from the connected module into the Step-3 controls. The
        /// controls change only when the call returns IR_E_OK; otherwise only an error box appears.
        /// </summary>
        private void btnMUDPGetBasicSettings_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            int rtn = 0;
            GaltaRiaCharpLib.BasicSetParamsMTCP basicSetting = new GaltaRiaCharpLib.BasicSetParamsMTCP();

            mbNetID = byte.Parse(cboMBNetID1.Text);
            rtn = GaltaRiaCharpLib.IR_MUDP_GetBasicSetting(socketHandle, ref basicSetting);
            if (rtn == GaltaRiaCharpLib.IR_E_OK)
            {
                switch (basicSetting.ucAddrType)
                {
                    case 0:
                        cboAddrType.SelectedIndex = 0;
                        break;
                    case 1:
                        cboAddrType.SelectedIndex = 1;
                        break;
                    default:
                        cboAddrType.SelectedIndex = -1;
                        break;
                }
                // Each address is unpacked high byte first into four boxes.
                // btnMUDPSetBasicSettings_Click packs them back in the same order.
                txtIPByte0.Text = ((byte)(basicSetting.ulIPAddr >> 24)).ToString();
                txtIPByte1.Text = ((byte)(basicSetting.ulIPAddr >> 16)).ToString();
                txtIPByte2.Text = ((byte)(basicSetting.ulIPAddr >> 8)).ToString();
                txtIPByte3.Text = ((byte)(basicSetting.ulIPAddr)).ToString();
                txtMaskByte0.Text = ((byte)(basicSetting.ulMaskAddr >> 24)).ToString();
                txtMaskByte1.Text = ((byte)(basicSetting.ulMaskAddr >> 16)).ToString();
                txtMaskByte2.Text = ((byte)(basicSetting.ulMaskAddr >> 8)).ToString();
                txtMaskByte3.Text = ((byte)(basicSetting.ulMaskAddr)).ToString();
                txtGWByte0.Text = ((byte)(basicSetting.ulGWAddr >> 24)).ToString();
                txtGWByte1.Text = ((byte)(basicSetting.ulGWAddr >> 16)).ToString();
                txtGWByte2.Text = ((byte)(basicSetting.ulGWAddr >> 8)).ToString();
                txtGWByte3.Text = ((byte)(basicSetting.ulGWAddr)).ToString();
                // Net ID n selects item n-1, and an ID of 0 clears the selection.
                cboMBNetID.SelectedIndex = basicSetting.ucNetID - 1;
                txtIdleTOut.Text = basicSetting.ulIdleTOut.ToString();
                txtGapTime.Text = basicSetting.usGapTime.ToString();
                System.Windows.MessageBox.Show("Get Basic Settings OK", "OK"); 
            }
            else
            {
                System.Windows.MessageBox.Show("Error in IR_MUDP_GetBasicSetting()", "Fail");
            }
        }

        private void btnMUDPSetBasicSettings_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            int rtn = 0;
            uint ipAddr = 0;
            // The write-action index is sent as the last argument of the set call, so a selection
            // is required before any box is parsed.
            if (cboWriteAction.SelectedIndex == -1)
            {
                System.Windows.MessageBox.Show("Please select \"Set Options\" combobox first!", 
                                               "Warning",
                                               System.Windows.MessageBoxButton.OK,      
                                               System.Windows.MessageBoxImage.Warning);
                return;
            }

            GaltaRiaCharpLib.BasicSetParamsMTCP basicSetting = new GaltaRiaCharpLib.BasicSetParamsMTCP();

            // Addr Type
            basicSetting.ucAddrType = (byte)cboAddrType.SelectedIndex;
            // IP
            ipAddr  = uint.Parse(txtIPByte3.Text) |
                      uint.Parse(txtIPByte2.Text) << 8 |
                      uint.Parse(txtIPByte1.Text) << 16 |
                      uint.Parse(txtIPByte0.Text) << 24;
            basicSetting.ulIPAddr = ipAddr;
            // Mask
            ipAddr = uint.Parse(txtMaskByte3.Text) |
                     uint.Parse(txtMaskByte2.Text) << 8 |
                     uint.Parse(txtMaskByte1.Text) << 16 |
                     uint.Parse(txtMaskByte0.Text) << 24;
            basicSetting.ulMaskAddr = ipAddr;
            // GW
            ipAddr = uint.Parse(txtGWByte3.Text) |
                     uint.Parse(txtGWByte2.Text) << 8 |
                     uint.Parse(txtGWByte1.Text) << 16 |
                     uint.Parse(txtGWByte0.Text) << 24;
            basicSetting.ulGWAddr = ipAddr;
            // NetID
            basicSetting.ucNetID = (byte)(cboMBNetID.SelectedIndex + 1);
            // Idle timeout
            basicSetting.ulIdleTOut = uint.Parse(txtIdleTOut.Text);
            // Gap time
            basicSetting.usGapTime = ushort.Parse(txtGapTime.Text);

            // The write-action index 0, 1 or 2 is passed as a byte.
            rtn = GaltaRiaCharpLib.IR_MUDP_SetBasicSetting(socketHandle, basicSetting, (byte)cboWriteAction.SelectedIndex);
            if (rtn == GaltaRiaCharpLib.IR_E_OK) System.Windows.MessageBox.Show("Set OK", "OK");
            else System.Windows.MessageBox.Show("Set error", "Error");
        }

        /// <summary>
        /// Empties the Step-3 fields and puts the address type and net ID back on their first
        /// items.
        /// </summary>
        private void btnClearSetting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            cboAddrType.SelectedIndex = 0;
            txtIPByte0.Text = string.Empty;
            txtIPByte1.Text = string.Empty;
            txtIPByte2.Text = string.Empty;
            txtIPByte3.Text = string.Empty;
            txtMaskByte0.Text = string.Empty;
            txtMaskByte1.Text = string.Empty;
            txtMaskByte2.Text = string.Empty;
            txtMaskByte3.Text = string.Empty;
            txtGWByte0.Text = string.Empty;
            txtGWByte1.Text = string.Empty;
            txtGWByte2.Text = string.Empty;
            txtGWByte3.Text = string.Empty;
            cboMBNetID.SelectedIndex = 0;
            txtIdleTOut.Text = string.Empty;
            txtGapTime.Text = string.Empty;
        }

        /// <summary>
        /// Fills the Step-3 fields with a sample static configuration. Nothing reaches the module
        /// until the set button is pressed.
        /// </summary>
        private void btnBasicSettingDefault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            cboAddrType.SelectedIndex = 0;
            txtIPByte0.Text = "192";
            txtIPByte1.Text = "168";
            txtIPByte2.Text = "255";
            txtIPByte3.Text = "1";
            txtMaskByte0.Text = "255";
            txtMaskByte1.Text = "255";
            txtMaskByte2.Text = "0";
            txtMaskByte3.Text = "0";
            txtGWByte0.Text = "192";
            txtGWByte1.Text = "168";
            txtGWByte2.Text = "0";
            txtGWByte3.Text = "254";
            cboMBNetID.SelectedIndex = 0;
            txtIdleTOut.Text = "0";
            txtGapTime.Text = "72";
        }

        private void btnReboot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reboots the module on the stored socket and shows the return code.
            int rtn = GaltaRiaCharpLib.IR_MUDP_RebootIRModule(socketHandle);
            System.Windows.MessageBox.Show("Reboot Module return = " + rtn.ToString());
        }

        /// <summary>
        /// Reads the library's summary buffer, shows all 13 values joined by "-", and fills the
        /// per-device boxes. It also copies the values into IrCmdSummaryArr and the two totals, and
        /// btnRefreshIRDevCmdNameInLibBuf_Click calls it to load the counts it iterates over.
        /// </summary>
        private void btnGetIRCmdSummaryBuff_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // 0x21 is the same value as the 33 used elsewhere for the module index.
            UInt16 modIndex = 0x21;
            UInt16[] dataArr = new UInt16[13];
            string msg = string.Empty;

            GaltaRiaCharpLib.IR_GetIRCmdSummaryBuffer(modIndex, dataArr, (UInt16)dataArr.Length);
            for (int i = 0; i < dataArr.Length; i++)
            {
                // The last value gets no trailing "-". Counts 3, 6, 1, 2, 3 and eight zeros give
                // "3-6-1-2-3-0-0-0-0-0-0-0-0".
                if (i == dataArr.Length - 1)
                {
                    msg = msg + dataArr[i].ToString();
                }
                else
                {
                    msg = msg + dataArr[i].ToString() + "-";
                }
                // IrCmdSummaryArr has 13 entries, the same length as dataArr, so every index fits.
                IrCmdSummaryArr[i] = dataArr[i];
            }
            txtDeviceQty_G.Text         = dataArr[0].ToString();
            IrDeviceTotalQty = dataArr[0];
            txtIRCmdQtyTotal_G.Text     = dataArr[1].ToString();
            IrCmdCurrTotalCmd = dataArr[1];
            txtIRCmdQtyDevice1_G.Text   = dataArr[2].ToString();
            txtIRCmdQtyDevice2_G.Text   = dataArr[3].ToString();
            txtIRCmdQtyDevice3_G.Text   = dataArr[4].ToString();
            txtIRCmdQtyDevice4_G.Text   = dataArr[5].ToString();
            txtIRCmdQtyDevice5_G.Text   = dataArr[6].ToString();
            txtIRCmdQtyDevice6_G.Text   = dataArr[7].ToString();
            txtIRCmdQtyDevice7_G.Text   = dataArr[8].ToString();
            txtIRCmdQtyDevice8_G.Text   = dataArr[9].ToString();
            txtIRCmdQtyDevice9_G.Text   = dataArr[10].ToString();
            txtIRCmdQtyDevice10_G.Text  = dataArr[11].ToString();
            txtIRCmdQtyDevice11_G.Text  = dataArr[12].ToString();

            System.Windows.MessageBox.Show(msg, "Get dataArr");
        }

        /// <summary>
        /// Parses the Step-4 boxes into a 13-entry summary and writes it to the library buffer, not
        /// to the module. IrDeviceTotalQty and IrCmdCurrTotalCmd are updated from it. An empty or
        /// non-numeric box makes UInt16.Parse throw before the buffer is written.
        /// </summary>
        private void btnSetIRCmdSummaryBuff_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UInt16 modIndex = 0x21;
            UInt16[] dataArr = new UInt16[13];
            string msg = string.Empty;

            // Device count and total come from the boxes that txtIRCmdQtyDevice1_TextChanged keeps
            // current.
            dataArr[0] = UInt16.Parse(txtDeviceQty.Text);
            IrDeviceTotalQty = dataArr[0];
            dataArr[1] = UInt16.Parse(txtIRCmdQtyTotal.Text);
            IrCmdCurrTotalCmd = dataArr[1];
            dataArr[2] = UInt16.Parse(txtIRCmdQtyDevice1.Text);
            dataArr[3] = UInt16.Parse(txtIRCmdQtyDevice2.Text);
            dataArr[4] = UInt16.Parse(txtIRCmdQtyDevice3.Text);
            dataArr[5] = UInt16.Parse(txtIRCmdQtyDevice4.Text);
            dataArr[6] = UInt16.Parse(txtIRCmdQtyDevice5.Text);
            dataArr[7] = UInt16.Parse(txtIRCmdQtyDevice6.Text);
            dataArr[8] = UInt16.Parse(txtIRCmdQtyDevice7.Text);
            dataArr[9] = UInt16.Parse(txtIRCmdQtyDevice8.Text);
            dataArr[10] = UInt16.Parse(txtIRCmdQtyDevice9.Text);
            dataArr[11] = UInt16.Parse(txtIRCmdQtyDevice10.Text);
            dataArr[12] = UInt16.Parse(txtIRCmdQtyDevice11.Text);

            GaltaRiaCharpLib.IR_SetIRCmdSummaryBuffer(modIndex, dataArr, (UInt16)dataArr.Length);

            for (int i = 0; i < dataArr.Length; i++)
            {
                // Values are shown as four-digit hex, so a count of 10 appears as 000A.
                msg = msg + dataArr[i].ToString("X4") + " ";
                IrCmdSummaryArr[i] = dataArr[i];
            }

            System.Windows.MessageBox.Show(msg, "Set IR Cmd Summary to the library buffer.");
        }

        private void btnGetIrDevCmdNameInBuffer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads the names for the command number chosen in cboIRCmdNo2 into 100-byte buffers.
            // Only the returned lengths are decoded, and a length above 100 would make GetString
            // throw.
            byte[] DevNameBuf = new byte[100];
            byte[] CmdNameBuf = new byte[100];
            UInt16 DevNameLen = 0;
            UInt16 CmdNameLen = 0;

            GaltaRiaCharpLib.IR_GetIrDevCmdNameInBuffer((UInt16)(cboIRCmdNo2.SelectedIndex + 1),
                                                     DevNameBuf, (UInt16)DevNameBuf.Length, ref DevNameLen,
                                                     CmdNameBuf, (UInt16)CmdNameBuf.Length, ref CmdNameLen);

            txtIRDevNameGet.Text = System.Text.Encoding.UTF8.GetString(DevNameBuf, 0, DevNameLen);
            txtIRCmdNameGet.Text = System.Text.Encoding.UTF8.GetString(CmdNameBuf, 0, CmdNameLen);
        }

        private void btnSetIrDevCmdNameInBuffer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Writes the typed device and command names, as UTF-8 bytes with their lengths, for
            // the command number chosen in cboIRCmdNo2.
            byte[] devNameChArr = System.Text.Encoding.UTF8.GetBytes(txtIRDevNameSet.Text);
            byte[] cmdNameChArr = System.Text.Encoding.UTF8.GetBytes(txtIRCmdNameSet.Text);

            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(cboIRCmdNo2.SelectedIndex + 1),
                                                     devNameChArr, (UInt16)devNameChArr.Length,
                                                     cmdNameChArr, (UInt16)cmdNameChArr.Length);
        }

        private void cboDeviceName_DropDownClosed(object sender, EventArgs e)
        {
            System.Windows.Controls.ComboBox comBox = sender as System.Windows.Controls.ComboBox;
            // Moves the command combo to the first command of the chosen device by adding the
            // counts of the devices before it. With counts 1, 2, 3, choosing device 3 (index 2)
            // gives 1 + 2 = 3, so item 3 ("4_...") is selected. With no selection (index -1) the
            // loop runs zero times and item 0 is selected.
            int accSumInDevice = 0;
            for (int i = 0; i < comBox.SelectedIndex; i++)
            {
                accSumInDevice += IrCmdSummaryArr[i + 2];
            }
            // Changing SelectedIndex raises cboIrCmdNameArr_SelectionChanged, which refreshes the
            // indicator for the new command.
            cboIrCmdNameArr.SelectedIndex = accSumInDevice;
        }

        private void cboIrCmdNameArr_DropDownClosed(object sender, EventArgs e)
        {
            int rtn = 0;
            // Colours the indicator red when the library buffer holds IR data for the selected
            // command number, white otherwise. With no selection, command number 0 is checked.
            rtn = GaltaRiaCharpLib.IR_ChkIrDataExistInBuffer((ushort)(cboIrCmdNameArr.SelectedIndex + 1));
            if (rtn == GaltaRiaCharpLib.IR_E_IRCMD_DATA_EXIST)
            {
                Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
            else Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        }

        private void cboIrCmdNameArr_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            int rtn = 0;
            // Same check as the drop-down handler, so the indicator also follows selections made
            // in code, such as by cboDeviceName_DropDownClosed or the refresh handler.
            rtn = GaltaRiaCharpLib.IR_ChkIrDataExistInBuffer((ushort)(cboIrCmdNameArr.SelectedIndex + 1));
            if (rtn == GaltaRiaCharpLib.IR_E_IRCMD_DATA_EXIST)
            {
                Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
            else Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        }

        private void btnRefreshIRDevCmdNameInLibBuf_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Rebuilds both name combos from the library buffer. It first reloads the summary
            // through btnGetIRCmdSummaryBuff_Click, which also shows that handler's message box.
            byte[] DevNameBuf = new byte[100];
            byte[] CmdNameBuf = new byte[100];
            UInt16 DevNameLen = 0;
            UInt16 CmdNameLen = 0;
            UInt16 irCmdNo = 0;
            btnGetIRCmdSummaryBuff_Click(sender, e);

            cboDeviceName.Items.Clear();
            cboIrCmdNameArr.Items.Clear();
            // irCmdNo keeps counting across devices. With counts 1, 2, 3, device 1 reads command
            // 1, device 2 reads commands 2 and 3, and device 3 reads commands 4 to 6.
            for (int i = 0; i < IrCmdSummaryArr[0]; i++)
            {
                for (int j = 0; j < IrCmdSummaryArr[i + 2]; j++)
                {
                    GaltaRiaCharpLib.IR_GetIrDevCmdNameInBuffer(++irCmdNo,
                                                             DevNameBuf, (UInt16)DevNameBuf.Length, ref DevNameLen,
                                                             CmdNameBuf, (UInt16)CmdNameBuf.Length, ref CmdNameLen);
                    cboIrCmdNameArr.Items.Add(irCmdNo.ToString() + "_" + System.Text.Encoding.UTF8.GetString(CmdNameBuf, 0, CmdNameLen));
                }
                // The device label uses the device name returned with the last command read for
                // that device.
                cboDeviceName.Items.Add((i + 1) + "_" + System.Text.Encoding.UTF8.GetString(DevNameBuf, 0, DevNameLen));
            }

            // Item 0 is selected in both combos only when both have entries. The command combo
            // change also refreshes the indicator.
            if (cboDeviceName.Items.Count != 0 && cboIrCmdNameArr.Items.Count != 0) cboDeviceName.SelectedIndex = cboIrCmdNameArr.SelectedIndex = 0;
        }

        private void btnMUdpLrnON_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Turns learn mode on (1) on the connected module. Only a failure shows a message.
            int rtn = GaltaRiaCharpLib.IR_MUDP_LrnModeSet(socketHandle, 1);
            if (rtn != GaltaRiaCharpLib.IR_E_OK) System.Windows.MessageBox.Show("IR-Learn-ON failed", "Error");
        }

        private void btnMUdpLrnOFF_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Turns learn mode off (0). Only a failure shows a message.
            int rtn = GaltaRiaCharpLib.IR_MUDP_LrnModeSet(socketHandle, 0);
            if (rtn != GaltaRiaCharpLib.IR_E_OK) System.Windows.MessageBox.Show("IR-Learn-OFF failed", "Error");
        }

        private void btnIsLearnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UInt16 result = 0;
            // Waits for a learn result using the timeout typed in txtRecvTout. A result of 1 means
            // learned, and anything else shows as not OK. The raw return code goes to
            // txtIsLrnOKRtn.
            int rtn = GaltaRiaCharpLib.IR_MUDP_IsIRLearnOK(socketHandle, ref result, int.Parse(txtRecvTout.Text));
            txtIsLrnOKRtn.Text = rtn.ToString();
            System.Windows.MessageBox.Show("Is IR-Learning OK? => " + ((result == 1) ? "OK" : "Not OK"), "Is IR learning OK?");
        }

        private void btnGetIRCmdAfterLrn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Stores the learned command under the selected command number (index + 1). It then
            // re-runs the indicator check so the rectangle turns red once data exists.
            int index = cboIrCmdNameArr.SelectedIndex;
            int rtn = GaltaRiaCharpLib.IR_MUDP_GetIRCmdAfterLearn(socketHandle, (UInt16)(index+1));
            if (rtn == GaltaRiaCharpLib.IR_E_OK)
            {
                cboIrCmdNameArr_DropDownClosed(sender, e);
                System.Windows.MessageBox.Show("Call IR_MUDP_GetIRCmdAfterLearn() OK.", "OK");
            }
            else
            {
                System.Windows.MessageBox.Show("Error in calling IR_MUDP_GetIRCmdAfterLearn()", "Error");
            }
        }

        private void btnRunCmd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the selected command number on the channel value mapped from cboIROutputCh
            // through IROutputChArr.
            int rtn = GaltaRiaCharpLib.IR_MUDP_RunCommand(socketHandle, (UInt16)(cboIrCmdNameArr.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);
            if (rtn != GaltaRiaCharpLib.IR_E_OK) System.Windows.MessageBox.Show("Error in calling IR_MUDP_RunCommand()", "Error");
        }

        private void btnClearOneIRDataInLib_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UInt16 modIndex = 33;
            int index = cboIrCmdNameArr.SelectedIndex;
            // Clears the learned data of the selected command in the library. The indicator is
            // refreshed whether or not the call succeeded.
            int rtn = GaltaRiaCharpLib.IR_ClearOneIRLrnDataInAPI((UInt16)(index + 1), modIndex);
            if (rtn != GaltaRiaCharpLib.IR_E_OK) System.Windows.MessageBox.Show("IR_ClearOneIRLrnDataInAPI() return error code = " + rtn.ToString(), "IR_ClearOneIRLrnDataInAPI Error");
            cboIrCmdNameArr_DropDownClosed(sender, e);
        }

        private void btnSetIRCmdSummary_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 33;

            System.Windows.MessageBoxResult msgRtn;
            // After Yes, it first writes the Step-4 boxes to the library buffer, then writes the
            // buffer's summary to the module's flash. That first handler shows its own message and
            // can throw on bad input. The module's return code goes to txtSetIRCmdSummaryRtn.
            msgRtn = System.Windows.MessageBox.Show("Before pressing this button, press the \"btnSetIRCmdSummaryBuff\" button in advance in group Step 4 to update the IR cmd summary if necessary. \nThis button will write the IR command summary in the library buffer \nto the flash memory of the IR module.\nAre you sure to proceed?\n",
                                                    "Warning",
                                                    System.Windows.MessageBoxButton.YesNo,
                                                    System.Windows.MessageBoxImage.Warning);
            if (msgRtn == System.Windows.MessageBoxResult.No) return;

            btnSetIRCmdSummaryBuff_Click(sender, e);
            rtn = GaltaRiaCharpLib.IR_MUDP_SetIRCmdSummary(socketHandle, modIndex);
            txtSetIRCmdSummaryRtn.Text = rtn.ToString();
        }

        private void btnDLOneIRDataToModule_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the download on a separate thread so the window keeps handling input during the
            // 50 ms pauses.
            thDwLDIR = new Thread(new ThreadStart(DownloadIRProcess));
            thDwLDIR.Start();
        }

        private void DownloadIRProcess()
        {
            // Sends commands 1 to IrCmdCurrTotalCmd from the library to the module, one per call,
            // and stops at the first error. After each success it shows the last command number
            // sent and pauses 50 ms.
            int rtn = 0;
            for (int i = 0; i < IrCmdCurrTotalCmd; i++)
            {
                rtn = GaltaRiaCharpLib.IR_MUDP_DLOneIRDataToModule(socketHandle, (UInt16)(i + 1));
                if (rtn != GaltaRiaCharpLib.IR_E_OK)
                {
                    System.Windows.MessageBox.Show("Failed to download IR cmds", "Download Error");
                    return;
                }
                // Text boxes must be updated on the UI thread. The posted lambda reads its own copy
                // of the count, not the shared i.
                int cmdNo = i + 1;
                this.Dispatcher.BeginInvoke(new Action(() => { this.txtIRCmdQtyCurr.Text = cmdNo.ToString(); }));
                Thread.Sleep(50);
            }
            // Shown only when every call returned IR_E_OK.
            System.Windows.MessageBox.Show("Download " + IrCmdCurrTotalCmd.ToString() + " IR cmds to the IR modules successfully.", "Download OK");
        }

        private void btnEmitIRCmd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Emits the command number chosen in cboIRCmdNo on the channel mapped from
            // cboIROutputCh2. The return value is not shown.
            UInt16 cmdIndex = (UInt16)(cboIRCmdNo.SelectedIndex + 1);

            GaltaRiaCharpLib.IR_MUDP_EmitIrSignal(socketHandle, cmdIndex, IROutputChArr[cboIROutputCh2.SelectedIndex]);
        }

        private void btnGetIRCmdSummary_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads the summary stored on the module rather than in the library buffer and shows
            // it joined by "-". It copies the values into IrCmdSummaryArr and both totals, so
            // later download or load loops use the module's command count.
            int rtn = 0;
            UInt16 modIndex = 33;
            UInt16[] dataArr = new UInt16[13];
            string msg = string.Empty;

            rtn = GaltaRiaCharpLib.IR_MUDP_GetIRCmdSummary(socketHandle, modIndex, dataArr, (UInt16)dataArr.Length);
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (i == dataArr.Length - 1)
                {
                    msg = msg + dataArr[i].ToString();
                }
                else
                {
                    msg = msg + dataArr[i].ToString() + "-";
                }
                IrCmdSummaryArr[i] = dataArr[i];
            }
            txtGetIRCmdSummaryRtn.Text = rtn.ToString();
            txtGetIRCmdSummary.Text = msg;

            IrDeviceTotalQty = dataArr[0];
            IrCmdCurrTotalCmd = dataArr[1];
        }

        private void btnLDOneIRDataToAPI_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the same threading as the download button, for the opposite direction.
            thLDIR = new Thread(new ThreadStart(LoadIRProcess));
            thLDIR.Start();
        }

        private void LoadIRProcess()
        {
            // Copies commands 1 to IrCmdCurrTotalCmd from the module back into the library, one
            // per call, and stops at the first error.
            int rtn = 0;
            for (int i = 0; i < IrCmdCurrTotalCmd; i++)
            {
                rtn = GaltaRiaCharpLib.IR_MUDP_LDOneIRDataToAPI(socketHandle, (UInt16)(i + 1));
                if (rtn != GaltaRiaCharpLib.IR_E_OK)
                {
                    System.Windows.MessageBox.Show("Failed to load IR cmds", "load Error");
                    return;
                }
                // Progress is posted to the UI thread the same way as in DownloadIRProcess.
                int cmdNo = i + 1;
                this.Dispatcher.BeginInvoke(new Action(() => { this.txtIRCmdQtyCurr.Text = cmdNo.ToString(); }));
                Thread.Sleep(50);
            }
            System.Windows.MessageBox.Show("Load " + IrCmdCurrTotalCmd.ToString() + " IR cmds back to the GALTARIA library successfully.", "Load back OK");
        }

        private void btnSaveIRCmdToFile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Saves the library's IR commands to the path in txtFilePath_Save. The return code is
            // always shown, and a message box appears only on failure.
            int rtn = GaltaRiaCharpLib.IR_SaveIRCmdsToFile(txtFilePath_Save.Text);
            txtSaveIRCmdToFileRtn.Text = rtn.ToString();
            if (rtn != GaltaRiaCharpLib.IR_E_OK)
            {
                System.Windows.MessageBox.Show("Save failed.");
            }
        }

        private void btnLoadIRCmdToFile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loads IR commands from the path in txtFilePath_Load into the library. The return
            // code is shown the same way as for saving.
            int rtn = GaltaRiaCharpLib.IR_LoadIRCmdsFromFile(txtFilePath_Load.Text);
            txtLoadIRCmdToFileRtn.Text = rtn.ToString();
            if (rtn != GaltaRiaCharpLib.IR_E_OK)
            {
                System.Windows.MessageBox.Show("Load failed.");
            }
        }

        /// <summary>
        /// Shared TextChanged handler for all eleven count boxes. It recomputes the total and the
        /// number of the last device with a count above 0.
        /// </summary>
        private void txtIRCmdQtyDevice1_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            int accSum = 0;
            int value = 0;
            int accDev = 0;

            // A box field can still be null when the event fires while InitializeComponent builds
            // the window, so a missing box counts as 0. Non-numeric text also counts as 0.
            if (txtIRCmdQtyDevice1 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice1.Text, out value)) 
            { value = 0; }; 
            accSum += value;
            // The device quantity is the number of the last device with a count above 0. For
            // example, counts 1, 0 and 3 give a total of 4 and a device count of 3.
            if (value > 0) accDev = 1;

            if (txtIRCmdQtyDevice2 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice2.Text, out value)) 
            { value = 0; };
            // A negative number parses and lowers the sum, but only counts above 0 move the device
            // quantity.
            accSum += value;
            if (value > 0) accDev = 2;

            if (txtIRCmdQtyDevice3 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice3.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 3;

            if (txtIRCmdQtyDevice4 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice4.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 4;

            if (txtIRCmdQtyDevice5 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice5.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 5;

            if (txtIRCmdQtyDevice6 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice6.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 6;

            if (txtIRCmdQtyDevice7 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice7.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 7;

            if (txtIRCmdQtyDevice8 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice8.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 8;

            if (txtIRCmdQtyDevice9 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice9.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 9;

            if (txtIRCmdQtyDevice10 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice10.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 10;

            if (txtIRCmdQtyDevice11 == null) value = 0; else if (!Int32.TryParse(txtIRCmdQtyDevice11.Text, out value)) 
            { value = 0; };
            accSum += value;
            if (value > 0) accDev = 11;

            // btnSetIRCmdSummaryBuff_Click parses these two boxes as entries 0 and 1 of the
            // summary.
            txtIRCmdQtyTotal.Text = accSum.ToString();
            txtDeviceQty.Text = accDev.ToString();
        }

        private void btnGetMBRecvTOut_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads the library's receive timeout, which is not tied to the socket handle.
            int ModbusRecvTOut = GaltaRiaCharpLib.IR_MUDP_GetModbusRecvTimeout();
            txtRecvTout1.Text = ModbusRecvTOut.ToString();
        }

        private void btnSetMBRecvTOut_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // int.Parse throws on non-numeric text. The cast to ushort keeps only the low 16 bits,
            // so 70000 becomes 4464.
            GaltaRiaCharpLib.IR_MUDP_SetModbusRecvTimeout((ushort)(int.Parse(txtRecvTout1.Text)));
        }
    }
}
