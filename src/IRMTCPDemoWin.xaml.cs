/*
 * A WPF window that drives an IR module through static calls on GALTARIA_Class2. Its buttons
 * create and close TCP or UDP socket handles, send raw frames, read and write the module's basic
 * network settings, emit and learn IR commands, and move IR command data and names between the
 * library's buffers, the module and a file. The handles returned by the create buttons are kept in
 * socketHandle and socketUDPHandle and passed to every later socket call, so a socket must be
 * created (and, for TCP, connected) first; until then 0 is passed. IP addresses are packed from
 * four text boxes with box 0 in the top byte, and split back the same way. Text is read with
 * Parse, so empty or non-numeric input throws out of the handler.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.InteropServices;


namespace WelraRex
{
    /// <summary>
    /// Interaction logic for IRMTCPDemoWin.xaml
    /// </summary>
    public partial class IRMTCPDemoWin : Window
    {
        /// <summary>
        /// Set by the TCPNew buttons and passed to every IR_MTCP_ call that takes a handle. Closing
        /// does not reset it, so later calls still pass the closed value.
        /// </summary>
        int socketHandle = 0;
        /// <summary>
        /// Set by btnUDPInit1_Click and used by the UDP receive and close handlers. Like
        /// socketHandle, it keeps its value after closing.
        /// </summary>
        int socketUDPHandle = 0;
        /// <summary>
        /// Overwritten from cboMBNetID1 by the get and set settings handlers and by the module-info
        /// handler.
        /// </summary>
        byte mbNetID = 1;
        /// <summary>
        /// Replaced with the address from the txtIPConn boxes by btnTCPConnect_Click and
        /// btnUDPInit1_Click.
        /// </summary>
        UInt32 serverIP = 0xe10fa8c0;
        /// <summary>
        /// Maps the cboIROutputCh index to the channel byte sent to the module. Index 0 ("1") sends
        /// 1, index 1 ("2") sends 2 and index 2 ("1 + 2") sends 3. Its order must match the combo
        /// entries added in the Loaded handler.
        /// </summary>
        byte[] IROutputChArr = new byte[3] { 1, 2, 3 };
        /// <summary>
        /// Eleven slots, one per device quantity box, but only the first three get names. The rest
        /// stay null, and concatenating null adds nothing, so the combo shows entries such as "4_".
        /// </summary>
        string[] deviceNameArr = new string[11];
        /// <summary>
        /// One slot per IR command number 1 to 512. Entry i in cboIrCmdNameArr stands for command i
        /// + 1 in the buffer-check handlers.
        /// </summary>
        string[] cmdNameArr = new string[512];
        int[] irCmdQtyInDevice = new int[3] { 1, 2, 3 };
        int IrDeviceTotalQty = 3;
        int IrCmdCurrTotalCmd = 6;

        public IRMTCPDemoWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills every combo box once when the window loads. Other handlers turn combo indices back
        /// into numbers, so the order and ranges set here are what those conversions depend on.
        /// </summary>
        private void IRMTCPDUtilWin_Loaded(object sender, RoutedEventArgs e)
        {
            cboAddrType.Items.Add("Static");
            cboAddrType.Items.Add("DHCP");

            cboMBNetID.Items.Clear();                
            // Modbus net IDs 1 to 247 go in at index id - 1. The settings handlers rely on this:
            // they read the ID as SelectedIndex + 1 and set it back as ucNetID - 1. For example,
            // ID 5 is index 4.
            for (int i = 1; i < 248; i++)
            {
                cboMBNetID1.Items.Add(i.ToString());
                cboMBNetID.Items.Add(i.ToString());
            }
            cboMBNetID1.SelectedIndex = 0;
            cboMBNetID.SelectedIndex = 0;

            // The index of these three entries is sent as the write-action byte to
            // IR_MTCP_SetBasicSetting: 0, 1 or 2.
            cboWriteAction.Items.Add("No write");
            cboWriteAction.Items.Add("Write & Reset");
            cboWriteAction.Items.Add("Write & No Reset");
            cboWriteAction.SelectedIndex = 0;

            cboIRCmdNo.Items.Clear();
            cboIRCmdNo2.Items.Clear();
            // Command numbers 1 to 512. The handlers send SelectedIndex + 1, so index 0 is command
            // 1.
            for (int i = 1; i < 513; i++)
            {
                cboIRCmdNo.Items.Add(i.ToString());
                cboIRCmdNo2.Items.Add(i.ToString());
            }
            cboIRCmdNo.SelectedIndex = 0;
            cboIRCmdNo2.SelectedIndex = 0;

            // The order must stay aligned with IROutputChArr, which turns these indices into
            // channel bytes.
            cboIROutputCh.Items.Clear();
            cboIROutputCh.Items.Add("1");
            cboIROutputCh.Items.Add("2");
            cboIROutputCh.Items.Add("1 + 2");
            cboIROutputCh.SelectedIndex = 0;

            //——— C# String Initialization -- 20151120
            deviceNameArr[0] = "TV";
            deviceNameArr[1] = "Audio";
            deviceNameArr[2] = "空調";

            cboDeviceName.Items.Clear();
            // Runs over all eleven slots, including the unnamed ones.
            for (int i = 0; i < deviceNameArr.Length; i++)
            {
                cboDeviceName.Items.Add((i + 1).ToString() + "_" + deviceNameArr[i]);
            }
            cboDeviceName.SelectedIndex = 0;

            cmdNameArr[0] = "開關";
            cmdNameArr[1] = "Vol+";
            cmdNameArr[2] = "Vol-";
            cmdNameArr[3] = "開關";
            cmdNameArr[4] = "溫度+";
            cmdNameArr[5] = "風向";

            cboIrCmdNameArr.Items.Clear();
            // Adds 512 entries, one for each slot in cmdNameArr.
            for (int i = 0; i < cmdNameArr.Length; i++)
            {
                cboIrCmdNameArr.Items.Add((i + 1).ToString() + "_" + cmdNameArr[i]);
            }
            cboIrCmdNameArr.SelectedIndex = 0;

            cboModuleInfoIndex.Items.Clear();
            // Index values 0 to 9. btnGetModuleInfo_Click parses the selected text back into a
            // number.
            for (int i = 0; i < 10; i++)
            {
                cboModuleInfoIndex.Items.Add(i.ToString());
            } 
            cboModuleInfoIndex.SelectedIndex = 0;

            //——— C# IR LED Control -- 20151216
            Rect1.Fill = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Stores the new handle without closing any handle already held.
        /// </summary>
        private void btnTCPNew_Click(object sender, RoutedEventArgs e)
        {
            socketHandle = GALTARIA_Class2.IR_MTCP_TCPNew();
            MessageBox.Show("Socket handle = " + socketHandle.ToString());
        }

        private void btnTCPNew1_Click(object sender, RoutedEventArgs e)
        {
            UInt32 adapterIP = (
                (uint.Parse(txtIPNICByte0.Text) << 24) |
                (uint.Parse(txtIPNICByte1.Text) << 16) |
                (uint.Parse(txtIPNICByte2.Text) << 8) |
                uint.Parse(txtIPNICByte3.Text));

            socketHandle = GALTARIA_Class2.IR_MTCP_TCPNew1(adapterIP);
            MessageBox.Show("Socket handle = " + socketHandle.ToString());
        }

        private void btnCloseTCPSocket_Click(object sender, RoutedEventArgs e)
        {
            // The handle field keeps its value, so the other buttons still pass it after the
            // close.
            int rtn = GALTARIA_Class2.IR_MTCP_TCPClose(socketHandle);
            MessageBox.Show("Close handle rtn = " + rtn.ToString());
        }

        private void btnTCPConnect_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // Same packing as the adapter address, with the OR terms written lowest byte first.
            serverIP = (uint.Parse(txtIPConnByte3.Text) |
                                (uint.Parse(txtIPConnByte2.Text) << 8) |
                                (uint.Parse(txtIPConnByte1.Text) << 16) |
                                (uint.Parse(txtIPConnByte0.Text) << 24));
            // The constant 1 and the timeout are passed unchanged. UInt16.Parse limits the timeout
            // to 0–65535 and throws above that.
            rtn = GALTARIA_Class2.IR_MTCP_Connect(socketHandle, serverIP, 1, UInt16.Parse(txtConnTout.Text));
            MessageBox.Show("Connect rtn = " + rtn.ToString());
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // A fixed 12-byte request. Only the send and receive return codes are shown; the reply
            // bytes in buf1 are not displayed.
            byte[] buf0 = new byte[12] { 0x01, 0x02, 0x00, 0x00, 0x00, 0x06, 0x01, 0x06, 0x04, 0x4C, 0x00, 0x01 };
            byte[] buf1 = new byte[20];

            rtn = GALTARIA_Class2.IR_MTCP_Send(socketHandle, buf0, buf0.Length);
            MessageBox.Show("Send rtn = " + rtn.ToString());

            rtn = GALTARIA_Class2.IR_MTCP_Receive(socketHandle, buf1, buf1.Length);
            MessageBox.Show("Recv rtn = " + rtn.ToString());
        }

        /// <summary>
        /// Gets the NIC count from IR_ChkNIC, then asks for each NIC's description and address by
        /// index and shows them. The loop index is cast to byte, and the same 133-byte buffer is
        /// reused for every NIC.
        /// </summary>
        private void btnGetInterfaces_Click(object sender, RoutedEventArgs e)
        {
            int i;
            int nicQty = 0;
            int nicDescLen = 0;
            UInt32 nicIP = 0;
            byte[] nicDescBuf = new byte[133];
            string s;

            GALTARIA_Class2.IR_ChkNIC(ref nicQty);
            MessageBox.Show("Number of NICs = " + nicQty.ToString(), "Check NIC");

            for (i = 0; i < nicQty; i++)
            {
                GALTARIA_Class2.IR_GetNICInfo((byte)(i), nicDescBuf, nicDescBuf.Length, ref nicDescLen, ref nicIP);
                // Only the description length the library returns is decoded, so bytes after the
                // description text do not appear in the message.
                s = string.Format("NIC IPAddr = 0x" + nicIP.ToString("X") + "\nNIC Description = {0}", Encoding.ASCII.GetString(nicDescBuf, 0, nicDescLen));
                MessageBox.Show(s, "Check NIC Result");

                // A second message box showing only the address in hex.
                MessageBox.Show(nicIP.ToString("X"), "IPAddr");
            }
        }

        private void btnSend1_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // Differs from the frame in btnSend_Click only in its last byte.
            byte[] buf0 = new byte[12] { 0x01, 0x02, 0x00, 0x00, 0x00, 0x06, 0x01, 0x06, 0x04, 0x4C, 0x00, 0x00 };
            byte[] buf1 = new byte[20];

            rtn = GALTARIA_Class2.IR_MTCP_Send(socketHandle, buf0, buf0.Length);
            MessageBox.Show("Send rtn = " + rtn.ToString());

            rtn = GALTARIA_Class2.IR_MTCP_Receive(socketHandle, buf1, buf1.Length);
            MessageBox.Show("Recv rtn = " + rtn.ToString());
        }
        private void btnMTcpLrnON_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 tout = UInt16.Parse(txtRecvTout.Text);
            // Mode value 1 turns learning on, and btnMTcpLrnOFF_Click sends 0. Only a negative
            // return produces a message; other results are silent.
            rtn = GALTARIA_Class2.IR_MTCP_LrnModeSet(socketHandle, 1);
            if (rtn < 0)
            {
                MessageBox.Show("IR_MTCP_BinarySendRecv Error", "Error");
            }
        }
        private void btnMTcpLrnOFF_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 tout = UInt16.Parse(txtRecvTout.Text);
            // Sends mode value 0. As in the ON handler, only a negative return is reported.
            rtn = GALTARIA_Class2.IR_MTCP_LrnModeSet(socketHandle, 0);
            if (rtn < 0)
            {
                MessageBox.Show("IR_MTCP_BinarySendRecv Error", "Error");
            }
        }

        //——— C# MTCP Settings -- 20150916

        //-> Manual DHCP item index
        //-> 0=Static, 1=DHCP
        private void btnClearSetting_Click(object sender, RoutedEventArgs e)
        {
            //—— Address type
            cboAddrType.SelectedIndex = 0;

            //——— IP
            txtIPByte0.Text = string.Empty;
            // Clearing leaves the address boxes empty, so btnMTCPSetBasicSettings_Click throws on
            // parse until they are filled again.
            txtIPByte1.Text = string.Empty;
            txtIPByte2.Text = string.Empty;
            txtIPByte3.Text = string.Empty;

            //———— Mask
            txtMaskByte0.Text = string.Empty;
            txtMaskByte1.Text = string.Empty;
            txtMaskByte2.Text = string.Empty;
            txtMaskByte3.Text = string.Empty;

            //——— GW
            txtGWByte0.Text = string.Empty;
            txtGWByte1.Text = string.Empty;
            txtGWByte2.Text = string.Empty;
            txtGWByte3.Text = string.Empty;

            //———- NetID
            cboMBNetID.SelectedIndex = 0;

            //———— Idle timeout
            txtIdleTOut.Text = string.Empty;

            //—— Gap time
            txtGapTime.Text = string.Empty;
        }

        /// <summary>
        /// Only fills the form. Nothing reaches the module until btnMTCPSetBasicSettings_Click
        /// runs.
        /// </summary>
        private void btnBasicSettingDefault_Click(object sender, RoutedEventArgs e)
        {
            //-> Default value: 192.168.0.1
            //-> Default value: 255.255.0.0
            //-> Default value: 192.168.0.254

            //—— Address type
            cboAddrType.SelectedIndex = 0;

            //——— IP
            txtIPByte0.Text = "192";
            txtIPByte1.Text = "168";
            txtIPByte2.Text = "0";
            txtIPByte3.Text = "1";

            //———— Mask
            txtMaskByte0.Text = "255";
            txtMaskByte1.Text = "255";
            txtMaskByte2.Text = "0";
            txtMaskByte3.Text = "0";

            //——— GW
            txtGWByte0.Text = "192";
            txtGWByte1.Text = "168";
            txtGWByte2.Text = "0";
            txtGWByte3.Text = "254";

            //———- NetID
            cboMBNetID.SelectedIndex = 0;   // 1

            //———— Idle timeout
            txtIdleTOut.Text = "0";

            //—— Gap time
            txtGapTime.Text = "72";
        }

        /// <summary>
        /// Reads the module's settings into mParams by ref and spreads them over the form. Each
        /// 32-bit address is split with box 0 taking the top byte. The net ID goes to index ucNetID
        /// - 1, so ID 1 selects the first entry. The idle timeout and gap time are shown in
        /// decimal.
        /// </summary>
        private void btnMTCPGetBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            GALTARIA_Class2.BasicSetParamsMTCP mParams = new GALTARIA_Class2.BasicSetParamsMTCP();

            // cboMBNetID1 is a separate combo from cboMBNetID, which shows the ID stored in the
            // module.
            mbNetID = byte.Parse(cboMBNetID1.Text);

            // The return value is not examined, so the form is filled from whatever mParams holds
            // after the call.
            rtn = GALTARIA_Class2.IR_MTCP_GetBasicSetting(socketHandle, ref mParams);

            //-> Manual DHCP item index
            //-> 0=Static, 1=DHCP
            switch (mParams.ucAddrType)
            {
                case 0:
                    cboAddrType.SelectedIndex = 0;
                    break;
                case 1:
                    cboAddrType.SelectedIndex = 1;
                    break;
                // Address types other than 0 and 1 leave the combo as it was.
                default:
                    break;
            }

            //——— IP
            txtIPByte0.Text = ((byte)(mParams.ulIPAddr >> 24)).ToString();
            // Shifting and then casting to byte keeps eight bits. For 0xC0A80001, the shift by 24
            // gives 192, by 16 gives 168, by 8 gives 0, and no shift gives 1.
            txtIPByte1.Text = ((byte)(mParams.ulIPAddr >> 16)).ToString();
            txtIPByte2.Text = ((byte)(mParams.ulIPAddr >> 8)).ToString();
            txtIPByte3.Text = ((byte)(mParams.ulIPAddr)).ToString();

            //———— Mask
            txtMaskByte0.Text = ((byte)(mParams.ulMaskAddr >> 24)).ToString();
            txtMaskByte1.Text = ((byte)(mParams.ulMaskAddr >> 16)).ToString();
            txtMaskByte2.Text = ((byte)(mParams.ulMaskAddr >> 8)).ToString();
            txtMaskByte3.Text = ((byte)(mParams.ulMaskAddr)).ToString();

            //——— GW
            txtGWByte0.Text = ((byte)(mParams.ulGWAddr >> 24)).ToString();
            txtGWByte1.Text = ((byte)(mParams.ulGWAddr >> 16)).ToString();
            txtGWByte2.Text = ((byte)(mParams.ulGWAddr >> 8)).ToString();
            txtGWByte3.Text = ((byte)(mParams.ulGWAddr)).ToString();

            //———- NetID
            cboMBNetID.SelectedIndex = mParams.ucNetID - 1;

            //———— Idle timeout
            txtIdleTOut.Text = mParams.ulIdleTOut.ToString();

            //—— Gap time
            txtGapTime.Text = mParams.usGapTime.ToString();
        }

        /// <summary>
        /// Builds a BasicSetParamsMTCP from the form and sends it with the chosen write action.
        /// Addresses are packed with box 0 in the top byte, the reverse of the split in the Get
        /// handler, so a read followed by a write sends the same values back. The net ID is index +
        /// 1. Parse limits the idle timeout to UInt32 and the gap time to 0–65535.
        /// </summary>
        private void btnMTCPSetBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt32 v = 0;
            GALTARIA_Class2.BasicSetParamsMTCP mParams = new GALTARIA_Class2.BasicSetParamsMTCP();

            mbNetID = byte.Parse(cboMBNetID1.Text);

            //—— Address type
            mParams.ucAddrType = (byte)cboAddrType.SelectedIndex;

            //-> IP
            v = UInt32.Parse(txtIPByte3.Text) |
                (UInt32.Parse(txtIPByte2.Text) << 8) |
                (UInt32.Parse(txtIPByte1.Text) << 16) |
                (UInt32.Parse(txtIPByte0.Text) << 24);
            // For example, boxes 192, 168, 0, 1 give 0xC0A80001.
            mParams.ulIPAddr = v;

            //-> Mask
            v = UInt32.Parse(txtMaskByte3.Text) |
                (UInt32.Parse(txtMaskByte2.Text) << 8) |
                (UInt32.Parse(txtMaskByte1.Text) << 16) |
                (UInt32.Parse(txtMaskByte0.Text) << 24);
            mParams.ulMaskAddr = v;

            //-> GW
            v = UInt32.Parse(txtGWByte3.Text) |
                (UInt32.Parse(txtGWByte2.Text) << 8) |
                (UInt32.Parse(txtGWByte1.Text) << 16) |
                (UInt32.Parse(txtGWByte0.Text) << 24);
            mParams.ulGWAddr = v;

            //———- NetID
            mParams.ucNetID = (byte)(cboMBNetID.SelectedIndex + 1);

            //———— Idle timeout
            mParams.ulIdleTOut = UInt32.Parse(txtIdleTOut.Text);

            //—— Gap time
            mParams.usGapTime = UInt16.Parse(txtGapTime.Text);

            // The write-action index 0, 1 or 2 follows the order of the cboWriteAction entries
            // added in the Loaded handler. The return is not shown.
            rtn = GALTARIA_Class2.IR_MTCP_SetBasicSetting(socketHandle, mParams, (byte)cboWriteAction.SelectedIndex);
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            int st;
            // Uses the current TCP handle. The result is shown as it comes back.
            st = GALTARIA_Class2.IR_MTCP_RebootIRModule(socketHandle);
            MessageBox.Show("Reset Module returm = " + st.ToString());
        }

        private void btnGetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            int recvT;
            // Takes no socket handle; the value is read from the library and shown in the same box
            // the receive tests read.
            recvT = GALTARIA_Class2.IR_MTCP_GetModbusRecvTimeout();
            txtRecvTout.Text = recvT.ToString();
        }

        private void btnSetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            int recvT;
            recvT = Int32.Parse(txtRecvTout.Text);
            // Int32.Parse followed by a cast to UInt16 wraps out-of-range values. For example,
            // 70000 becomes 4464 and -1 becomes 65535.
            GALTARIA_Class2.IR_MTCP_SetModbusRecvTimeout((UInt16)recvT);
        }

        private void btnTestRecvT_Click(object sender, RoutedEventArgs e)
        {
            byte[] buf = new byte[20];
            int recvLen = 0;
            int toutVal;
            int rtn = 0;

            toutVal = Int32.Parse(txtRecvTout.Text);
            // The timeout comes from txtRecvTout. recvLen is filled by ref but only the return
            // code is shown.
            rtn = GALTARIA_Class2.IR_MTCP_ReceiveT(socketHandle, buf, buf.Length, ref recvLen, toutVal);

            MessageBox.Show("recvT rtn = " + rtn.ToString());
        }

        private void btnUDPInit1_Click(object sender, RoutedEventArgs e)
        {
            // Packed like the TCP adapter address, with box 0 in the top byte.
            UInt32 adapterIP = (
                (uint.Parse(txtIPNICByte0.Text) << 24) |
                (uint.Parse(txtIPNICByte1.Text) << 16) |
                (uint.Parse(txtIPNICByte2.Text) << 8) |
                uint.Parse(txtIPNICByte3.Text));

            serverIP = (
                (uint.Parse(txtIPConnByte0.Text) << 24) |
                (uint.Parse(txtIPConnByte1.Text) << 16) |
                (uint.Parse(txtIPConnByte2.Text) << 8) |
                uint.Parse(txtIPConnByte3.Text));

            // The net ID comes from the text of cboMBNetID1 and is parsed as a byte.
            socketUDPHandle = GALTARIA_Class2.IR_MUDP_UDPNew1(adapterIP, serverIP, byte.Parse(cboMBNetID1.Text));
            MessageBox.Show("UDP Socket handle = " + socketUDPHandle.ToString());
        }

        private void btnCloseUDPSocket_Click_1(object sender, RoutedEventArgs e)
        {
            // socketUDPHandle keeps its value after the close.
            int rtn = GALTARIA_Class2.IR_MUDP_UDPClose(socketUDPHandle);
            MessageBox.Show("Close UDP Socket handle rtn = " + rtn.ToString());
        }

        private void btnUDPTestRecvT_Click(object sender, RoutedEventArgs e)
        {
            byte[] buf = new byte[20];
            int recvLen = 0;
            int toutVal;
            int rtn = 0;

            toutVal = Int32.Parse(txtRecvTout.Text);
            // The buffer length is cast to UInt16 for this call. Both the return code and the
            // received length are shown.
            rtn = GALTARIA_Class2.IR_MUDP_ReceiveT(socketUDPHandle, buf, (UInt16)buf.Length, ref recvLen, toutVal);

            MessageBox.Show("recvT rtn = " + rtn.ToString() + "\n recvLen = " + recvLen.ToString());
        }

        private void btnUDPTestRecvT1_Click(object sender, RoutedEventArgs e)
        {
            byte[] buf = new byte[20];
            int recvLen = 0;
            int toutVal;
            int rtn = 0;

            toutVal = Int32.Parse(txtRecvTout.Text);
            // Same arguments as btnUDPTestRecvT_Click; only the receive function differs.
            rtn = GALTARIA_Class2.IR_MUDP_ReceiveT1(socketUDPHandle, buf, (UInt16)buf.Length, ref recvLen, toutVal);

            MessageBox.Show("recvT rtn = " + rtn.ToString() + "\n recvLen = " + recvLen.ToString());
        }

        private void btnEmitIRCmd_Click(object sender, RoutedEventArgs e)
        {
            int rtn;
            // Sends command number index + 1 (1 to 512) and the channel byte chosen through
            // IROutputChArr. The return is not checked.
            rtn = GALTARIA_Class2.IR_MTCP_EmitIrSignal(socketHandle, (UInt16)(cboIRCmdNo.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);
        }

        private void btnRunCmd_Click(object sender, RoutedEventArgs e)
        {
            int rtn;
            // Same command number and channel mapping as btnEmitIRCmd_Click.
            rtn = GALTARIA_Class2.IR_MTCP_RunCommand(socketHandle, (UInt16)(cboIRCmdNo.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);
        }

        private void btnGetIRCmdAfterLrn_Click(object sender, RoutedEventArgs e)
        {
            int rtn;

            // The command number comes from cboIRCmdNo. The indicator refreshed next follows
            // cboIrCmdNameArr instead, so the two can refer to different commands.
            rtn = GALTARIA_Class2.IR_MTCP_GetIRCmdAfterLearn(socketHandle, (UInt16)(cboIRCmdNo.SelectedIndex + 1));
            cboIrCmdNameArr_DropDownClosed(sender, e);
        }

        private void btnIsLearnOK_Click(object sender, RoutedEventArgs e)
        {
            UInt16 lrnRtn = 0;
            int rtn = 0;

            // Only lrnRtn == 1 counts as OK; any other value shows "Not OK". The call's own return
            // code goes to txtIsLrnOKRtn.
            rtn = GALTARIA_Class2.IR_MTCP_IsIRLearnOK(socketHandle, ref lrnRtn, Int32.Parse(txtRecvTout.Text));
            txtIsLrnOKRtn.Text = rtn.ToString();
            MessageBox.Show("Is IR-Learning OK? => " + ((lrnRtn == 1) ? "OK" : "Not OK"), "Is IR learning OK?");
        }

        /// <summary>
        /// Every one of the 13 entries is overwritten from the text boxes, so the initializer
        /// values are never sent. modIndex is fixed at 33 and passed as is.
        /// </summary>
        private void btnSetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 33;
            UInt16[] cmdSummaryBuf = new UInt16[13] { 0x0003, 0x0030, 0x000f, 0x0011, 0x0010, 0x00AA, 0x00BB, 0x00CC, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000 };

            // byte.Parse limits each count to 0–255 even though the array holds UInt16; for
            // example, "300" throws OverflowException.
            cmdSummaryBuf[0] = byte.Parse(txtDeviceQty.Text);
            cmdSummaryBuf[1] = byte.Parse(txtIRCmdQtyTotal.Text);
            cmdSummaryBuf[2] = byte.Parse(txtIRCmdQtyDevice1.Text);
            cmdSummaryBuf[3] = byte.Parse(txtIRCmdQtyDevice2.Text);
            cmdSummaryBuf[4] = byte.Parse(txtIRCmdQtyDevice3.Text);
            cmdSummaryBuf[5] = byte.Parse(txtIRCmdQtyDevice4.Text);
            cmdSummaryBuf[6] = byte.Parse(txtIRCmdQtyDevice5.Text);
            cmdSummaryBuf[7] = byte.Parse(txtIRCmdQtyDevice6.Text);
            cmdSummaryBuf[8] = byte.Parse(txtIRCmdQtyDevice7.Text);
            cmdSummaryBuf[9] = byte.Parse(txtIRCmdQtyDevice8.Text);
            cmdSummaryBuf[10] = byte.Parse(txtIRCmdQtyDevice9.Text);
            cmdSummaryBuf[11] = byte.Parse(txtIRCmdQtyDevice10.Text);
            cmdSummaryBuf[12] = byte.Parse(txtIRCmdQtyDevice11.Text);
            // The array length, 13, is passed separately from modIndex. Both go to the library
            // unchanged.
            rtn = GALTARIA_Class2.IR_MTCP_SetIRCmdSummary1(socketHandle, modIndex, cmdSummaryBuf, (UInt16)(cmdSummaryBuf.Length));
            txtSetIRCmdSummaryRtn.Text = rtn.ToString();
            // Only entries 0 to 7 are shown, each as at least two hex digits.
            MessageBox.Show("a[0]=" + cmdSummaryBuf[0].ToString("X2") + "\n" +
				"a[1]=" + cmdSummaryBuf[1].ToString("X2") + "\n" +
				"a[2]=" + cmdSummaryBuf[2].ToString("X2") + "\n" +
                "a[3]=" + cmdSummaryBuf[3].ToString("X2") + "\n" +
                "a[4]=" + cmdSummaryBuf[4].ToString("X2") + "\n" +
                "a[5]=" + cmdSummaryBuf[5].ToString("X2") + "\n" +
                "a[6]=" + cmdSummaryBuf[6].ToString("X2") + "\n" +
                "a[7]=" + cmdSummaryBuf[7].ToString("X2")
				);
        }

        /// <summary>
        /// Swaps the two bytes of a 16-bit value, so 0x1234 becomes 0x3412.
        /// </summary>
        private UInt16 swap_16bit(UInt16 usVar)
        {
            return (UInt16)(((usVar >> 8) & 0x00ff) | ((usVar << 8) & 0xff00));
        }

        /// <summary>
        /// Reads 13 words from the module, byte-swaps each and copies them into a byte array for a
        /// hex dump. On a little-endian host the swap makes each word print high byte first. For
        /// example, 0x0003 becomes 0x0300, which is stored as 00 03 and printed as "00-03".
        /// </summary>
        private void btnGetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 33;
            UInt16[] cmdSummaryBuf = new UInt16[13];
            UInt16[] cmdSummaryBuf2 = new UInt16[13];
            byte[] cmdSummary = null;
            // 13 words × 2 bytes = 26 bytes, the full size of the BlockCopy.
            int cmdSummaryLen = cmdSummaryBuf.Length * 2;

            rtn = GALTARIA_Class2.IR_MTCP_GetIRCmdSummary(socketHandle, modIndex, cmdSummaryBuf, (UInt16)(cmdSummaryBuf.Length));
            cmdSummary = new byte[cmdSummaryLen];

            for (int i = 0; i < cmdSummaryBuf.Length; i++)
            {
                cmdSummaryBuf2[i] = swap_16bit(cmdSummaryBuf[i]);
            }
            System.Buffer.BlockCopy(cmdSummaryBuf2, 0, cmdSummary, 0, cmdSummaryLen);

            txtGetIRCmdSummaryRtn.Text = rtn.ToString();
            txtGetIRCmdSummary.Text = BitConverter.ToString(cmdSummary);
        }

        /// <summary>
        /// Reads the library's summary buffer; no socket handle is involved. Each word prints as
        /// four hex digits followed by a space, so 3 shows as "0003 ".
        /// </summary>
        private void btnGetIRCmdSummaryBuff_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 33;
            UInt16[] dataArr = new UInt16[13];
            string s = string.Empty;

            rtn = GALTARIA_Class2.IR_GetIRCmdSummaryBuffer(modIndex, dataArr, (UInt16)dataArr.Length);

            for (int i = 0; i < dataArr.Length; i++)
            {
                s = s + dataArr[i].ToString("X4") + " ";
            }
            MessageBox.Show(s, "Get dataArr");
        }

        private void btnSetIRCmdSummaryBuff_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 33;
            UInt16[] dataArr = new UInt16[13];
            string s = string.Empty;

            // UInt16.Parse here allows 0–65535, unlike the byte.Parse used in
            // btnSetIRCmdSummary_Click. Only the library buffer is written.
            dataArr[0] = UInt16.Parse(txtDeviceQty.Text);
            dataArr[1] = UInt16.Parse(txtIRCmdQtyTotal.Text);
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

            rtn = GALTARIA_Class2.IR_SetIRCmdSummaryBuffer(modIndex, dataArr, (UInt16)(dataArr.Length));

            for (int i = 0; i < dataArr.Length; i++)
            {
                s = s + dataArr[i].ToString("X4") + " ";
            }
            MessageBox.Show(s, "Set dataArr");
        }

        private void btnChkModuleName_Click(object sender, RoutedEventArgs e)
        {
            UInt16 moduleIndex = 0;

            // The return is not checked. The index is shown with a "0x" prefix and at least two
            // hex digits.
            int rtn = GALTARIA_Class2.IR_MTCP_ChkModuleName(socketHandle, ref moduleIndex);

            txtModuleIndex.Text = "0x" + moduleIndex.ToString("X2");
        }

        private void cboIrCmdNameArr_DropDownClosed(object sender, EventArgs e)
        {
            int rtn;
            // Turns the indicator red only when the return equals IR_E_IRCMD_DATA_EXIST. Every
            // other return, including errors, turns it white. With no selection, index -1 + 1
            // checks command 0.
            rtn = GALTARIA_Class2.IR_ChkIrDataExistInBuffer((UInt16)(cboIrCmdNameArr.SelectedIndex + 1));
            if (rtn == GALTARIA_Class2.IR_E_IRCMD_DATA_EXIST)
            {
                Rect1.Fill = new SolidColorBrush(Colors.Red);
            }
            else
            {
                Rect1.Fill = new SolidColorBrush(Colors.White);
            }
        }

        private void cboIrCmdNameArr_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int rtn;
            // Same check as the DropDownClosed handler, run whenever the selection changes.
            rtn = GALTARIA_Class2.IR_ChkIrDataExistInBuffer((UInt16)(cboIrCmdNameArr.SelectedIndex + 1));
            if (rtn == GALTARIA_Class2.IR_E_IRCMD_DATA_EXIST)
            {
                Rect1.Fill = new SolidColorBrush(Colors.Red);
            }
            else
            {
                Rect1.Fill = new SolidColorBrush(Colors.White);
            }
        }

        // —— Only replace the memory IR data with the default initialized code.
        // —— For use, you must take the replaced one to
        //      the feature of active learning operation.
        private void btnClearOneIRDataInLib_Click(object sender, RoutedEventArgs e)
        {
            UInt16 modIndex = 33;
            int rtn;
            // Clears the command selected in cboIrCmdNameArr, using the same modIndex 33 as the
            // summary handlers.
            rtn = GALTARIA_Class2.IR_ClearOneIRLrnDataInAPI((UInt16)(cboIrCmdNameArr.SelectedIndex + 1), modIndex);
            if (rtn != GALTARIA_Class2.IR_E_OK)
            {
                MessageBox.Show("IR_ClearOneIRLrnDataInAPI() return error code = " + rtn.ToString(), "IR_ClearOneIRLrnDataInAPI Error");
            }

            // The indicator is refreshed even after an error.
            cboIrCmdNameArr_DropDownClosed(sender, e);
        }

        private void btnGetIrDevCmdNameInBuffer_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            byte[] usrDevName = new byte[100];
            byte[] usrCmdName = new byte[100];
            UInt16 usrDevNameLen = 0;
            UInt16 usrCmdNameLen = 0;

            // The library fills each 100-byte buffer and reports the length it used. Only that
            // many bytes are decoded as UTF-8, and a reported length above 100 makes GetString
            // throw.
            rtn = GALTARIA_Class2.IR_GetIrDevCmdNameInBuffer((ushort)(cboIRCmdNo2.SelectedIndex + 1),
                                                            usrDevName, (ushort)(usrDevName.Length), ref usrDevNameLen,
                                                            usrCmdName, (ushort)(usrCmdName.Length), ref usrCmdNameLen);
            txtIRDevNameGet.Text = Encoding.UTF8.GetString(usrDevName, 0, usrDevNameLen);
            txtIRCmdNameGet.Text = Encoding.UTF8.GetString(usrCmdName, 0, usrCmdNameLen);
        }

        private void btnSetIrDevCmdNameInBuffer_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // Lengths are counted in UTF-8 bytes, not characters; two CJK characters take 6 bytes.
            byte[] usrDevName = Encoding.UTF8.GetBytes(txtIRDevNameSet.Text);
            byte[] usrCmdName = Encoding.UTF8.GetBytes(txtIRCmdNameSet.Text);

            rtn = GALTARIA_Class2.IR_SetIrDevCmdNameInBuffer((ushort)(cboIRCmdNo2.SelectedIndex + 1),
                                                            usrDevName, (ushort)(usrDevName.Length),
                                                            usrCmdName, (ushort)(usrCmdName.Length));
        }

        private void btnDLOneIRDataToModule_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            int i;
            int t;
            // Int32.Parse throws on an empty or non-numeric count.
            t = Int32.Parse(txtIRCmdQtyCurr.Text);
            // Sends commands 1 to t in order and stops at the first failure, which is reported
            // instead of the finish message. If t is 0 or less, nothing is sent.
            for (i = 0; i < t; i++)
            {
                rtn = GALTARIA_Class2.IR_MTCP_DLOneIRDataToModule(socketHandle, (ushort)(i + 1));
                if (rtn != GALTARIA_Class2.IR_E_OK)
                {
                    MessageBox.Show("Failed to download IR cmds", "Download Error");
                    return;
                }
            }
            MessageBox.Show("Download-Process Finished", "OK");
        }

        private void btnLDOneIRDataToAPI_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            int i;
            int t;
            t = Int32.Parse(txtIRCmdQtyCurr.Text);
            // Loads commands 1 to t from the module into the library in order and stops at the
            // first failure. A count of 0 or less loads nothing and still shows the finish
            // message.
            for (i = 0; i < t; i++)
            {
                rtn = GALTARIA_Class2.IR_MTCP_LDOneIRDataToAPI(socketHandle, (ushort)(i + 1));
                if (rtn != GALTARIA_Class2.IR_E_OK)
                {
                    MessageBox.Show("Failed to load IR cmds", "load Error");
                    return;
                }
            }
            MessageBox.Show("Load-Process Finished", "OK");
        }

        private void btnSaveIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            int rtn;
            // The path is passed unchanged, and the return code is shown in the box.
            rtn = GALTARIA_Class2.IR_SaveIRCmdsToFile(txtFilePath.Text);
            txtSaveIRCmdToFileRtn.Text = rtn.ToString();
        }

        private void btnLoadIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            int rtn;
            // Reads from the same txtFilePath used for saving.
            rtn = GALTARIA_Class2.IR_LoadIRCmdsFromFile(txtFilePath.Text);
            txtLoadIRCmdToFileRtn.Text = rtn.ToString();
        }

        private void btnSearchModule_Click(object sender, RoutedEventArgs e)
        {
            byte countOfModules = 0;
            UInt32 nicIP = (
                (uint.Parse(txtIPNICByte0.Text) << 24) |
                (uint.Parse(txtIPNICByte1.Text) << 16) |
                (uint.Parse(txtIPNICByte2.Text) << 8) |
                uint.Parse(txtIPNICByte3.Text));
            // Passes the NIC address, packed with box 0 in the top byte, and the constant 500
            // unchanged. Only the module count is shown; the return value is not read.
            GALTARIA_Class2.IR_EthSearchModules(nicIP, ref countOfModules, 500);
            MessageBox.Show("Count of IR modules = " + countOfModules.ToString());
        }

        //-> Manual DHCP item index
        //-> 0=Static, 1=DHCP
        private void btnGetModuleInfo_Click(object sender, RoutedEventArgs e)
        {
            // The selected text (0 to 9) is parsed and passed as the index. Unlike
            // btnMTCPGetBasicSettings_Click, this fills every field except the gap time box.
            UInt16 index = UInt16.Parse(cboModuleInfoIndex.Text);
            GALTARIA_Class2.SearchRespEth mParams = new GALTARIA_Class2.SearchRespEth();

            mbNetID = byte.Parse(cboMBNetID1.Text);

            GALTARIA_Class2.IR_EthGetSearchModuleInfo(index, ref mParams);

            //-> Manual DHCP item index
            //-> 0=Static, 1=DHCP
            switch (mParams.ucAddrType)
            {
                case 0:
                    cboAddrType.SelectedIndex = 0;
                    break;
                case 1:
                    cboAddrType.SelectedIndex = 1;
                    break;
                default:
                    break;
            }

            //——— IP
            txtIPByte0.Text = ((byte)(mParams.ulIPAddr >> 24)).ToString();
            txtIPByte1.Text = ((byte)(mParams.ulIPAddr >> 16)).ToString();
            txtIPByte2.Text = ((byte)(mParams.ulIPAddr >> 8)).ToString();
            txtIPByte3.Text = ((byte)(mParams.ulIPAddr)).ToString();

            //———— Mask
            txtMaskByte0.Text = ((byte)(mParams.ulMaskAddr >> 24)).ToString();
            txtMaskByte1.Text = ((byte)(mParams.ulMaskAddr >> 16)).ToString();
            txtMaskByte2.Text = ((byte)(mParams.ulMaskAddr >> 8)).ToString();
            txtMaskByte3.Text = ((byte)(mParams.ulMaskAddr)).ToString();

            //——— GW
            txtGWByte0.Text = ((byte)(mParams.ulGWAddr >> 24)).ToString();
            txtGWByte1.Text = ((byte)(mParams.ulGWAddr >> 16)).ToString();
            txtGWByte2.Text = ((byte)(mParams.ulGWAddr >> 8)).ToString();
            txtGWByte3.Text = ((byte)(mParams.ulGWAddr)).ToString();

            //———- NetID
            cboMBNetID.SelectedIndex = mParams.ucNetID - 1;

            //———— Idle timeout
            txtIdleTOut.Text = mParams.ulIdleTOut.ToString();
        }
    }
}
