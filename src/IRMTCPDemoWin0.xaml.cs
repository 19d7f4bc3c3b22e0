/*
 * Drives an infrared module library from a WPF window, one numbered step at a time: find network
 * adapters and modules, open and connect a TCP socket, read and write the module's basic network
 * settings, and learn, store, emit and transfer IR commands. The handle in socketHandle, set in
 * Step 2, is passed to every IR_MTCP_ call, so a socket must be created and connected before any
 * of Steps 2.4 to 6.5 can work. IrCmdSummaryArr mirrors the library's summary buffer: device
 * count, total command count, then per-device counts. Those counts turn a device choice into a
 * command number and set how far the name, download and load loops run. Download and load run on
 * worker threads and post their progress back through the window's Dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;

using GaltaRiaCharpLib = WelraRex.GALTARIA_Class2;

namespace WelraRex
{
    /// <summary>
    /// Interaction logic for IRMTCPDemoWin0.xaml
    /// </summary>
    public partial class IRMTCPDemoWin0 : Window
    {
        #region Global Variables
        /// <summary>
        /// Int default 0 until Step 2.1 stores the handle from IR_MTCP_TCPNew or IR_MTCP_TCPNew1;
        /// each press of either create button replaces it.
        /// </summary>
        int socketHandle;
        /// <summary>
        /// Set only by the Connect handler, packed with txtIPConnByte0 as the most significant
        /// byte, the same byte order used for every address in this window.
        /// </summary>
        uint serverIP;
        /// <summary>
        /// Worker threads for Step 6.2 (module download) and Step 6.5 (load back to the library);
        /// each button press assigns a new thread.
        /// </summary>
        Thread thDwLDIR, thLDIR;
        /// <summary>
        /// Parsed from cboMBNetID1 when basic settings are read in Step 3.1.
        /// </summary>
        byte mbNetID = 1;
        /// <summary>
        /// Maps a channel combobox index to the channel value passed to the library: index 0 ("1")
        /// gives 1, index 1 ("2") gives 2, index 2 ("1 + 2") gives 3.
        /// </summary>
        byte[] IROutputChArr = new byte[] { 1, 2, 3 };
        /// <summary>
        /// Eleven slots, one for each per-device count in the summary layout; Loaded fills only the
        /// first three, so slots 3 to 10 stay null.
        /// </summary>
        string[] deviceNameArr = new string[11];
        /// <summary>
        /// 512 slots, one per command number 1..512 as offered in cboIRCmdNo; list index i is
        /// command number i + 1.
        /// </summary>
        string[] cmdNameArr = new string[512];
        int[] irCmdQtyInDevice = new int[] { 1, 2, 3 };	//there are three devices, and the command qty in Device1, 2, and 3 are 1, 2, 3, respectively.
        /// <summary>
        /// Defaults match the summary seeded in Loaded (3 devices, 6 commands). Steps 4.1, 4.2 and
        /// 6.4 overwrite them, and IrCmdCurrTotalCmd is the upper bound of the download and load
        /// loops.
        /// </summary>
        int IrDeviceTotalQty = 3, IrCmdCurrTotalCmd = 6;
        /// <summary>
        /// Written by Loaded, Step 4.1, Step 4.2 and Step 6.4; read by the name-seeding loop, by
        /// device-to-command mapping in Step 4.5, and by the list rebuild in Step 4.7.
        /// </summary>
        int[] IrCmdSummaryArr = new int[13];	//[0]: Device qty,  [1]: IR cmd total qty, [2~12]: IR cmd qty in device no 1~11
        #endregion

        #region Constructor
        public IRMTCPDemoWin0( )
        {
            InitializeComponent( );
        }
        #endregion

        /////////////////////////////////////////After Window Created/////////////////////////////////////////
        #region UI Events

        #region Window Loaded Event
        private void IRMTCPUtilWin0_Loaded( object sender, RoutedEventArgs e )
        {
            // Runs once the window is loaded: fills every combobox, seeds the name arrays, and
            // pushes a default summary and default names into the library buffers, so the Step 4
            // buttons work before the user has entered anything.
            Height = 600;

            // The address types
            cboAddrType.Items.Clear( );
            // Index 0 is Static and index 1 is DHCP, so ucAddrType values 0 and 1 from the module
            // can be used directly as SelectedIndex, and SelectedIndex can be written back as
            // ucAddrType in Step 3.2.
            cboAddrType.Items.Add("Static");
            cboAddrType.Items.Add("DHCP");
            cboAddrType.SelectedIndex = 0;
            cboAddrType_S.Items.Clear( );
            cboAddrType_S.Items.Add("Static");
            cboAddrType_S.Items.Add("DHCP");

            // The net ID of modules
            cboMBNetID1.Items.Clear();
            cboMBNetID.Items.Clear();
            cboMBNetID_S.Items.Clear();
            // Net IDs 1..247, so a net ID's combobox index is always ID − 1; Steps 1.3, 3.1 and
            // 3.2 rely on this offset in both directions.
            for (int i = 1; i < 248; i++)
            {
                cboMBNetID1.Items.Add(i.ToString());
                cboMBNetID.Items.Add(i.ToString());
                cboMBNetID_S.Items.Add(i.ToString());
            }
            cboMBNetID1.SelectedIndex = 0;
            cboMBNetID.SelectedIndex = 0;

            // List of LRN/OP mode
            cboHwMode_S.Items.Clear();
            // Step 1.3 selects index 0 when ucHwMode is 0 and index 1 for any other value.
            cboHwMode_S.Items.Add("OP");
            cboHwMode_S.Items.Add("Init/FW");

            // List of action when user wants to set a new setting to the module.
            cboWriteAction.Items.Add("No Set");
            cboWriteAction.Items.Add("Set & Reboot");
            cboWriteAction.Items.Add("Set & No Reboot");

            // List of the IR cmd no
            cboIRCmdNo.Items.Clear();
            cboIRCmdNo2.Items.Clear();
            // Library calls take SelectedIndex + 1, so index 0 means command 1 and index 511 means
            // command 512.
            for (int i = 1; i < 513; i++)
            {
                cboIRCmdNo.Items.Add(i.ToString());
                cboIRCmdNo2.Items.Add(i.ToString());
            }
            cboIRCmdNo.SelectedIndex = 0;
            cboIRCmdNo2.SelectedIndex = 0;

            // The IR output channels
            cboIROutputCh.Items.Clear();
            // Order must match IROutputChArr, since the selected index is used to index that
            // array.
            cboIROutputCh.Items.Add("1");
            cboIROutputCh.Items.Add("2");
            cboIROutputCh.Items.Add("1 + 2");
            cboIROutputCh.SelectedIndex = 0;
            cboIROutputCh2.Items.Clear();
            cboIROutputCh2.Items.Add("1");
            cboIROutputCh2.Items.Add("2");
            cboIROutputCh2.Items.Add("1 + 2");
            cboIROutputCh2.SelectedIndex = 0;

            //The names of devices
            deviceNameArr[0] = "TV";
            deviceNameArr[1] = "Audio";
            deviceNameArr[2] = "A/C";
            cboDeviceName.Items.Clear();
            // All eleven slots are listed. A null name concatenates as empty text, so unset
            // devices appear as "4_", "5_" and so on, and each list position is the device number
            // minus one.
            for (int i = 0; i < deviceNameArr.Length; i++)
            {
                cboDeviceName.Items.Add((i + 1).ToString() + "_" + deviceNameArr[i]);
            }
            cboDeviceName.SelectedIndex = 0;

            //The names of IR cmds
            cmdNameArr[0] = "Power Toggle";
            cmdNameArr[1] = "Vol+";
            cmdNameArr[2] = "Vol-";
            cmdNameArr[3] = "Power Toggle";
            cmdNameArr[4] = "Temperature+";
            cmdNameArr[5] = "Wind Direction";
            cboIrCmdNameArr.Items.Clear();
            // Lists all 512 command numbers, named where cmdNameArr has a name; position i stands
            // for command i + 1, which Steps 4.6 and 5.x use when they add 1 to SelectedIndex.
            for (int i = 0; i < cmdNameArr.Length; i++)
            {
                cboIrCmdNameArr.Items.Add((i + 1).ToString() + "_" + cmdNameArr[i]);
            }
            cboIrCmdNameArr.SelectedIndex = 0;

            //Set the IR cmd summary buffer in case that when btnSetIrDevCmdNameInBuffer is pressed before btnSetIRCmdSummaryBuff is pressed.
            ushort modIndex = 33;    //IR-712-MTCP
            // Each statement fills the local ushort array and IrCmdSummaryArr together, so the
            // window's copy and the library buffer start identical: 3 devices, 6 commands, counts
            // 1, 2 and 3, with slots 5..12 left at 0.
            ushort[] irCmdQtySummary = new ushort[13];
            IrCmdSummaryArr[0] = irCmdQtySummary[0] = 3;     //Device qty
            IrCmdSummaryArr[1] = irCmdQtySummary[1] = 6;     //IR cmd total qty
            IrCmdSummaryArr[2] = irCmdQtySummary[2] = 1;     //IR cmd qty in device 1
            IrCmdSummaryArr[3] = irCmdQtySummary[3] = 2;     //IR cmd qty in device 2
            IrCmdSummaryArr[4] = irCmdQtySummary[4] = 3;     //IR cmd qty in device 3
            GaltaRiaCharpLib.IR_SetIRCmdSummaryBuffer(modIndex, irCmdQtySummary, ((ushort)irCmdQtySummary.Length));

            //Set the device names and IR cmd names into the DevCmdName buffer in the API library
            for (int i = 0; i < IrCmdSummaryArr[0]; i++)
            {
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < IrCmdSummaryArr[2]; j++)
                        {
                            // For device 1, its command j is command number j + 1, named
                            // cmdNameArr[j]; with a count of 1 only "Power Toggle" is stored as
                            // command 1.
                            byte[] devNameInByte = System.Text.Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            byte[] cmdNameInByte = System.Text.Encoding.UTF8.GetBytes(cmdNameArr[j]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + 1), devNameInByte, (ushort)devNameInByte.Length, cmdNameInByte, (ushort)cmdNameInByte.Length);
                        }
                        break;

                    case 1:
                        for (int j = 0; j < IrCmdSummaryArr[3]; j++)
                        {
                            byte[] devNameInByte = System.Text.Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            // Offset by device 1's count (1): j = 0 stores "Vol+" as command 2,
                            // and j = 1 stores "Vol-" as command 3.
                            byte[] cmdNameInByte = System.Text.Encoding.UTF8.GetBytes(cmdNameArr[j + IrCmdSummaryArr[2]]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + IrCmdSummaryArr[2] + 1), devNameInByte, (ushort)devNameInByte.Length, cmdNameInByte, (ushort)cmdNameInByte.Length);
                        }
                        break;

                    case 2:
                        for (int j = 0; j < IrCmdSummaryArr[4]; j++)
                        {
                            byte[] devNameInByte = System.Text.Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            // Offset by the first two counts (1 + 2 = 3): j = 0, 1 and 2 store
                            // cmdNameArr[3..5] as commands 4, 5 and 6.
                            byte[] cmdNameInByte = System.Text.Encoding.UTF8.GetBytes(cmdNameArr[j + IrCmdSummaryArr[2] + IrCmdSummaryArr[3]]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + IrCmdSummaryArr[2] + IrCmdSummaryArr[3] + 1), devNameInByte, (ushort)devNameInByte.Length, cmdNameInByte, (ushort)cmdNameInByte.Length);
                        }
                        break;
                }
            }

            // The number of module info to get
            cboModuleInfoIndex.Items.Clear();
            // Indexes 0..9 select which found module Step 1.3 reads; the index goes to
            // IR_EthGetSearchModuleInfo unchanged.
            for (int i = 0; i < 10; i++)
            {
                cboModuleInfoIndex.Items.Add(i.ToString());
            }
            cboModuleInfoIndex.SelectedIndex = 0;

            //Set to default: No IR data in the library buffer
            Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        }
        #endregion

        /////////////////////////////////////////Step 1. Search Modules/////////////////////////////////////////
        #region Step 1.1 Check NIC
        private void btnGetInterfaces_Click( object sender, RoutedEventArgs e )
        {
            int numOfNIC = 0;
            // The library writes the adapter description into this 133-byte buffer and reports in
            // nicDescLen how many bytes are valid; only those bytes are decoded as ASCII.
            byte[] nicDesc = new byte[133];
            int nicDescLen = 0;
            uint ipaddr = 0;
            byte b00, b01, b02, b03;

            GaltaRiaCharpLib.IR_ChkNIC(ref numOfNIC);
            MessageBox.Show("Number of NICs = " + numOfNIC, "Check NIC");

            // Adapters are addressed by a zero-based byte index, counted up to the number reported
            // by IR_ChkNIC.
            for (int i = 0; i < numOfNIC; i++)
            {
                GaltaRiaCharpLib.IR_GetNICInfo((byte)i, nicDesc, nicDesc.Length, ref nicDescLen, ref ipaddr);
                // The address comes packed with the first octet in the top byte, so 0xC0A80001
                // splits into 192, 168, 0 and 1.
                b00 = (byte)(ipaddr >> 24);
                b01 = (byte)(ipaddr >> 16);
                b02 = (byte)(ipaddr >> 8);
                b03 = (byte)(ipaddr >> 0);
                // The octets are concatenated into the format string itself; only the description
                // fills the {0} placeholder.
                string showTxt = string.Format("NIC IPAddr = 0x" + ipaddr.ToString("X") + " := " + b00.ToString() + "." + b01.ToString() + "." + b02.ToString() + "." + b03.ToString() +
                    "\nNIC Description = {0}", System.Text.Encoding.ASCII.GetString(nicDesc, 0, nicDescLen));
                MessageBox.Show(showTxt, "Check NIC Result");
            }
        }
        #endregion

        #region Step 1.2 Search Modules
        /// <summary>
        /// Packs the four NIC boxes into one uint, first box most significant, and asks the library
        /// to search through that adapter. Only the count of found modules is shown; details are
        /// read one at a time in Step 1.3.
        /// </summary>
        private void btnSearchModule_Click( object sender, RoutedEventArgs e )
        {
            byte numOfFoundMod = 0;
            // uint.Parse throws on an empty or non-numeric box. Values above 255 are not checked
            // and spill into the neighbouring byte; 256 << 24 drops out of the 32 bits entirely.
            uint ipNic = (uint.Parse(txtIPNICByte0.Text) << 24) | (uint.Parse(txtIPNICByte1.Text) << 16) | (uint.Parse(txtIPNICByte2.Text) << 8) | uint.Parse(txtIPNICByte3.Text);

            GaltaRiaCharpLib.IR_EthSearchModules(ipNic, ref numOfFoundMod, 500);

            MessageBox.Show("Number of IR modules = " + numOfFoundMod);
        }
        #endregion

        #region Step 1.3 Get Module Info
        private void btnGetModuleInfo_Click( object sender, RoutedEventArgs e )
        {
            // The index comes from cboModuleInfoIndex (0..9) and picks one entry from the last
            // search.
            ushort index = ushort.Parse(cboModuleInfoIndex.Text);
            GaltaRiaCharpLib.SearchRespEth searchResp = new GaltaRiaCharpLib.SearchRespEth();

            GaltaRiaCharpLib.IR_EthGetSearchModuleInfo(index, ref searchResp);
            // Module index 33 is the only value given a name here; any other index shows "???".
            txtModuleName_S.Text = (searchResp.ucModIndex == 33) ? "IR-712-MTCP" : "???";
            // Address types 0 and 1 map straight onto the combobox; any other value clears the
            // selection instead of choosing a wrong entry.
            switch (searchResp.ucAddrType)
            {
                case 0:     //static
                case 1:     //dhcp
                    cboAddrType_S.SelectedIndex = searchResp.ucAddrType;
                    break;

                default:
                    cboAddrType_S.SelectedIndex = -1;
                    break;
            }
            txtIPByte0_S.Text = ((byte)(searchResp.ulIPAddr >> 24)).ToString();
            txtIPByte1_S.Text = ((byte)(searchResp.ulIPAddr >> 16)).ToString();
            txtIPByte2_S.Text = ((byte)(searchResp.ulIPAddr >> 8)).ToString();
            txtIPByte3_S.Text = ((byte)(searchResp.ulIPAddr >> 0)).ToString();
            txtMaskByte0_S.Text = ((byte)(searchResp.ulMaskAddr >> 24)).ToString();
            txtMaskByte1_S.Text = ((byte)(searchResp.ulMaskAddr >> 16)).ToString();
            txtMaskByte2_S.Text = ((byte)(searchResp.ulMaskAddr >> 8)).ToString();
            txtMaskByte3_S.Text = ((byte)(searchResp.ulMaskAddr >> 0)).ToString();
            txtGWByte0_S.Text = ((byte)(searchResp.ulGWAddr >> 24)).ToString();
            txtGWByte1_S.Text = ((byte)(searchResp.ulGWAddr >> 16)).ToString();
            txtGWByte2_S.Text = ((byte)(searchResp.ulGWAddr >> 8)).ToString();
            txtGWByte3_S.Text = ((byte)(searchResp.ulGWAddr >> 0)).ToString();
            // Net ID to index is ID − 1, so ID 1 selects the first entry; an ID of 0 gives −1,
            // which leaves nothing selected.
            cboMBNetID_S.SelectedIndex = searchResp.ucNetID - 1;
            txtIdleTOut_S.Text = searchResp.ulIdleTOut.ToString();
            // Only the low three bytes of ulFwVer are shown, most significant first, so 0x010203
            // displays as "1.2.3"; the top byte is ignored.
            txtFwVer_S.Text = ((byte)(searchResp.ulFwVer >> 16)).ToString() + "." + ((byte)(searchResp.ulFwVer >> 8)).ToString() + "." + ((byte)(searchResp.ulFwVer >> 0)).ToString();
            cboHwMode_S.SelectedIndex = (searchResp.ucHwMode == 0) ? 0 : 1;
            // The MAC sits in the low 48 bits of dwlMacAddr; each byte is printed as two lowercase
            // hex digits, with the byte at bit 40 first.
            txtMACByte0_S.Text = ((byte)((searchResp.dwlMacAddr >> 40))).ToString("x2");
            txtMACByte1_S.Text = ((byte)((searchResp.dwlMacAddr >> 32))).ToString("x2");
            txtMACByte2_S.Text = ((byte)((searchResp.dwlMacAddr >> 24))).ToString("x2");
            txtMACByte3_S.Text = ((byte)((searchResp.dwlMacAddr >> 16))).ToString("x2");
            txtMACByte4_S.Text = ((byte)((searchResp.dwlMacAddr >> 8))).ToString("x2");
            txtMACByte5_S.Text = ((byte)((searchResp.dwlMacAddr >> 0))).ToString("x2");
        }
        #endregion

        #region Step 1.4 Clear all the info textboxes.
        /// <summary>
        /// Resets the search-result controls; the net ID goes back to index 0 (ID 1) rather than no
        /// selection, while address type and mode are cleared to −1.
        /// </summary>
        private void btnClearInfoCtrls_Click( object sender, RoutedEventArgs e )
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
            cboHwMode_S.SelectedIndex = -1;
            txtMACByte0_S.Text = string.Empty;
            txtMACByte1_S.Text = string.Empty;
            txtMACByte2_S.Text = string.Empty;
            txtMACByte3_S.Text = string.Empty;
            txtMACByte4_S.Text = string.Empty;
            txtMACByte5_S.Text = string.Empty;
        }
        #endregion

        /////////////////////////////////////////Step 2. TCP Connection/////////////////////////////////////////
        #region Step 2.1 Create TCP Socket
        //Create a new TCP socket.
        private void btnTCPNew_Click( object sender, RoutedEventArgs e )
        {
            // The handle is shown and kept in socketHandle, which every later IR_MTCP_ call reads.
            socketHandle = GaltaRiaCharpLib.IR_MTCP_TCPNew();
            MessageBox.Show("Socket handle = " + socketHandle);
        }

        //Create a new TCP socket bound to the given NIC.
        private void btnTCPNew1_Click( object sender, RoutedEventArgs e )
        {
            // Same byte packing and parse rules as in Step 1.2; the new socket is tied to that
            // local adapter address.
            uint ipNic = (uint.Parse(txtIPNICByte0.Text) << 24) | (uint.Parse(txtIPNICByte1.Text) << 16) | (uint.Parse(txtIPNICByte2.Text) << 8) | uint.Parse(txtIPNICByte3.Text);
            socketHandle = GaltaRiaCharpLib.IR_MTCP_TCPNew1(ipNic);
            MessageBox.Show("Socket handle = " + socketHandle);
        }
        #endregion

        #region Step 2.2 Connect
        private void btnTCPConnect_Click( object sender, RoutedEventArgs e )
        {
            // Packs the four boxes with txtIPConnByte0 as the top byte, the same result as the
            // packing elsewhere even though the terms are written in reverse order. The timeout is
            // parsed as a ushort, so text above 65535 throws.
            serverIP = uint.Parse(txtIPConnByte3.Text) | (uint.Parse(txtIPConnByte2.Text) << 8) | (uint.Parse(txtIPConnByte1.Text) << 16) | (uint.Parse(txtIPConnByte0.Text) << 24);
            int retVal = GaltaRiaCharpLib.IR_MTCP_Connect(socketHandle, serverIP, 1, ushort.Parse(txtConnTout.Text));

            // Three outcomes are told apart: success, a connect timeout, and any other return
            // code.
            if (retVal == GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Connect to IR-712-MTCP successfully!", "Connection");
            }
            else if (retVal == GaltaRiaCharpLib.IR_E_SOCKET_CONN_TOUT)
            {
                MessageBox.Show("Failed to connect to IR-712-MTCP!", "Timeout");
            }
            else
            {
                MessageBox.Show("Function error!", "Error");
            }
        }
        #endregion

        #region Step 2.3 Close TCP Socket
        //Disconnect and close the TCP socket.
        private void btnCloseTCPSocket_Click( object sender, RoutedEventArgs e )
        {
            // Closes the socket held in socketHandle; the field keeps its old value after closing.
            int ret_val = GaltaRiaCharpLib.IR_MTCP_TCPClose(socketHandle);

            if (ret_val == GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Disconnect & Close OK.");
            }
            else
            {
                MessageBox.Show("Disconnect & Close failed.");
            }
        }
        #endregion

        #region Step 2.4 Check Module Name
        //Check if it is an IR-712-MTCP module.
        private void btnChkModuleName_Click( object sender, RoutedEventArgs e )
        {
            // modName starts at 0; the box is written only when the module reports 33, otherwise
            // it keeps whatever it showed before.
            ushort modName = 0;

            GaltaRiaCharpLib.IR_MTCP_ChkModuleName(socketHandle, ref modName);
            if (modName == 33)
            {
                txtModuleIndex.Text = "IR-712-MTCP";
            }
        }
        #endregion

        /////////////////////////////////////////Step 3. Basic Modbus TCP Commands/////////////////////////////////////////
        #region Step 3.1 Get Basic Parameters
        private void btnMTCPGetBasicSettings_Click( object sender, RoutedEventArgs e )
        {
            int retVal = 0;
            GaltaRiaCharpLib.BasicSetParamsMTCP currBasicSettings = new GaltaRiaCharpLib.BasicSetParamsMTCP();

            // Parsed from the Step 3 net ID box; byte.Parse throws if that combobox text is empty.
            mbNetID = byte.Parse(cboMBNetID1.Text);
            retVal = GaltaRiaCharpLib.IR_MTCP_GetBasicSetting(socketHandle, ref currBasicSettings);

            if (retVal == GaltaRiaCharpLib.IR_E_OK)
            {
                // Same address-type mapping as Step 1.3: 0 and 1 select directly, anything else
                // clears the selection.
                switch (currBasicSettings.ucAddrType)
                {
                    case 0: //static
                    case 1: //DHCP
                        cboAddrType.SelectedIndex = currBasicSettings.ucAddrType;
                        break;
                    default:
                        cboAddrType.SelectedIndex = -1;
                        break;
                }

                // Each address is unpacked top byte first into the four boxes for that address.
                txtIPByte0.Text = ((byte)(currBasicSettings.ulIPAddr >> 24)).ToString();
                txtIPByte1.Text = ((byte)(currBasicSettings.ulIPAddr >> 16)).ToString();
                txtIPByte2.Text = ((byte)(currBasicSettings.ulIPAddr >> 8)).ToString();
                txtIPByte3.Text = ((byte)(currBasicSettings.ulIPAddr >> 0)).ToString();

                txtMaskByte0.Text = ((byte)(currBasicSettings.ulMaskAddr >> 24)).ToString();
                txtMaskByte1.Text = ((byte)(currBasicSettings.ulMaskAddr >> 16)).ToString();
                txtMaskByte2.Text = ((byte)(currBasicSettings.ulMaskAddr >> 8)).ToString();
                txtMaskByte3.Text = ((byte)(currBasicSettings.ulMaskAddr >> 0)).ToString();

                txtGWByte0.Text = ((byte)(currBasicSettings.ulGWAddr >> 24)).ToString();
                txtGWByte1.Text = ((byte)(currBasicSettings.ulGWAddr >> 16)).ToString();
                txtGWByte2.Text = ((byte)(currBasicSettings.ulGWAddr >> 8)).ToString();
                txtGWByte3.Text = ((byte)(currBasicSettings.ulGWAddr >> 0)).ToString();

                // ID − 1 gives the combobox index, which Step 3.2 reverses with + 1.
                cboMBNetID.SelectedIndex = currBasicSettings.ucNetID - 1;
                txtIdleTOut.Text = currBasicSettings.ulIdleTOut.ToString();
                txtGapTime.Text = currBasicSettings.usGapTime.ToString();

                MessageBox.Show("Get Basic Settings OK", "OK");
            }
            else
            {
                MessageBox.Show("Error in IR_MTCP_GetBasicSetting()", "Fail");
            }
        }

        #endregion

        #region Step 3.2 Set Basic Parameters
        /// <summary>
        /// Builds a complete settings record from the Step 3 form and sends it with the chosen
        /// write action; the form must be fully filled first, because every numeric box is parsed.
        /// </summary>
        private void btnMTCPSetBasicSettings_Click( object sender, RoutedEventArgs e )
        {
            int retVal = 0;
            uint ipAddr = 0;

            // Without a write action there is no byte to send, so nothing is parsed or sent until
            // one is chosen.
            if (cboWriteAction.SelectedIndex == -1)
            {
                MessageBox.Show("Please select \"Set Options\" combobox first!", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            GaltaRiaCharpLib.BasicSetParamsMTCP newSettings = new GaltaRiaCharpLib.BasicSetParamsMTCP();

            //Fill the BasicSetParamsMTCP structure member with control values
            newSettings.ucAddrType = (byte)cboAddrType.SelectedIndex;
            // All twelve address boxes plus idle timeout and gap time must hold numbers, or Parse
            // throws before the library is called; after Step 3.3 empties the boxes, Step 3.4 or
            // manual entry must refill them.
            ipAddr = (uint.Parse(txtIPByte0.Text) << 24) | (uint.Parse(txtIPByte1.Text) << 16) | (uint.Parse(txtIPByte2.Text) << 8) | uint.Parse(txtIPByte3.Text);
            newSettings.ulIPAddr = ipAddr;
            ipAddr = (uint.Parse(txtMaskByte0.Text) << 24) | (uint.Parse(txtMaskByte1.Text) << 16) | (uint.Parse(txtMaskByte2.Text) << 8) | uint.Parse(txtMaskByte3.Text);
            newSettings.ulMaskAddr = ipAddr;
            ipAddr = (uint.Parse(txtGWByte0.Text) << 24) | (uint.Parse(txtGWByte1.Text) << 16) | (uint.Parse(txtGWByte2.Text) << 8) | uint.Parse(txtGWByte3.Text);
            newSettings.ulGWAddr = ipAddr;
            // Reverses the ID − 1 mapping: index 0 is sent as net ID 1.
            newSettings.ucNetID = (byte)(cboMBNetID.SelectedIndex + 1);
            newSettings.ulIdleTOut = uint.Parse(txtIdleTOut.Text);
            newSettings.usGapTime = ushort.Parse(txtGapTime.Text);

            // The write action byte is the cboWriteAction index: 0, 1 or 2.
            retVal = GaltaRiaCharpLib.IR_MTCP_SetBasicSetting(socketHandle, newSettings, (byte)(cboWriteAction.SelectedIndex));

            if (retVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Set error", "Error");
            }
            else
            {
                MessageBox.Show("Set OK", "OK");
            }
        }

        #endregion

        #region Step 3.3 Clear Basic Settings
        /// <summary>
        /// Empties the Step 3 form locally, resetting address type to Static and net ID to 1;
        /// nothing is sent to the module.
        /// </summary>
        private void btnClearSetting_Click( object sender, RoutedEventArgs e )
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

        #endregion

        #region Step 3.4 Set Default Settings
        /// <summary>
        /// Only fills the form with defaults; nothing reaches the module until Step 3.2 is pressed.
        /// </summary>
        private void btnBasicSettingDefault_Click( object sender, RoutedEventArgs e )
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
        #endregion

         #region Step 3.5 Reboot
        private void btnReboot_Click( object sender, RoutedEventArgs e )
        {
            // The raw return code is shown without being checked.
            int ret_val = GaltaRiaCharpLib.IR_MTCP_RebootIRModule(socketHandle);

            MessageBox.Show("Reboot Module return = " + ret_val);
        }
        #endregion

        /////////////////////////////////////////Step 4. Download/Load IR Cmds/////////////////////////////////////////
        #region Step 4.1 Get IR Cmd Summary Buffer
        private void btnGetIRCmdSummaryBuff_Click( object sender, RoutedEventArgs e )
        {
            // Reads the summary from the library buffer, not from the module; Step 6.4 reads the
            // module's copy.
            ushort modIndex = 33;    //IR-712-MTCP
            ushort[] irCmdQtySummary = new ushort[13];
            string irCmdQtySummaryStr = string.Empty;

            GaltaRiaCharpLib.IR_GetIRCmdSummaryBuffer(modIndex, irCmdQtySummary, ((ushort)irCmdQtySummary.Length));

            // Builds a dash-joined decimal string with no trailing dash, so the seeded summary
            // shows as "3-6-1-2-3-0-0-0-0-0-0-0-0", and copies each value into IrCmdSummaryArr.
            for (int i = 0; i < irCmdQtySummary.Length; i++)
            {
                if (i == (irCmdQtySummary.Length - 1))
                {
                    irCmdQtySummaryStr = irCmdQtySummaryStr + irCmdQtySummary[i].ToString();
                }
                else
                {
                    irCmdQtySummaryStr = irCmdQtySummaryStr + irCmdQtySummary[i].ToString() + "-";
                }
                IrCmdSummaryArr[i] = irCmdQtySummary[i];	//Note: [0]: Device qty,  [1]: IR cmd total qty, [2~12]: IR cmd qty in device no 1~11
            }

            //Update the GetIRCmdSummaryBuff group
            txtDeviceQty_G.Text = irCmdQtySummary[0].ToString();
            // Updating both globals makes the download and load loops use the buffer's totals from
            // now on.
            IrDeviceTotalQty = irCmdQtySummary[0];
            txtIRCmdQtyTotal_G.Text = irCmdQtySummary[1].ToString();
            IrCmdCurrTotalCmd = irCmdQtySummary[1];
            txtIRCmdQtyDevice1_G.Text = irCmdQtySummary[2].ToString();
            txtIRCmdQtyDevice2_G.Text = irCmdQtySummary[3].ToString();
            txtIRCmdQtyDevice3_G.Text = irCmdQtySummary[4].ToString();
            txtIRCmdQtyDevice4_G.Text = irCmdQtySummary[5].ToString();
            txtIRCmdQtyDevice5_G.Text = irCmdQtySummary[6].ToString();
            txtIRCmdQtyDevice6_G.Text = irCmdQtySummary[7].ToString();
            txtIRCmdQtyDevice7_G.Text = irCmdQtySummary[8].ToString();
            txtIRCmdQtyDevice8_G.Text = irCmdQtySummary[9].ToString();
            txtIRCmdQtyDevice9_G.Text = irCmdQtySummary[10].ToString();
            txtIRCmdQtyDevice10_G.Text = irCmdQtySummary[11].ToString();
            txtIRCmdQtyDevice11_G.Text = irCmdQtySummary[12].ToString();

            MessageBox.Show(irCmdQtySummaryStr, "Get dataArr");
        }

        #endregion

        #region Step 4.2 Set IR Cmd Summary at Buffer
        /// <summary>
        /// Parses all thirteen summary boxes, pushes them into the library buffer, and mirrors them
        /// into IrCmdSummaryArr.
        /// </summary>
        private void btnSetIRCmdSummaryBuff_Click( object sender, RoutedEventArgs e )
        {
            ushort modIndex = 33;    //IR-712-MTCP
            ushort[] irCmdQtySummary = new ushort[13];
            string irCmdQtySummaryStr = string.Empty;

            // Every box must hold a number from 0 to 65535, or ushort.Parse throws before anything
            // is stored; the total and device-count boxes are kept up to date by the TextChanged
            // helper.
            irCmdQtySummary[0] = ushort.Parse(txtDeviceQty.Text);
            IrDeviceTotalQty = irCmdQtySummary[0];  //Update global variable
            irCmdQtySummary[1] = ushort.Parse(txtIRCmdQtyTotal.Text);
            IrCmdCurrTotalCmd = irCmdQtySummary[1];  //Update global variable
            irCmdQtySummary[2] = ushort.Parse(txtIRCmdQtyDevice1.Text);
            irCmdQtySummary[3] = ushort.Parse(txtIRCmdQtyDevice2.Text);
            irCmdQtySummary[4] = ushort.Parse(txtIRCmdQtyDevice3.Text);
            irCmdQtySummary[5] = ushort.Parse(txtIRCmdQtyDevice4.Text);
            irCmdQtySummary[6] = ushort.Parse(txtIRCmdQtyDevice5.Text);
            irCmdQtySummary[7] = ushort.Parse(txtIRCmdQtyDevice6.Text);
            irCmdQtySummary[8] = ushort.Parse(txtIRCmdQtyDevice7.Text);
            irCmdQtySummary[9] = ushort.Parse(txtIRCmdQtyDevice8.Text);
            irCmdQtySummary[10] = ushort.Parse(txtIRCmdQtyDevice9.Text);
            irCmdQtySummary[11] = ushort.Parse(txtIRCmdQtyDevice10.Text);
            irCmdQtySummary[12] = ushort.Parse(txtIRCmdQtyDevice11.Text);

            // The library buffer is set before the local mirror is updated, so a parse failure
            // above changes neither.
            GaltaRiaCharpLib.IR_SetIRCmdSummaryBuffer(modIndex, irCmdQtySummary, ((ushort)irCmdQtySummary.Length));

            for (int i = 0; i < irCmdQtySummary.Length; i++)
            {
                // Unlike Step 4.1, values are shown as four-digit hex separated by spaces, so 6
                // shows as "0006 ".
                irCmdQtySummaryStr = irCmdQtySummaryStr + irCmdQtySummary[i].ToString("X4") + " ";
                IrCmdSummaryArr[i] = irCmdQtySummary[i];
            }

            MessageBox.Show(irCmdQtySummaryStr, "Set IR Cmd Summary to the library buffer.");
        }

        #endregion

        #region Step 4.3 Get Device & Command Names from library buffer
        private void btnGetIrDevCmdNameInBuffer_Click( object sender, RoutedEventArgs e )
        {
            byte[] devName = new byte[100];
            byte[] cmdName = new byte[100];
            ushort irDevNameLen = 0, irCmdNameLen = 0;

            // Command number is cboIRCmdNo2 index + 1; the library fills the 100-byte buffers and
            // reports how many bytes of each name are valid.
            GaltaRiaCharpLib.IR_GetIrDevCmdNameInBuffer(((ushort)(cboIRCmdNo2.SelectedIndex + 1)),
                                                      devName, ((ushort)devName.Length), ref irDevNameLen, cmdName, ((ushort)cmdName.Length), ref irCmdNameLen);

            // Only the reported lengths are decoded, so stale bytes after the name are never
            // shown.
            txtIRDevNameGet.Text = System.Text.Encoding.UTF8.GetString(devName, 0, irDevNameLen);
            txtIRCmdNameGet.Text = System.Text.Encoding.UTF8.GetString(cmdName, 0, irCmdNameLen);
        }
        #endregion

        #region Step 4.4 Set Device & Command Names at library buffer
        private void btnSetIrDevCmdNameInBuffer_Click( object sender, RoutedEventArgs e )
        {
            // UTF-8 byte counts, not character counts, are passed as lengths, so a multi-byte
            // character adds more than one to the length.
            byte[] devName = System.Text.Encoding.UTF8.GetBytes(txtIRDevNameSet.Text);       //Convert String to byte[]
            byte[] cmdName = System.Text.Encoding.UTF8.GetBytes(txtIRCmdNameSet.Text);       //Convert String to byte[]

            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer(((ushort)(cboIRCmdNo2.SelectedIndex + 1)), devName, ((ushort)devName.Length), cmdName, ((ushort)cmdName.Length));
        }

        #endregion

        #region Step 4.5 Set combobox from Device to Command
        /// <summary>
        /// Finds the first command of the chosen device by adding up the counts of every device
        /// before it. With the seeded counts, choosing device 3 (index 2) gives 1 + 2 = 3, which
        /// selects list index 3, command 4.
        /// </summary>
        private void cboDeviceName_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox deviceCombobox = sender as ComboBox;
            int refCmdIndex = 0;
            for (int i = 0; i < deviceCombobox.SelectedIndex; i++)            
            {
                // IrCmdSummaryArr[2] is device 1's count, so device i's count is at i + 2.
                refCmdIndex += IrCmdSummaryArr[i + 2];  //Devices' qty starts from IrCmdSummaryArr[2]
            }
            cboIrCmdNameArr.SelectedIndex = refCmdIndex;
        }
        #endregion

        #region Step 4.6 Check if the command exists or not.
        private void cboIrCmdNameArr_DropDownClosed( object sender, EventArgs e )
        {
            int dataExist = 0;
            // Command number is list index + 1; the library answers whether learned data exists
            // for it.
            dataExist = GaltaRiaCharpLib.IR_ChkIrDataExistInBuffer(((ushort)(cboIrCmdNameArr.SelectedIndex + 1)));
            if (dataExist == GaltaRiaCharpLib.IR_E_IRCMD_DATA_EXIST)		//if IR data no. has already existed in the library buffer, then change the color to red
            {
                Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
            else		//else change the color to white
            {
                Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
        /// <summary>
        /// Same check as the DropDownClosed handler, run on every selection change. The
        /// DropDownClosed version is also called directly from Steps 5.3 and 5.5 to repaint the
        /// pad, which works because it ignores its arguments.
        /// </summary>
        private void cboIrCmdNameArr_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            int dataExist = 0;
            dataExist = GaltaRiaCharpLib.IR_ChkIrDataExistInBuffer(((ushort)(cboIrCmdNameArr.SelectedIndex + 1)));
            if (dataExist == GaltaRiaCharpLib.IR_E_IRCMD_DATA_EXIST)		//if IR data no. has already existed in the library buffer, then change the color to red
            {
                Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
            else		//else change the color to white
            {
                Rect1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }

        #endregion

        #region Step 4.7 Refresh the devices & commands names in library buffer
        private void btnRefreshIRDevCmdNameInLibBuf_Click( object sender, RoutedEventArgs e )
        {
            byte[] devName = new byte[100];
            byte[] cmdName = new byte[100];
            ushort irDevNameLen = 0, irCmdNameLen = 0;
            ushort refCmdNo = 0;
            // Re-reads the library summary first, which also shows Step 4.1's message box, so
            // IrCmdSummaryArr matches the buffer before the lists are rebuilt.
            btnGetIRCmdSummaryBuff_Click(sender, e);        //Get IR cmd summary first.

            cboDeviceName.Items.Clear();
            cboIrCmdNameArr.Items.Clear();
            // Walks devices in order, and within each device its command count, numbering commands
            // consecutively across devices as the Loaded seeding does.
            for (int i = 0; i < IrCmdSummaryArr[0]; i++)
            {
                for (int j = 0; j < IrCmdSummaryArr[i + 2]; j++)
                {
                    // Pre-increment makes the first command read number 1.
                    GaltaRiaCharpLib.IR_GetIrDevCmdNameInBuffer(++refCmdNo, 
                        devName, ((ushort)devName.Length), ref irDevNameLen, 
                        cmdName, ((ushort)cmdName.Length), ref irCmdNameLen);
                    cboIrCmdNameArr.Items.Add(refCmdNo.ToString()+ "_" + System.Text.Encoding.UTF8.GetString(cmdName, 0, irCmdNameLen));
                }
                // The device name added is the one returned with that device's last command read.
                cboDeviceName.Items.Add(((i + 1).ToString()+ "_" + System.Text.Encoding.UTF8.GetString(devName, 0, irDevNameLen)));
            }

            // Both lists are selected together only when both have entries.
            if(cboDeviceName.Items.Count != 0 && cboIrCmdNameArr.Items.Count != 0)
            {
                cboDeviceName.SelectedIndex = cboIrCmdNameArr.SelectedIndex = 0;
            }

        }
        #endregion
        
        /////////////////////////////////////////Step 5. Learn IR Signal/////////////////////////////////////////
        #region Step 5.1 IR_MTcpLrnModeSet
        private void btnMTcpLrnON_Click(object sender, RoutedEventArgs e)
        {
            // 0x1 turns learn mode on and 0x0 turns it off.
            int retVal = GaltaRiaCharpLib.IR_MTCP_LrnModeSet(socketHandle, 0x1);

            if(retVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("IR-Learn-ON failed", "Error");
            }
        }
        private void btnMTcpLrnOFF_Click(object sender, RoutedEventArgs e)
        {
            int retVal = GaltaRiaCharpLib.IR_MTCP_LrnModeSet(socketHandle, 0x0);

            if (retVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("IR-Learn-OFF failed", "Error");
            }
        }
        #endregion

        #region Step 5.2 IR_MTCP_IsIRLearnOK
        private void btnIsLearnOK_Click(object sender, RoutedEventArgs e)
        {
            ushort lrnIsOK = 0;
            int retVal;

            // The receive timeout comes from txtRecvTout; the raw return code is shown, and only
            // lrnIsOK equal to 1 counts as OK.
            retVal = GaltaRiaCharpLib.IR_MTCP_IsIRLearnOK(socketHandle, ref lrnIsOK, int.Parse(txtRecvTout.Text));
            txtIsLrnOKRtn.Text = retVal.ToString();
            MessageBox.Show("Is IR-Learning OK? => " + ((lrnIsOK == 1) ? "OK" : "Not OK"), "Is IR learning OK?");
        }
        #endregion

        #region Step 5.3 IR_MTcpGetIRCmdAfterLearn
        //Get the learned IR command from the hardware to the lib buffer
        private void btnGetIRCmdAfterLrn_Click(object sender, RoutedEventArgs e)
        {
            // Stores the learned signal in the library buffer under the selected command number
            // (index + 1).
            int selectedIRCmdNo = cboIrCmdNameArr.SelectedIndex;
            int retVal = GaltaRiaCharpLib.IR_MTCP_GetIRCmdAfterLearn(socketHandle, (ushort)(selectedIRCmdNo + 1));

            if(retVal == GaltaRiaCharpLib.IR_E_OK)
            {
                //Change pad color to RED
                cboIrCmdNameArr_DropDownClosed(sender, e);
                MessageBox.Show("Call IR_MTCP_GetIRCmdAfterLearn() OK.", "OK");
            }
            else
            {
                MessageBox.Show("Error in calling IR_MTCP_GetIRCmdAfterLearn()", "Error");
            }
        }
        #endregion

        #region Step 5.4 IR_MTCP_RunCommand
        private void btnRunCmd_Click(object sender, RoutedEventArgs e)
        {
            // Sends the selected command number with the channel value mapped through
            // IROutputChArr.
            int retVal = GaltaRiaCharpLib.IR_MTCP_RunCommand(socketHandle, (ushort)(cboIrCmdNameArr.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);

            if(retVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Error in calling IR_MTCP_GetIRCmdAfterLearn()", "Error");
            }
        }

        #endregion

        #region Step 5.5 IR_ClearOneIRLrnDataInAPI
        private void btnClearOneIRDataInLib_Click(object sender, RoutedEventArgs e)
        {
            //Change pad color to WHITE (handled in "cboIrCmdNameArr_DropDownClosed()")
            ushort modIndex = 33;    //IR-712-MTCP
            int selectedIRCmdNo = cboIrCmdNameArr.SelectedIndex;
            // Clears the learned data for the selected command number in the library buffer only.
            int retVal = GaltaRiaCharpLib.IR_ClearOneIRLrnDataInAPI((ushort)(selectedIRCmdNo + 1), modIndex);

            if(retVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("IR_ClearOneIRLrnDataInAPI() return error code = " + retVal, "IR_ClearOneIRLrnDataInAPI Error");
            }

            // Repaints the pad whether or not the clear succeeded, so it shows the buffer's actual
            // state.
            cboIrCmdNameArr_DropDownClosed(sender, e);
        }

        #endregion


        /////////////////////////////////////////Step 6. Miscellaneous/////////////////////////////////////////
        #region Step 6.1 Set IR Command Summary
        private void btnSetIRCmdSummary_Click( object sender, RoutedEventArgs e )
        {
            int setCmd_RetVal = 0;
            ushort modIndex = 33;    //IR-712-MTCP

            // The confirmation is needed because the write goes to the module's flash memory;
            // answering No returns before anything is parsed or sent.
            string showTxt = "Before pressing this button, press the \"btnSetIRCmdSummaryBuff\" button in advance in group Step 4 " +
                "to update the IR cmd summary if necessary. \n" +
                "This button will write the IR command summary in the library buffer \n" +
                "to the flash memory of the IR module.\n" +
                "Are you sure to proceed?\n";
            if (MessageBox.Show(showTxt, "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
            {
                return;
            }

            // Re-runs Step 4.2, which parses the summary boxes into the library buffer, so the
            // form's values are what gets written; a parse error there throws before the flash
            // write.
            btnSetIRCmdSummaryBuff_Click(sender, e);      //Ensure the user sets IR cmd summary.

            // The return code goes to a text box, not a message box.
            setCmd_RetVal = GaltaRiaCharpLib.IR_MTCP_SetIRCmdSummary(socketHandle, modIndex);
            txtSetIRCmdSummaryRtn.Text = setCmd_RetVal.ToString();
        }
        #endregion

        #region Step 6.2 Download One IR Data to Hardware
        private void btnDLOneIRDataToModule_Click(object sender, RoutedEventArgs e)
        {
            // The download runs on a worker thread so the window stays responsive while it pauses
            // between commands.
            thDwLDIR = new Thread(DownloadIRProcess);
            thDwLDIR.Start();
        }
        /// <summary>
        /// Downloads commands 1..IrCmdCurrTotalCmd from the library to the module in order,
        /// stopping at the first failure. With a total of 0 the loop is skipped and the success
        /// message reports 0.
        /// </summary>
        private void DownloadIRProcess()
        {
            int setCmd_RetVal = 0;

            for (int i = 0; i < IrCmdCurrTotalCmd; i++)
            {
                setCmd_RetVal = GaltaRiaCharpLib.IR_MTCP_DLOneIRDataToModule(socketHandle, ((ushort)(i + 1)));
                if (setCmd_RetVal != GaltaRiaCharpLib.IR_E_OK)
                {
                    MessageBox.Show("Failed to download IR cmds", "Download Error");
                    return;
                }
                // The loop variable is shared across iterations, so each command number is copied
                // first; each queued UI update then shows its own number instead of the latest
                // one.
                int cmdNo = i + 1;
                // The progress box belongs to the UI thread, so the update is posted through the
                // Dispatcher instead of being set from the worker.
                this.Dispatcher.BeginInvoke(new Action(() => { txtIRCmdQtyCurr.Text = cmdNo.ToString(); }), null);       //Update the progress number
                // A 50 ms pause follows every successful command.
                Thread.Sleep(50);
            }
            MessageBox.Show("Download " + IrCmdCurrTotalCmd.ToString() + " IR cmds to the IR modules successfully.", "Download OK");
        }

        #endregion
       
        #region Step 6.3 Emit IR Cmd
        private void btnEmitIRCmd_Click(object sender, RoutedEventArgs e)
        {
            // Uses the plain number list (cboIRCmdNo) and the second channel box, not the named
            // list; the return value is not checked.
            GaltaRiaCharpLib.IR_MTCP_EmitIrSignal(socketHandle, ((ushort)(cboIRCmdNo.SelectedIndex + 1)), IROutputChArr[cboIROutputCh2.SelectedIndex]);
        }
        #endregion

        #region Step 6.4 IR_GetIRCmdSummary
        /// <summary>
        /// Reads the summary stored on the module over the socket, in the same 13-value layout, and
        /// mirrors it into IrCmdSummaryArr.
        /// </summary>
        private void btnGetIRCmdSummary_Click( object sender, RoutedEventArgs e )
        {
            int getSummary_RetVal = 0;
            ushort modIndex = 33;    //IR-712-MTCP
            ushort[] irCmdQtySummaryArr = new ushort[13];
            string irCmdQtySummaryStr = string.Empty;

            getSummary_RetVal = GaltaRiaCharpLib.IR_MTCP_GetIRCmdSummary(socketHandle, modIndex, irCmdQtySummaryArr, ((ushort)irCmdQtySummaryArr.Length));

            // Same dash-joined decimal text as Step 4.1, e.g. "3-6-1-2-3-0-0-0-0-0-0-0-0".
            for (int i = 0; i < irCmdQtySummaryArr.Length; i++)
            {
                if (i == (irCmdQtySummaryArr.Length - 1))
                {
                    irCmdQtySummaryStr = irCmdQtySummaryStr + irCmdQtySummaryArr[i].ToString();
                }
                else
                {
                    irCmdQtySummaryStr = irCmdQtySummaryStr + irCmdQtySummaryArr[i].ToString() + "-";
                }
                IrCmdSummaryArr[i] = irCmdQtySummaryArr[i];	//Note: [0]: Device qty,  [1]: IR cmd total qty, [2~12]: IR cmd qty in device no 1~11
            }

            txtGetIRCmdSummaryRtn.Text = getSummary_RetVal.ToString();
            txtGetIRCmdSummary.Text = irCmdQtySummaryStr;
            // After this, the download and load loops follow the module's totals instead of the
            // library's.
            IrDeviceTotalQty = irCmdQtySummaryArr[0];
            IrCmdCurrTotalCmd = irCmdQtySummaryArr[1];
        }

        #endregion

        #region Step 6.5 Load One IR Cmd Data to Library Buffer
        private void btnLDOneIRDataToAPI_Click( object sender, RoutedEventArgs e )
        {
            // Runs the load on a worker thread, in the same way as Step 6.2.
            thLDIR = new Thread(LoadIRProcess);
            thLDIR.Start();
        }
        /// <summary>
        /// Copies commands 1..IrCmdCurrTotalCmd from the module into the library buffer, stopping
        /// at the first failure, with the same per-command copy, Dispatcher progress update and 50
        /// ms pause as DownloadIRProcess.
        /// </summary>
        private void LoadIRProcess()
        {
            int loadCmd_RetVal = 0;

            for (int i = 0; i < IrCmdCurrTotalCmd; i++)
            {
                loadCmd_RetVal = GaltaRiaCharpLib.IR_MTCP_LDOneIRDataToAPI(socketHandle, ((ushort)(i + 1)));
                if (loadCmd_RetVal != GaltaRiaCharpLib.IR_E_OK)
                {
                    MessageBox.Show("Failed to load IR cmds", "load Error");
                    return;
                }
                int cmdNo = i + 1;
                this.Dispatcher.BeginInvoke(new Action(() => { txtIRCmdQtyCurr.Text = cmdNo.ToString(); }), null);       //Update the progress number
                Thread.Sleep(50);
            }
            MessageBox.Show("Load " + IrCmdCurrTotalCmd.ToString() + " IR cmds back to the GALTARIA library successfully.", "Load back OK");
        }
        #endregion

        #region Step 6.6 Save IR Cmds to Flat File
        private void btnSaveIRCmdToFile_Click( object sender, RoutedEventArgs e )
        {
            // Writes the library's IR commands to the path typed in the box, passed as entered;
            // the code is shown in a box and a message appears only on failure.
            int saveCmd_RetVal = GaltaRiaCharpLib.IR_SaveIRCmdsToFile(txtFilePath_Save.Text);
            txtSaveIRCmdToFileRtn.Text = saveCmd_RetVal.ToString();

            if (saveCmd_RetVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Save failed.");
            }
        }
        #endregion

        #region Step 6.7 Load IR Cmds from Flat File
        private void btnLoadIRCmdToFile_Click( object sender, RoutedEventArgs e )
        {
            // Reads IR commands from the typed path into the library; the return code is shown and
            // failure raises a message.
            int loadCmd_RetVal = GaltaRiaCharpLib.IR_LoadIRCmdsFromFile(txtFilePath_Load.Text);
            txtLoadIRCmdToFileRtn.Text = loadCmd_RetVal.ToString();

            if (loadCmd_RetVal != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Load failed.");
            }
        }
        #endregion

        #endregion

        /////////////////////////////////////////Helpers/////////////////////////////////////////
        #region .: Helpers :.
        private void txtIRCmdQtyDevice1_TextChanged( object sender, TextChangedEventArgs e )
        {
            // The totals are recomputed from all eleven boxes on every change to any of them. A
            // box that is empty or not a number counts as 0. The device count is the number of the
            // last device with a quantity above zero.
            int qtyTotal = 0;
            int qtyInDevice = 0, numOfDevice = 0;

            //Device 1
            if ((txtIRCmdQtyDevice1 == null) || (!int.TryParse(txtIRCmdQtyDevice1.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            // Each later box with a quantity above zero overwrites the count, so boxes 2, 0, 3 and
            // the rest empty give total 5 and device count 3, while a lone 4 in box 5 gives device
            // count 5.
            if (qtyInDevice > 0) numOfDevice = 1;

            //Device 2
            if ((txtIRCmdQtyDevice2 == null) || (!int.TryParse(txtIRCmdQtyDevice2.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 2;

            //Device 3
            if ((txtIRCmdQtyDevice3 == null) || (!int.TryParse(txtIRCmdQtyDevice3.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 3;

            //Device 4
            if ((txtIRCmdQtyDevice4 == null) || (!int.TryParse(txtIRCmdQtyDevice4.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 4;

            //Device 5
            if ((txtIRCmdQtyDevice5 == null) || (!int.TryParse(txtIRCmdQtyDevice5.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 5;

            //Device 6
            if ((txtIRCmdQtyDevice6 == null) || (!int.TryParse(txtIRCmdQtyDevice6.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 6;

            //Device 7
            if ((txtIRCmdQtyDevice7 == null) || (!int.TryParse(txtIRCmdQtyDevice7.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 7;

            //Device 8
            if ((txtIRCmdQtyDevice8 == null) || (!int.TryParse(txtIRCmdQtyDevice8.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 8;

            //Device 9
            if ((txtIRCmdQtyDevice9 == null) || (!int.TryParse(txtIRCmdQtyDevice9.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 9;

            //Device 10
            if ((txtIRCmdQtyDevice10 == null) || (!int.TryParse(txtIRCmdQtyDevice10.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 10;

            //Device 11
            if ((txtIRCmdQtyDevice11 == null) || (!int.TryParse(txtIRCmdQtyDevice11.Text, out qtyInDevice)))
            {
                qtyInDevice = 0;
            }
            qtyTotal += qtyInDevice;
            if (qtyInDevice > 0) numOfDevice = 11;

            //Update controls
            txtIRCmdQtyTotal.Text = qtyTotal.ToString();
            txtDeviceQty.Text = numOfDevice.ToString();
        }
        #endregion

        /////////////////////////////////////////Step 8. Modbus Request Timeout/////////////////////////////////////////
        #region Step 8.1 Get Modbus request timeout
        private void btnGetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            // Takes no socket handle, so this is the library's own Modbus receive timeout rather
            // than a per-socket one.
            int retVal = GaltaRiaCharpLib.IR_MTCP_GetModbusRecvTimeout();
            txtRecvTout1.Text = retVal.ToString();
        }
        #endregion

        #region SetGetMBRecvTOut
        private void btnSetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            // Parsed as int, then cast to ushort without a check, so values above 65535 wrap:
            // 70000 becomes 4464.
            GaltaRiaCharpLib.IR_MTCP_SetModbusRecvTimeout((ushort)(int.Parse(txtRecvTout1.Text)));
        }
        #endregion
    }
}
