/*
 * Code-behind for a WPF window that drives an IR module over UDP. Each button handler reads text
 * boxes and combo boxes, packs the values into integers, arrays or a settings struct, calls a
 * static GALTARIA_Class2 function, and shows the return code or the decoded result. The socket
 * handle from either UDP init button is stored in a field and passed to every IR_MUDP_ call, so
 * those buttons act on whatever handle the last init left, or on 0 before any init. Other calls
 * take a module index or a command number instead of the handle. Window_Loaded fills the combos,
 * and handlers turn their zero-based indexes into one-based numbers.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WelraRex
{
    /// <summary>
    /// IRMUDPDemoWin.xaml 的互動邏輯
    /// </summary>
    public partial class IRMUDPDemoWin : Window
    {
        int socketHandle = 0;
        /// <summary>
        /// Set only by the two UDP init buttons and passed to every IR_MUDP_ call, so those calls
        /// use the most recent handle, or 0 if no init has run.
        /// </summary>
        int socketUDPHandle = 0;
        byte mbNetID = 0x01;
        /// <summary>
        /// Rebuilt from the four connection boxes on each UDP init click, with the first box as the
        /// top byte.
        /// </summary>
        UInt32 serverIP = 0xE10FA8C0;
        /// <summary>
        /// Maps the output-channel combo index to the value sent: index 0 ("1") sends 1, index 1
        /// ("2") sends 2, and index 2 ("1 + 2") sends 3.
        /// </summary>
        byte []  IROutputChArr = { 1, 2, 3 };

        string[] deviceNameArr = new string[11];    //依各device建置時使用先後順序 紀錄Device名字
        string[] cmdNameArr = new string[512];    //依各device中的cmd 或 依所有cmd 自訂 cmd儲存小區 
        int[] irCmdQtyInDevice = { 1, 2, 3 };    //device依序對應的cmd qty
        int IrDeviceTotalQty = 3;    //這裡假設為3
        int IrCmdCurrTotalCmd = 6;    //這裡假設為6

        public IRMUDPDemoWin()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The item order matters because the selected index is sent as ucAddrType, so Static
            // is 0 and DHCP is 1. The get handler maps 0 and 1 back in the same way.
            cboAddrType.Items.Add("Static");
            cboAddrType.Items.Add("DHCP");

            cboMBNetID.Items.Clear();
            // Both net-ID combos hold 1..247, so index i stands for ID i+1. The set handler relies
            // on this rather than parsing the item text.
            for (int i = 1; i < 248; i++) //1~247
            {
                cboMBNetID1.Items.Add(i.ToString());
                cboMBNetID.Items.Add(i.ToString());
            }
            cboMBNetID1.SelectedIndex = 0;
            cboMBNetID.SelectedIndex = 0;

            // The index of these three items is sent as the write action byte: 0 no write, 1 write
            // and reboot, 2 write without reboot.
            cboWriteAction.Items.Add("No write");
            cboWriteAction.Items.Add("Write & Reboot");
            cboWriteAction.Items.Add("Write & No Reboot");
            cboWriteAction.SelectedIndex = 0;


            cboIRCmdNo.Items.Clear();
            cboIRCmdNo2.Items.Clear();
            // Both combos list command numbers 1..512, so every handler turns a selected index
            // into a command number by adding one.
            for (int i = 1; i < 513; i++)
            {
                cboIRCmdNo.Items.Add(i.ToString());
                cboIRCmdNo2.Items.Add(i.ToString());
            }
            cboIRCmdNo.SelectedIndex = 0;
            cboIRCmdNo2.SelectedIndex = 0;

            cboIROutputCh.Items.Clear();
            cboIROutputCh.Items.Add("1");
            cboIROutputCh.Items.Add("2");
            cboIROutputCh.Items.Add("1 + 2");
            cboIROutputCh.SelectedIndex = 0;

            deviceNameArr[0] = "TV";
            deviceNameArr[1] = "Audio";
            deviceNameArr[2] = "空調";
            cboDeviceName.Items.Clear();
            // All 11 slots are listed, so a slot left null shows only its number and an
            // underscore, such as "4_".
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
            // The same holds for the 512 command-name slots: six have names, and the rest appear
            // as "7_" through "512_".
            for (int i = 0; i < cmdNameArr.Length; i++)
            {
                cboIrCmdNameArr.Items.Add((i + 1).ToString() + "_" + cmdNameArr[i]);
            }
            cboIrCmdNameArr.SelectedIndex = 0;


            // White is the "no data" state of the indicator that the command-name handlers turn
            // red.
            Rect1.Fill = new SolidColorBrush(Colors.White);
        }

        private void btnGetInterfaces_Click(object sender, RoutedEventArgs e)
        {
            GALTARIA_Class2.PrintNetworkInterfaceInfos();
        }

        private void btnUDPInit_Click(object sender, RoutedEventArgs e)
        {
            // The first box becomes the most significant byte, so 10, 0, 0, 5 gives 0x0A000005.
            // The net ID is parsed from the combo text, which is 1..247.
            serverIP = UInt32.Parse(txtIPConnByte0.Text) << 24 | UInt32.Parse(txtIPConnByte1.Text) << 16 | UInt32.Parse(txtIPConnByte2.Text) << 8 | UInt32.Parse(txtIPConnByte3.Text);
            socketUDPHandle = GALTARIA_Class2.IR_MUDP_UDPNew(serverIP, byte.Parse(cboMBNetID1.Text));
            MessageBox.Show("UDP Socket handle = " + socketUDPHandle.ToString());
        }

        private void btnUDPInit1_Click(object sender, RoutedEventArgs e)
        {
            // The NIC address is packed the same way, and both addresses go to IR_MUDP_UDPNew1.
            // The result overwrites the stored handle.
            UInt32 NICIP = UInt32.Parse(txtIPNICByte0.Text) << 24 | UInt32.Parse(txtIPNICByte1.Text) << 16 | UInt32.Parse(txtIPNICByte2.Text) << 8 | UInt32.Parse(txtIPNICByte3.Text);
            serverIP = UInt32.Parse(txtIPConnByte0.Text) << 24 | UInt32.Parse(txtIPConnByte1.Text) << 16 | UInt32.Parse(txtIPConnByte2.Text) << 8 | UInt32.Parse(txtIPConnByte3.Text);
            socketUDPHandle = GALTARIA_Class2.IR_MUDP_UDPNew1(NICIP, serverIP, byte.Parse(cboMBNetID1.Text));
            MessageBox.Show("UDP Socket handle = " + socketUDPHandle.ToString());
        }

        private void btnMUDPSetBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt32 ip = 0;
            GALTARIA_Class2.BasicSetParamsMTCP basicSetParams;

            mbNetID = byte.Parse(cboMBNetID1.Text);

            basicSetParams = new GALTARIA_Class2.BasicSetParamsMTCP();
            basicSetParams.ucAddrType = (byte)cboAddrType.SelectedIndex;

            // Packs most significant byte first, like the connection address, so txtIPByte0 fills
            // bits 24..31. The get handler unpacks in the matching order.
            ip = UInt32.Parse(txtIPByte3.Text) | UInt32.Parse(txtIPByte2.Text) << 8 | UInt32.Parse(txtIPByte1.Text) << 16 | UInt32.Parse(txtIPByte0.Text) << 24;
            basicSetParams.ulIPAddr = ip;
            ip = UInt32.Parse(txtMaskByte3.Text) | UInt32.Parse(txtMaskByte2.Text) << 8 | UInt32.Parse(txtMaskByte1.Text) << 16 | UInt32.Parse(txtMaskByte0.Text) << 24;
            basicSetParams.ulMaskAddr = ip;
            ip = UInt32.Parse(txtGWByte3.Text) | UInt32.Parse(txtGWByte2.Text) << 8 | UInt32.Parse(txtGWByte1.Text) << 16 | UInt32.Parse(txtGWByte0.Text) << 24;
            basicSetParams.ulGWAddr = ip;

            // Index 0 is net ID 1, which matches the 1..247 item list.
            basicSetParams.ucNetID = (byte)(cboMBNetID.SelectedIndex + 1);
            // Empty or non-numeric text in any of these boxes throws FormatException before
            // anything is sent, for example right after the Clear button.
            basicSetParams.ulIdleTOut = UInt32.Parse(txtIdleTOut.Text);
            basicSetParams.usGapTime = UInt16.Parse(txtGapTime.Text);

            // The write action byte is the combo index 0..2. The return code is kept only in rtn
            // and is not shown.
            rtn = GALTARIA_Class2.IR_MUDP_SetBasicSetting(socketUDPHandle, basicSetParams, (byte)cboWriteAction.SelectedIndex);
        }

        private void btnCloseUDPSocket_Click(object sender, RoutedEventArgs e)
        {
            // The stored handle stays as it was after the close, so later calls still pass it.
            int rtn = GALTARIA_Class2.IR_MUDP_UDPClose(socketUDPHandle);
            MessageBox.Show("Close UDP Socket handle rtn = " + rtn.ToString());
        }

        private void btnUDPTestRecvT_Click(object sender, RoutedEventArgs e)
        {
            byte[] recvBuffer = new byte[20];
            int recvLen = 0;

            serverIP = UInt32.Parse(txtIPConnByte0.Text) << 24 | UInt32.Parse(txtIPConnByte1.Text) << 16 | UInt32.Parse(txtIPConnByte2.Text) << 8 | UInt32.Parse(txtIPConnByte3.Text);
            // Waits up to the timeout typed in txtRecvTout for at most 20 bytes. Only the return
            // code and the count written to recvLen are shown, not the received data.
            int rtn = GALTARIA_Class2.IR_MUDP_ReceiveT(socketUDPHandle, recvBuffer, (UInt16)(recvBuffer.Length), ref recvLen, int.Parse(txtRecvTout.Text));
            MessageBox.Show("recvT rtn = " + rtn.ToString() + "\n recvLen = " + recvLen.ToString());
        }

        private void btnUDPTestRecvT1_Click(object sender, RoutedEventArgs e)
        {
            byte[] recvBuffer = new byte[20];
            int recvLen = 0;

            // Uses ReceiveT1 with the same buffer size and timeout box, and does not rebuild
            // serverIP first.
            int rtn = GALTARIA_Class2.IR_MUDP_ReceiveT1(socketUDPHandle, recvBuffer, (UInt16)(recvBuffer.Length), ref recvLen, int.Parse(txtRecvTout.Text));
            MessageBox.Show("recvT rtn = " + rtn.ToString() + "\n recvLen = " + recvLen.ToString());
        }

        private void btnMUdpLrnON_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            // 1 turns learning on and 0 turns it off. Only a negative return counts as an error,
            // so 0 or any positive code passes without a message.
            rtn = GALTARIA_Class2.IR_MUDP_LrnModeSet(socketUDPHandle, 1);  //enable

            if (rtn < 0)
            {
                MessageBox.Show("IR_MUDP_BinarySendRecv Error", "Error");
            }
        }

        private void btnMUdpLrnOFF_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            rtn = GALTARIA_Class2.IR_MUDP_LrnModeSet(socketUDPHandle, 0); //disable

            if (rtn < 0)
            {
                MessageBox.Show("IR_MUDP_BinarySendRecv Error", "Error");
            }
        }

        private void btnMUDPGetBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            GALTARIA_Class2.BasicSetParamsMTCP basicSetParams;

            basicSetParams = new GALTARIA_Class2.BasicSetParamsMTCP();

            // The struct starts zeroed and is filled through the ref argument. Every text box
            // below is then set from its fields.
            rtn = GALTARIA_Class2.IR_MUDP_GetBasicSetting(socketUDPHandle, ref basicSetParams);

            // Any value other than 0 or 1 leaves the address-type combo as it was.
            switch (basicSetParams.ucAddrType)
            {
                case 0:
                    cboAddrType.SelectedIndex = 0;
                    break;
                case 1:
                    cboAddrType.SelectedIndex = 1;
                    break;
            }

            // Unpacks in the reverse order of the set handler, with the top byte going to box 0.
            // For example, 0xC0A80001 gives 192, 168, 0, 1.
            txtIPByte0.Text = ((byte)(basicSetParams.ulIPAddr >> 24)).ToString();
            txtIPByte1.Text = ((byte)(basicSetParams.ulIPAddr >> 16)).ToString();
            txtIPByte2.Text = ((byte)(basicSetParams.ulIPAddr >> 8)).ToString();
            txtIPByte3.Text = ((byte)(basicSetParams.ulIPAddr)).ToString();

            txtMaskByte0.Text = ((byte)(basicSetParams.ulMaskAddr >> 24)).ToString();
            txtMaskByte1.Text = ((byte)(basicSetParams.ulMaskAddr >> 16)).ToString();
            txtMaskByte2.Text = ((byte)(basicSetParams.ulMaskAddr >> 8)).ToString();
            txtMaskByte3.Text = ((byte)(basicSetParams.ulMaskAddr)).ToString();

            txtGWByte0.Text = ((byte)(basicSetParams.ulGWAddr >> 24)).ToString();
            txtGWByte1.Text = ((byte)(basicSetParams.ulGWAddr >> 16)).ToString();
            txtGWByte2.Text = ((byte)(basicSetParams.ulGWAddr >> 8)).ToString();
            txtGWByte3.Text = ((byte)(basicSetParams.ulGWAddr)).ToString();

            // Net ID 1 selects index 0. An ID of 0 gives -1, which clears the selection.
            cboMBNetID.SelectedIndex = basicSetParams.ucNetID-1;
            txtIdleTOut.Text = basicSetParams.ulIdleTOut.ToString();
            txtGapTime.Text = basicSetParams.usGapTime.ToString();
        }

        private void btnGetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            int recvTout = 0;

            // Neither timeout call takes the socket handle. The same text box also supplies the
            // timeout argument for the receive and learn-status calls.
            recvTout = GALTARIA_Class2.IR_MUDP_GetModbusRecvTimeout();
            txtRecvTout.Text = recvTout.ToString();
        }

        private void btnSetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            int recvTout = 0;

            recvTout = int.Parse(txtRecvTout.Text);
            // The cast keeps only the low 16 bits, so a typed 70000 becomes 4464.
            GALTARIA_Class2.IR_MUDP_SetModbusRecvTimeout((UInt16)recvTout);
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            int rtn = GALTARIA_Class2.IR_MUDP_RebootIRModule(socketUDPHandle);
            MessageBox.Show("Reboot Module returm = " + rtn.ToString());
        }

        private void btnClearSetting_Click(object sender, RoutedEventArgs e)
        {
            // Blanks every settings box. The Set button will throw on parsing until the boxes are
            // filled again.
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

        private void btnBasicSettingDefault_Click(object sender, RoutedEventArgs e)
        {
            cboAddrType.SelectedIndex = 0;
            // These are only example values for the form; nothing is sent until Set is pressed.
            txtIPByte0.Text = "192";
            txtIPByte1.Text = "168";
            txtIPByte2.Text = "0";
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

        private void btnIsLearnOK_Click(object sender, RoutedEventArgs e)
        {
            UInt16 pusIrLrnStatus = 0;
            int rtn = 0;

            // The status comes back through the ref argument, and only 0x01 is reported as OK. The
            // return code goes to its own box, so a failed call can be told apart from a not-OK
            // status.
            rtn = GALTARIA_Class2.IR_MUDP_IsIRLearnOK(socketUDPHandle, ref pusIrLrnStatus, int.Parse(txtRecvTout.Text));
            txtIsLrnOKRtn.Text = rtn.ToString();
            MessageBox.Show("Is IR-Learning OK? => " + (pusIrLrnStatus == 0x01 ? "OK" : "Not OK"), "Is IR learning OK?");
        }

        private void btnEmitIRCmdUDP_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            // The command number is index+1, and the channel comes from IROutputChArr, so choosing
            // "1 + 2" sends 3.
            rtn = GALTARIA_Class2.IR_MUDP_EmitIrSignal(socketUDPHandle, (UInt16)(cboIRCmdNo.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);
        }

        private void btnGetIRCmdAfterLrn_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            // Uses the same command-number combo as the emit and run buttons.
            rtn = GALTARIA_Class2.IR_MUDP_GetIRCmdAfterLearn(socketUDPHandle, (UInt16)(cboIRCmdNo.SelectedIndex + 1));
        }

        private void btnRunCmd_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            // Takes the same arguments as the emit handler but calls RunCommand.
            rtn = GALTARIA_Class2.IR_MUDP_RunCommand(socketUDPHandle, (UInt16)(cboIRCmdNo.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);
      }

        UInt16 swap_16bit(UInt16 usVar)
        {
            // Exchanges the two bytes of the word, so 0x1234 becomes 0x3412.
            usVar = (UInt16)((((usVar >> 8) & 0x00ff)) | (((usVar << 8) & 0xff00)));

            return usVar;
        }

        private void btnGetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // Thirteen words (device qty, total cmd qty, eleven per-device qtys) are exchanged.
            UInt16 modIndex = 0x21;
            UInt16[] dataArr;
            UInt16[] dataArrEnd;

            dataArr = new ushort[13];
            dataArrEnd = new ushort[13];
            Byte[] dataArrByte;
            int nDataByte = dataArr.Length * 2;

            // The library fills dataArr, and its length of 13 is passed as the word count.
            rtn = GALTARIA_Class2.IR_MUDP_GetIRCmdSummary(socketUDPHandle, modIndex, dataArr, (ushort)dataArr.Length);

            dataArrByte = new byte[nDataByte];
            for (int i = 0; i < dataArr.Length; i++)
            {
                // Swapping before the block copy makes each word land high byte first on a
                // little-endian machine, so the hex text reads in the word's natural order. For
                // example, 0x0003 shows as 00-03.
                dataArrEnd[i] = swap_16bit(dataArr[i]);
            }

            // Copy from "dataArrEnd" to "dataArrByte"
            // Block copy
            Buffer.BlockCopy(dataArrEnd, 0, dataArrByte, 0, nDataByte);
            txtGetIRCmdSummaryRtn.Text = rtn.ToString();
            // Shows all 26 bytes as dash-separated hex pairs, with rtn in its own box.
            txtGetIRCmdSummary.Text = BitConverter.ToString(dataArrByte);
        }

        private void btnSetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 0x21;
            // All 13 entries are overwritten below, so these starting values never reach the call.
            UInt16[] dataArr = new ushort[] { 3, 48, 15, 17, 16, 0xAA, 0xBB, 0xCC, 0, 0, 0, 0, 0 };

            // byte.Parse limits each count to 0..255 and throws on larger text, while the buffer
            // setter further down accepts up to 65535.
            dataArr[0] = byte.Parse(txtDeviceQty.Text);
            dataArr[1] = byte.Parse(txtIRCmdQtyTotal.Text);
            dataArr[2] = byte.Parse(txtIRCmdQtyDevice1.Text);
            dataArr[3] = byte.Parse(txtIRCmdQtyDevice2.Text);
            dataArr[4] = byte.Parse(txtIRCmdQtyDevice3.Text);
            dataArr[5] = byte.Parse(txtIRCmdQtyDevice4.Text);
            dataArr[6] = byte.Parse(txtIRCmdQtyDevice5.Text);
            dataArr[7] = byte.Parse(txtIRCmdQtyDevice6.Text);
            dataArr[8] = byte.Parse(txtIRCmdQtyDevice7.Text);
            dataArr[9] = byte.Parse(txtIRCmdQtyDevice8.Text);
            dataArr[10] = byte.Parse(txtIRCmdQtyDevice9.Text);
            dataArr[11] = byte.Parse(txtIRCmdQtyDevice10.Text);
            dataArr[12] = byte.Parse(txtIRCmdQtyDevice11.Text);

            rtn = GALTARIA_Class2.IR_MUDP_SetIRCmdSummary1(socketUDPHandle, modIndex, dataArr, (ushort)dataArr.Length);
            txtSetIRCmdSummaryRtn.Text = rtn.ToString();

            // Only words 0..7 are listed, each as at least two hex digits; words 8..12 are not
            // shown.
            MessageBox.Show("a[0]=" + dataArr[0].ToString("X2") + "\n" +
                            "a[1]=" + dataArr[1].ToString("X2") + "\n" +
                            "a[2]=" + dataArr[2].ToString("X2") + "\n" +
                            "a[3]=" + dataArr[3].ToString("X2") + "\n" +
                            "a[4]=" + dataArr[4].ToString("X2") + "\n" +
                            "a[5]=" + dataArr[5].ToString("X2") + "\n" +
                            "a[6]=" + dataArr[6].ToString("X2") + "\n" +
                            "a[7]=" + dataArr[7].ToString("X2"));
        }

        private void btnGetIRCmdSummaryBuff_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            UInt16 modIndex = 0x21;
            UInt16[] dataArr = new UInt16[13];
            string outputStr = string.Empty;

            // Reads the 13 summary words by module index, with no socket handle and no byte swap,
            // so each word prints directly as four hex digits.
            rtn = GALTARIA_Class2.IR_GetIRCmdSummaryBuffer(modIndex, dataArr, (ushort)(dataArr.Length));
            for (int i = 0; i < dataArr.Length; i++)
            {
                outputStr += (dataArr[i].ToString("X4") + " ");
            }
            MessageBox.Show(outputStr, "Get dataArr");
        }

        private void btnSetIRCmdSummaryBuff_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;

            UInt16 modIndex = 0x21;
            UInt16[] dataArr = new UInt16[13];
            string outputStr = string.Empty;

            // Uses the same 13-word order as the UDP setter, but UInt16.Parse allows values up to
            // 65535.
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

            // The message that follows lists the values that were passed in, not anything read
            // back.
            rtn = GALTARIA_Class2.IR_SetIRCmdSummaryBuffer(modIndex, dataArr, (ushort)(dataArr.Length));
            for (int i = 0; i < dataArr.Length; i++)
            {
                outputStr += (dataArr[i].ToString("X4")+" ");
            }
            MessageBox.Show(outputStr,"Set dataArr");
        }

        private void btnChkModuleName_Click(object sender, RoutedEventArgs e)
        {
            UInt16 usRegVal = 0x00;
            // The register value arrives through the ref argument and is shown with a "0x" prefix.
            // rtn is not displayed.
            int rtn = GALTARIA_Class2.IR_MUDP_ChkModuleName(socketUDPHandle, ref usRegVal);
            txtModuleIndex.Text = "0x" + usRegVal.ToString("X2");
        }

        private void cboIrCmdNameArr_DropDownClosed(object sender, EventArgs e)
        {
            int rtn1 = 0;

            // The command number is index+1. Only IR_E_IRCMD_DATA_EXIST turns the indicator red;
            // every other return, including error codes, shows white.
            rtn1 = GALTARIA_Class2.IR_ChkIrDataExistInBuffer((UInt16)(cboIrCmdNameArr.SelectedIndex + 1));
            if (rtn1 == GALTARIA_Class2.IR_E_IRCMD_DATA_EXIST)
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
            int rtn1 = 0;

            // Repeats the drop-down check so the indicator also updates whenever the selection
            // changes.
            rtn1 = GALTARIA_Class2.IR_ChkIrDataExistInBuffer((UInt16)(cboIrCmdNameArr.SelectedIndex + 1));
            if (rtn1 == GALTARIA_Class2.IR_E_IRCMD_DATA_EXIST)
            {
                Rect1.Fill = new SolidColorBrush(Colors.Red);
            }
            else
            {
                Rect1.Fill = new SolidColorBrush(Colors.White);
            }
        }

        private void btnClearOneIRDataInLib_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            UInt16 modIndex = 0x21;

            // 0x21 is the same module index the summary calls pass.
            rtn = GALTARIA_Class2.IR_ClearOneIRLrnDataInAPI((UInt16)(cboIrCmdNameArr.SelectedIndex + 1), modIndex);
            // A non-OK result is reported, but the indicator is refreshed in either case.
            if (rtn != GALTARIA_Class2.IR_E_OK)
            {
                MessageBox.Show("IR_ClearOneIRLrnDataInAPI() return error code = " + rtn.ToString(),"IR_ClearOneIRLrnDataInAPI Error");
            }
            // Reuses the drop-down handler to repaint the indicator for the command that was just
            // cleared.
            cboIrCmdNameArr_DropDownClosed(sender, e);
        }

        private void btnGetIrDevCmdNameInBuffer_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            byte[] bIrDevName = new byte[100];
            byte[] bIrCmdName = new byte[100];
            UInt16 usGetIrDevNameLen = 0;
            UInt16 usGetIrCmdNameLen = 0;

            // Both lengths come back through ref arguments, and only that many bytes are decoded
            // as UTF-8. Any unused part of the 100-byte buffers is ignored.
            rtn = GALTARIA_Class2.IR_GetIrDevCmdNameInBuffer((UInt16)(cboIRCmdNo2.SelectedIndex + 1), bIrDevName, (UInt16)(bIrDevName.Length), ref usGetIrDevNameLen, bIrCmdName, (UInt16)(bIrCmdName.Length), ref usGetIrCmdNameLen);
            txtIRDevNameGet.Text = Encoding.UTF8.GetString(bIrDevName, 0, usGetIrDevNameLen);
            txtIRCmdNameGet.Text = Encoding.UTF8.GetString(bIrCmdName, 0, usGetIrCmdNameLen);
        }

        private void btnSetIrDevCmdNameInBuffer_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            byte[] bIrDevName;
            byte[] bIrCmdName;

            // The lengths passed are byte counts, not character counts: "空調" is 2 characters but 6
            // UTF-8 bytes.
            bIrDevName = Encoding.UTF8.GetBytes(txtIRDevNameSet.Text);
            bIrCmdName = Encoding.UTF8.GetBytes(txtIRCmdNameSet.Text);

            rtn = GALTARIA_Class2.IR_SetIrDevCmdNameInBuffer((UInt16)(cboIRCmdNo2.SelectedIndex + 1), bIrDevName, (UInt16)(bIrDevName.Length), bIrCmdName, (UInt16)(bIrCmdName.Length));
        }

        private void btnDLOneIRDataToModule_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // Non-numeric text here throws before any transfer starts.
            int qty = int.Parse(txtIRCmdQtyCurr.Text);

            // Transfers commands 1..qty in order and stops at the first failure, which is
            // reported instead of the finish message. A qty of 0 or less transfers nothing.
            for (int i = 0; i < qty; ++i)
            {
                rtn = GALTARIA_Class2.IR_MUDP_DLOneIRDataToModule(socketUDPHandle, (UInt16)(i + 1));
                if (rtn != GALTARIA_Class2.IR_E_OK)
                {
                    MessageBox.Show("Failed to download IR cmds", "Download Error");
                    return;
                }
            }
            MessageBox.Show("Download-Process Finished","OK");
        }

        private void btnLDOneIRDataToAPI_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0;
            // Mirrors the download loop in the other direction: it handles commands 1..qty and
            // stops at the first code other than IR_E_OK.
            int qty = int.Parse(txtIRCmdQtyCurr.Text);

            for (int i = 0; i < qty; ++i)
            {
                rtn = GALTARIA_Class2.IR_MUDP_LDOneIRDataToAPI(socketUDPHandle, (UInt16)(i + 1));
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
            int rtn1;

            // The path is passed exactly as typed, and only the return code is shown.
            rtn1 = GALTARIA_Class2.IR_SaveIRCmdsToFile(txtFilePath.Text);
            txtSaveIRCmdToFileRtn.Text = rtn1.ToString();
        }

        private void btnLoadIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            int rtn1;

            // Reads from the same path box as the save button, and again only the return code is
            // shown.
            rtn1 = GALTARIA_Class2.IR_LoadIRCmdsFromFile(txtFilePath.Text);
            txtLoadIRCmdToFileRtn.Text = rtn1.ToString();
        }
    }
}
