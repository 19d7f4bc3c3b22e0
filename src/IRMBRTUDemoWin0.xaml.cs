/*
 * Drives an infrared learning module over a serial port through the static functions of
 * GaltaRiaCharpLib, with one click handler per step of the window. The operator opens a COM port
 * first, which stores the port number and Modbus Net ID in _comPortNo and _mbID; every later
 * module call reuses these two fields. In the library, a 13-word command summary (device count,
 * total command count, eleven per-device counts) and a name buffer keyed by 1-based command number
 * feed the command lists, learning and emitting. IrCmdSummaryArr and IrCmdCurrTotalCmd mirror that
 * summary, and the device list, the refresh and the background download and load loops read them.
 * Commands move between library and module one number at a time on worker threads, and the library
 * buffer can be saved to or loaded from a file.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using GaltaRiaCharpLib = WelraRex.GALTARIA_Class2; // This declaration is necessary for calling IR learning library function(s).

namespace WelraRex
{
	/// <summary>
	/// Interaction logic for IRMBRTUDemoWin0.xaml
	/// </summary>
	public partial class IRMBRTUDemoWin0 : Window
	{
		public IRMBRTUDemoWin0()
		{
			// Builds the controls declared in the XAML. Every handler below reads or writes these
			// named controls, so nothing here can run before this call.
			this.InitializeComponent();

			// Insert code required on object creation below this point.
		}

		#region for UI Create

		/// <summary>
		/// Eleven slots, one per device count the summary holds in entries 2 to 12. Only the first
		/// three are filled at load; the rest stay null and show as number-only list entries.
		/// </summary>
		private string[] deviceNameArr = new string[11];                    // for UI Create
		/// <summary>
		/// 512 slots, one per command number 1 to 512 offered in the command-number lists. Only the
		/// first six are filled at load, one for each command in the seeded summary.
		/// </summary>
		private string[] cmdNameArr = new string[512];                      // for UI Create

		/// <summary>
		/// Runs once the window has loaded. It fills every combo box, seeds the library's summary
		/// and name buffers with a three-device, six-command sample, and sets the data indicator to
		/// white.
		/// </summary>
		private void IRMBRTUDemoWin0_Loaded(object sender, RoutedEventArgs e)
		{
			this.Height = 600;

            #region UI Creation
            cboCOMPort.Items.Clear();
            // Entries COM1 to COM32, so SelectedIndex + 1 is the port number that the open, status
            // and check handlers pass to the library.
            for (int i = 0; i < 32; i++)
            {
                cboCOMPort.Items.Add("COM" + (i + 1));
            }
            // Index 5 is COM6, the same port that _comPortNo starts with.
            cboCOMPort.SelectedIndex = 5;

            cboBaudRate.Items.Clear();
            cboBaudRate.Items.Add("9600");
            cboBaudRate.Items.Add("19200");
            cboBaudRate.Items.Add("38400");
            cboBaudRate.Items.Add("57600");
            cboBaudRate.Items.Add("115200");
            // Index 4 is 115200, matching the starting _baudRateIndex of 10 that the open handler
            // assigns for this entry.
            cboBaudRate.SelectedIndex = 4;

            // From page 8.
            // For an operator's convenience, new settings START.
            cboBaudRate_GS.Items.Add("9600");
            cboBaudRate_GS.Items.Add("19200");
            cboBaudRate_GS.Items.Add("38400");
            cboBaudRate_GS.Items.Add("57600");
            cboBaudRate_GS.Items.Add("115200");
            cboBaudRate_GS.SelectedIndex = 4;

            cboDataBits.Items.Clear();
            cboDataBits.Items.Add("8");
            cboDataBits.SelectedIndex = 0;

            cboDataBits_GS.Items.Clear();
            cboDataBits_GS.Items.Add("8");
            cboDataBits_GS.SelectedIndex = 0;

            cboParity.Items.Clear();
            cboParity.Items.Add("None");
            cboParity.Items.Add("Odd");
            cboParity.Items.Add("Even");
            cboParity.SelectedIndex = 0;

            cboParity_GS.Items.Clear();
            cboParity_GS.Items.Add("None");
            cboParity_GS.Items.Add("Odd");
            cboParity_GS.Items.Add("Even");
            cboParity_GS.SelectedIndex = 0;

            cboStopBits.Items.Clear();
            cboStopBits.Items.Add("1");
            cboStopBits.Items.Add("2");
            cboStopBits.SelectedIndex = 0;

            cboStopBits_GS.Items.Clear();
            cboStopBits_GS.Items.Add("1");
            cboStopBits_GS.Items.Add("2");
            cboStopBits_GS.SelectedIndex = 0;
            // For an operator's convenience, new settings END.

            cboMBNetID2.Items.Clear();
            cboMBNetID2_GS.Items.Clear();
            // Net IDs 1 to 247 in order, so SelectedIndex equals ID minus 1. The get-settings
            // handler depends on this when it maps a returned ID back to an index, and the
            // defaults button depends on it when it selects ID 1.
            for (int i = 1; i < 248; i++ )
            {
                cboMBNetID2.Items.Add(i.ToString());
                cboMBNetID2_GS.Items.Add(i.ToString());
            }
            cboMBNetID2.SelectedIndex = 0;
            cboMBNetID2_GS.SelectedIndex = 0;

			cboWriteAction.Items.Clear();
			cboWriteAction.Items.Add("Set Permanently");
			cboWriteAction.Items.Add("Set Temporarily");
			cboWriteAction.SelectedIndex = 1 ;      // For safety

            cboIRCmdNo.Items.Clear();
            cboIRCmdNo2.Items.Clear();
            // Command numbers 1 to 512, so SelectedIndex + 1 is the number passed to the library
            // for emitting or for the name buffer.
            for (int i = 1; i < 513; i++ )
            {
                cboIRCmdNo.Items.Add(i.ToString());
                cboIRCmdNo2.Items.Add(i.ToString());
            }
            cboIRCmdNo.SelectedIndex = 0;
            cboIRCmdNo2.SelectedIndex = 0;

            cboIROutputCh.Items.Clear();
            for (int i = 1; i < 7; i++)
            {
                cboIROutputCh.Items.Add(i.ToString());
            }
            // The seventh entry selects all six channels together. Index 6 picks 0x3f from
            // IROutputChArr, the OR of the six single-channel bits.
            cboIROutputCh.Items.Add("1+2+3+4+5+6");
            cboIROutputCh.SelectedIndex = 0;

            cboIROutputCh2.Items.Clear();
            cboIROutputCh2.Items.Add("1");
            cboIROutputCh2.Items.Add("2");
            cboIROutputCh2.Items.Add("1 + 2");
            cboIROutputCh2.SelectedIndex = 0;


            deviceNameArr[0] = "TV";
            deviceNameArr[1] = "Audio";
            deviceNameArr[2] = "A/C";

            cboDeviceName.Items.Clear();
            for (int i = 0; i < deviceNameArr.Length; i++)
            {
                // Concatenating a null array slot gives an empty string, so devices 4 to 11 appear
                // as "4_" through "11_".
                cboDeviceName.Items.Add((i + 1).ToString() + "_" + deviceNameArr[i]);
            }
            cboDeviceName.SelectedIndex = 0;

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


            #region // Create init IR Cmd summary buffer
            // The same module index, 33, is passed to every summary call in this window.
            ushort modIndex = 33;
            ushort[] dataArr = new ushort[13];

            // The chained assignments keep IrCmdSummaryArr in step with the buffer sent to the
            // library, so the device drop-down can compute command offsets before any summary is
            // read back. Entry 0 is the device count, entry 1 the total (6 = 1 + 2 + 3), and
            // entries 2 to 4 the per-device counts.
            IrCmdSummaryArr[0] = dataArr[0] = 3;
            IrCmdSummaryArr[1] = dataArr[1] = 6;
            IrCmdSummaryArr[2] = dataArr[2] = 1;
            IrCmdSummaryArr[3] = dataArr[3] = 2;
            IrCmdSummaryArr[4] = dataArr[4] = 3;

            // Sends all 13 words. Entries 5 to 12 are still 0, meaning devices 4 to 11 have no
            // commands.
            GaltaRiaCharpLib.IR_SetIRCmdSummaryBuffer(modIndex, dataArr, (ushort)dataArr.Length);


            // Names the commands in number order by device. Device 0 gets command 1, device 1 gets
            // commands 2 and 3, and device 2 gets commands 4 to 6. Each case offsets into
            // cmdNameArr by the counts of the devices before it.
            for (int i = 0; i < dataArr[0]; i++ )
            {
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < dataArr[2]; j++)
                        {
                            byte[] DevNameBuf = Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            byte[] CmdNameBuf = Encoding.UTF8.GetBytes(cmdNameArr[j]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + 1), DevNameBuf, (ushort)DevNameBuf.Length, CmdNameBuf, (ushort)CmdNameBuf.Length);
                        }
                        break;
                    case 1:
                        for (int j = 0; j < dataArr[3]; j++)
                        {
                            byte[] DevNameBuf = Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            // For device 1, j runs 0 to 1. It reads cmdNameArr[1] and [2] ("Vol+",
                            // "Vol-") and stores them as command numbers 2 and 3, because
                            // dataArr[2] is 1.
                            byte[] CmdNameBuf = Encoding.UTF8.GetBytes(cmdNameArr[j + dataArr[2]]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + dataArr[2] + 1), DevNameBuf, (ushort)DevNameBuf.Length, CmdNameBuf, (ushort)CmdNameBuf.Length);
                        }
                        break;
                    case 2:
                        for (int j = 0; j < dataArr[4]; j++)
                        {
                            byte[] DevNameBuf = Encoding.UTF8.GetBytes(deviceNameArr[i]);
                            // For device 2, the offset is 1 + 2 = 3, so j = 0 to 2 reads
                            // cmdNameArr[3..5] and stores them as command numbers 4 to 6.
                            byte[] CmdNameBuf = Encoding.UTF8.GetBytes(cmdNameArr[j + dataArr[2] + dataArr[3]]);
                            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(j + dataArr[2] + dataArr[3] + 1), DevNameBuf, (ushort)DevNameBuf.Length, CmdNameBuf, (ushort)CmdNameBuf.Length);
                        }
                        break;
                    default:
                        break;
                }
            }
            #endregion

            // White means the selected command has no learned data; the data-check handlers turn
            // the indicator red when data exists.
            this.Rect1.Fill = new SolidColorBrush(Colors.White);
            #endregion
        }
        #endregion


        #region Step 1

        /// <summary>
        /// Connection parameters shared by the handlers below. _comPortNo and _mbID address every
        /// module call; the others are set just before IR_OpenCom or IR_SetBasicSetting reads them.
        /// The starting values match the load-time combo selections.
        /// </summary>
        private byte _comPortNo = 6;
        /// <summary>
        /// Library baud codes: 6 = 9600, 7 = 19200, 8 = 38400, 9 = 57600, 10 = 115200, following
        /// the switch statements below.
        /// </summary>
        private byte _baudRateIndex = 10;
        private byte _databits = 8;
        /// <summary>
        /// 0 = None, 1 = Odd, 2 = Even.
        /// </summary>
        private byte _parity;
        /// <summary>
        /// 1 or 2 stop bits once assigned. The field holds 0 until the open or set handler runs.
        /// </summary>
        private byte _stopbitsIndex;
        private byte _mbID = 1;

        /// <summary>
        /// Page 11, 12, 13
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetAPIVer_Click(object sender, RoutedEventArgs e)
        {
            uint Ret = 0;

            // Call library function
            Ret = GaltaRiaCharpLib.IR_GetAPIVersion();

            string Ver1, Ver2, Ver3, Ver4;
            Ver1 = (((Ret >> 24) & 0xFF)).ToString();
            Ver2 = (((Ret >> 16) & 0xFF)).ToString();
            Ver3 = (((Ret >> 8) & 0xFF)).ToString();
            Ver4 = (((Ret >> 0) & 0xFF)).ToString();
            txtAPIVer.Text = Ver1 + "." + Ver2 + "." + Ver3 + "." + Ver4;
        }

        private void btnGetAPIDate_Click(object sender, RoutedEventArgs e)
        {
            uint Ret = 0;

            // Call library function
            Ret = GaltaRiaCharpLib.IR_GetAPIDate();

            string Year;
            string Month;
            string Date;
            // The upper 16 bits are taken whole as the year; month and day are single bytes. None
            // of the parts is zero-padded, so a month of 3 shows as "3", not "03".
            Year = (Ret >> 16).ToString();
            Month = (((Ret >> 8) & 0xFF)).ToString();
            Date = (((Ret >> 0) & 0xFF)).ToString();

            txtAPIDate.Text = Year + "-" + Month + "-" + Date;
        }

        private void btnGetComPortStatus_Click(object sender, RoutedEventArgs e)
        {
            int comStatus = 0;

            // Call library function.
            comStatus = GaltaRiaCharpLib.IR_GetComPortStatus((byte)(cboCOMPort.SelectedIndex + 1));

            // Any return code other than the available code, whatever its meaning, is shown as
            // "Error".
            if (comStatus == GaltaRiaCharpLib.IR_E_COM_STATUS_AVAIL)
            {
                txtGetComPortStatus.Text = "Available";
            }
            else
            {
                txtGetComPortStatus.Text = "Error";
            }
        }


        private void btnOpenCOM_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen. Returning here leaves _comPortNo and the
            // other fields unchanged.
            if (cboCOMPort.SelectedIndex < 0)
            {
                MessageBox.Show("No COM Port");
                return;
            }
            _comPortNo = (byte)(cboCOMPort.SelectedIndex + 1);

            int selectIndex = cboBaudRate.SelectedIndex;
            // Turns the list position into the library's baud code. A missing selection falls
            // through to the default and opens at 115200.
            switch (selectIndex)
            {
                case 0: // 9600
                    _baudRateIndex = 6;
                    break;
                case 1: // 19200
                    _baudRateIndex = 7;
                    break;
                case 2: // 38400
                    _baudRateIndex = 8;
                    break;
                case 3: // 57600
                    _baudRateIndex = 9;
                    break;
                case 4: // 115200
                    _baudRateIndex = 10;
                    break;
                default:
                    _baudRateIndex = 10;    // For an operator's convenience, this app will force the COM port to be opened under 115200 bps.
                    break;
            }

            // Both branches give 8, the only entry in the list.
            int selectIndex2 = cboDataBits.SelectedIndex;
            if (selectIndex2 == 0)
            {
                _databits = 8;
            }
            else
            {
                _databits = 8;
            }

            int selectIndex3 = cboParity.SelectedIndex;
            switch (selectIndex3)
            {
                case 0:     // None
                    _parity = 0;
                    break;
                case 1:     // Odd
                    _parity = 1;
                    break;
                case 2:     // Even
                    _parity = 2;
                    break;
                default:
                    _parity = 0;
                    break;
            }

            int selectIndex4 = cboStopBits.SelectedIndex;
            switch (selectIndex4)
            {
                case 0:     // 1 bit
                    _stopbitsIndex = 1;
                    break;
                case 1:     // 2 bits
                    _stopbitsIndex = 2;
                    break;
                default:
                    _stopbitsIndex = 1;
                    break;
            }

            // The ID comes from the displayed text, which the list limits to 1 to 247. It is
            // stored before the port is opened, so it is kept even if the open below fails.
            _mbID = Byte.Parse(cboMBNetID2.Text);

            //======================================================
            int err = 0;

            // Call library function
            err = GaltaRiaCharpLib.IR_OpenCom(_comPortNo, _baudRateIndex, _databits, _parity, _stopbitsIndex);

            // The raw return code is shown whether or not the open succeeded.
            txtOpenCOMRtn.Text = err.ToString();

            // Only a positive code counts as failure. On any other value the open button is
            // disabled, so the same port cannot be opened again until the close handler re-enables
            // it.
            if (err > 0)
            {
                MessageBox.Show("Open COM error. Error code = " + err.ToString(), "Error");
                btnOpenCOM.IsEnabled = true;
            }
            else
            {
                btnOpenCOM.IsEnabled = false;
            }
        }


        private void btnCloseCOM_Click(object sender, RoutedEventArgs e)
        {
            int err;

            // Call library function.
            err = GaltaRiaCharpLib.IR_CloseCom(_comPortNo);

            txtCloseCOMRtn.Text = err.ToString();

            btnOpenCOM.IsEnabled = true;
        }

        private void btnChkModuleName_Click(object sender, RoutedEventArgs e)
        {
            ushort moduleIndex = 0;
            int err = 0;

            // Re-reads the Net ID so a module at a different ID can be checked without reopening
            // the port.
            _mbID = Byte.Parse(cboMBNetID2.Text);

            // If the library leaves moduleIndex at 0, or returns a code other than the two below,
            // the name box is cleared.
            err = GaltaRiaCharpLib.IR_ChkModuleName(_comPortNo, _mbID, ref moduleIndex);

            txtOpenComChkRtn.Text = err.ToString();

            if (moduleIndex == 0x01)
            {
                txtModuleIndex.Text = "IR-210";
            }
            else if (moduleIndex == 0x11)
            {
                txtModuleIndex.Text = "IR-712A";
            }
            else
            {
                txtModuleIndex.Text = "";
            }
        }

        private void btnGetInterfaces_Click(object sender, RoutedEventArgs e)
        {
            int NICNum = 0;
            // The description comes back in this 133-byte buffer; only the first bufRealLen bytes
            // are decoded.
            byte[] buf = new byte[133];
            int bufRealLen = 0;
            uint ipAddr = 0;
            // Gets the interface count first, then asks about each interface by index, 0 to NICNum
            // - 1. With a count of 0 only the count dialog appears.
            GaltaRiaCharpLib.IR_ChkNIC(ref NICNum);
            MessageBox.Show("Number of NICs = " + NICNum.ToString(), "Check NIC");

            for (int i = 0; i < NICNum; i++)
            {
                GaltaRiaCharpLib.IR_GetNICInfo((byte)i, buf, buf.Length, ref bufRealLen, ref ipAddr);

                // Each shift followed by a byte cast keeps one octet, most significant first, so
                // the dotted form reads in the same order as the hex value shown before it.
                Byte ipAddress_1 = (Byte)(ipAddr >> 24) ;
                Byte ipAddress_2 = (Byte)(ipAddr >> 16);
                Byte ipAddress_3 = (Byte)(ipAddr >> 8);
                Byte ipAddress_4 = (Byte)(ipAddr);
                // The string is built by concatenation, and String.Format fills only the {0}
                // placeholder with the ASCII description.
                string strRspData = String.Format("NIC IPAddr = 0x" + ipAddr.ToString("X") + " := "
                            + ipAddress_1.ToString() + "."
                            + ipAddress_2.ToString() + "."
                            + ipAddress_3.ToString() + "."
                            + ipAddress_4.ToString()
                            + "\nNIC Description = {0}", Encoding.ASCII.GetString(buf, 0, bufRealLen));

                MessageBox.Show(strRspData, "Check NIC Result");
            }
        }
        #endregion

        #region Step 3

        private void btnMRTUGetBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            int err = 0;

            // The library fills this structure through the ref parameter. Its fields are read only
            // when the call returns IR_E_OK.
            GaltaRiaCharpLib.BasicSetParams basicSetParams = new GaltaRiaCharpLib.BasicSetParams();

            // Call library function.
            err = GaltaRiaCharpLib.IR_GetBasicSetting(_comPortNo, _mbID, ref basicSetParams);
            txtGetBasicSet.Text = err.ToString();

            #region Set the values of UI according to the returned ones.
            if (err == GaltaRiaCharpLib.IR_E_OK)
            {
                // Maps baud codes 6 to 10 back to list positions. Any other code leaves the
                // current selection unchanged, and so do the data, parity and stop switches for
                // unknown values.
                switch (basicSetParams.ucBaudrateIndex)
                {
                    case 6:     // 9600 bps
                        cboBaudRate_GS.SelectedIndex = 0;
                        break;
                    case 7:     // 19200 bps
                        cboBaudRate_GS.SelectedIndex = 1;
                        break;
                    case 8:     // 38400 bps
                        cboBaudRate_GS.SelectedIndex = 2;
                        break;
                    case 9:     // 57600 bps
                        cboBaudRate_GS.SelectedIndex = 3;
                        break;
                    case 10:    // 115200 bps
                        cboBaudRate_GS.SelectedIndex = 4;
                        break;
                }
                switch (basicSetParams.ucData)
                {
                    case 8:
                        cboDataBits_GS.SelectedIndex = 0;
                        break;
                }
                switch (basicSetParams.ucParity)
                {
                    case 0:
                        cboParity_GS.SelectedIndex = 0;      // None
                        break;
                    case 1:
                        cboParity_GS.SelectedIndex = 1;      // Odd
                        break;
                    case 2:
                        cboParity_GS.SelectedIndex = 2;      // Even
                        break;
                }
                switch (basicSetParams.ucStop)
                {
                    case 1:
                        cboStopBits_GS.SelectedIndex = 0;  // 1 Bit
                        break;
                    case 2:
                        cboStopBits_GS.SelectedIndex = 1;  // 2 Bits
                        break;
                }


                // Relies on the Net ID list holding IDs 1 to 247 in order. ID 1 selects index 0,
                // and an ID of 0 gives -1, which clears the selection.
                cboMBNetID2_GS.SelectedIndex = basicSetParams.ucNetID - 1;
                txtMBRespDelayTime.Text = basicSetParams.usMBRespDlyT.ToString();

                txtGapTime.Text = basicSetParams.usGapTime.ToString();

                MessageBox.Show("Get Basic Settings OK", "OK");
            }
            else
            {
                MessageBox.Show("Error in IR_GetBasicSetting()", "Fail");
            }
            #endregion
        }

        private void btnMRTUSetBasicSettings_Click(object sender, RoutedEventArgs e)
        {
            int err = 0;

            #region Conduct Settings confirmation as well as error handling.
            // Is "Set Options" combobox unselected?
            if (cboWriteAction.SelectedIndex == -1)
            {
                MessageBox.Show("Please select \"Set Options\" combobox first!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            #endregion

            GaltaRiaCharpLib.BasicSetParams basicSetParams = new GaltaRiaCharpLib.BasicSetParams();

            // Same mapping as the open handler, but it reads the settings combos and writes the
            // same shared fields. This does not affect the port that is already open.
            int selectIndex = cboBaudRate_GS.SelectedIndex;
            switch (selectIndex)
            {
                case 0: // 9600
                    _baudRateIndex = 6;
                    break;
                case 1: // 19200
                    _baudRateIndex = 7;
                    break;
                case 2: // 38400
                    _baudRateIndex = 8;
                    break;
                case 3: // 57600
                    _baudRateIndex = 9;
                    break;
                case 4: // 115200
                    _baudRateIndex = 10;
                    break;
                default:
                    _baudRateIndex = 10;    // For an operator's convenience, this app will force the COM port to be opened under 115200 bps.
                    break;
            }

            // Both branches give 8, the only entry in the list.
            int selectIndex2 = cboDataBits_GS.SelectedIndex;
            if (selectIndex2 == 0)
            {
                _databits = 8;
            }
            else
            {
                _databits = 8;
            }

            int selectIndex3 = cboParity_GS.SelectedIndex;
            switch (selectIndex3)
            {
                case 0:     // None
                    _parity = 0;
                    break;
                case 1:     // Odd
                    _parity = 1;
                    break;
                case 2:     // Even
                    _parity = 2;
                    break;
                default:
                    _parity = 0;
                    break;
            }

            int selectIndex4 = cboStopBits_GS.SelectedIndex;
            switch (selectIndex4)
            {
                case 0:     // 1 bit
                    _stopbitsIndex = 1;
                    break;
                case 1:     // 2 bits
                    _stopbitsIndex = 2;
                    break;
                default:
                    _stopbitsIndex = 1;
                    break;
            }

            // The Net ID to set goes into the new settings only; the request is still addressed to
            // the module's current ID, _mbID.
            byte newNetID = Byte.Parse(cboMBNetID2_GS.Text);


            basicSetParams.ucBaudrateIndex = _baudRateIndex;
            basicSetParams.ucData = _databits;
            basicSetParams.ucParity = _parity;
            basicSetParams.ucStop = _stopbitsIndex;
            // UInt16.Parse throws on empty or non-numeric text or values above 65535, so bad input
            // stops the handler before any module call.
            basicSetParams.usGapTime = UInt16.Parse(txtGapTime.Text);
            basicSetParams.ucNetID = newNetID;
            basicSetParams.usMBRespDlyT = UInt16.Parse(txtMBRespDelayTime.Text);

            // Call library function.
            err = GaltaRiaCharpLib.IR_SetBasicSetting(_comPortNo, _mbID, basicSetParams);
            // The request goes to the current _mbID. After a successful write, the new Net ID and
            // serial settings apply once the port is reopened, as the message says.
            txtSetBasicSet.Text = err.ToString();

            if (err == GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Set OK!\n Please close COM and open COM in new Settings!!!", "OK");
            }
            else
            {
                MessageBox.Show("Set error", "Error");
            }
        }

        /// <summary>
        /// For an operator's convenience.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBasicSettingDefault_Click(object sender, RoutedEventArgs e)
        {
            // Restores the same selections the load handler makes: 115200, 8 data bits, no parity,
            // 1 stop bit and Net ID 1.
            cboBaudRate_GS.SelectedIndex = 4;
            cboParity_GS.SelectedIndex = 0;
            cboDataBits_GS.SelectedIndex = 0;
            cboStopBits_GS.SelectedIndex = 0;

            cboMBNetID2_GS.SelectedIndex = 0;

            // Written as text because the set handler parses both boxes before sending them.
            txtMBRespDelayTime.Text = "3";
            txtGapTime.Text = "72";
        }
        #endregion

        #region Step 3-4
        /// <summary>
        /// Use this function to reset this module to factory default. All the previous IR commands will NOT be erased.(Page 9)
        /// 
        /// Error code
        /// 2	Err_3TimeMode
        /// 38	Err_COM
        /// 39	Err_13_ClearFail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnResetModule_Click(object sender, RoutedEventArgs e)
        {
            int ret = 0;
            // Only the port number is passed, not a Net ID.
            ret = GaltaRiaCharpLib.IR_ResetIRModule(_comPortNo);

            // Only three codes are shown. Any other return value leaves the text box as it was.
            switch (ret)
            {
                case GaltaRiaCharpLib.IR_E_RESET_OK:
                    txtResetModuleRtn.Text = "Reset communication settings to default temporarily.";
                    break;
                case GaltaRiaCharpLib.IR_E_RESET_COM_ERR:
                    txtResetModuleRtn.Text = "COM Error.";
                    break;
                case GaltaRiaCharpLib.IR_E_RESET_MODULE_FAIL:
                    txtResetModuleRtn.Text = "Reset Failed.";
                    break;
            }
        }
        #endregion

        #region Step 4

        private int[] irCmdQtyInDevice = {1,2,3};       // For convenience
        /// <summary>
        /// Device count from the most recent summary read or write (entry 0).
        /// </summary>
        private int IrDeviceTotalQty = 3;               // For convenience
        /// <summary>
        /// Total command count from the most recent summary read or write (entry 1). The download
        /// and load threads use it as their loop count. It starts at 6 to match the summary seeded
        /// at load.
        /// </summary>
        private int IrCmdCurrTotalCmd = 6;              // For convenience
        /// <summary>
        /// Local copy of the 13-word summary: device count, total, then the counts for devices 1 to
        /// 11. It is filled at load, by the library get and set handlers and by a successful read
        /// from the module. The device drop-down and the refresh handler read it.
        /// </summary>
        private int[] IrCmdSummaryArr = new int[13];    // For convenience


        /// <summary>
        /// Use this function to get what indicated in IR cmd summary buffer. The buffer will contain the following.
        /// *The first 2 bytes : device quantity.
        /// *The second 2 bytes: The current total cmd quantity.
        /// *The rest bytes: the IR quantity of each device.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetIRCmdSummaryBuff_Click(object sender, RoutedEventArgs e)
        {
            ushort modIndex = 33;
            ushort[] dataArr = new ushort[13];

            string TextBuf = String.Empty;

            // The return value is ignored. If the library writes nothing, the array stays all
            // zeros and zeros are shown.
            GaltaRiaCharpLib.IR_GetIRCmdSummaryBuffer(modIndex, dataArr, (ushort)dataArr.Length);

            // Joins the words with dashes, no dash after the last one. The seeded summary would
            // give "3-6-1-2-3-0-0-0-0-0-0-0-0".
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (i == (dataArr.Length - 1))
                {
                    TextBuf = TextBuf + dataArr[i].ToString();
                }
                else
                {
                    TextBuf = TextBuf + dataArr[i].ToString() + "-";
                }

                IrCmdSummaryArr[i] = dataArr[i];
            }

            txtDeviceQty_G.Text = dataArr[0].ToString();
            IrDeviceTotalQty = dataArr[0];
            txtIRCmdQtyTotal_G.Text = dataArr[1].ToString();
            IrCmdCurrTotalCmd = dataArr[1];

            // Entries 2 to 12 hold the command counts for devices 1 to 11, in order.
            txtIRCmdQtyDevice1_G.Text = dataArr[2].ToString();
            txtIRCmdQtyDevice2_G.Text = dataArr[3].ToString();
            txtIRCmdQtyDevice3_G.Text = dataArr[4].ToString();
            txtIRCmdQtyDevice4_G.Text = dataArr[5].ToString();
            txtIRCmdQtyDevice5_G.Text = dataArr[6].ToString();
            txtIRCmdQtyDevice6_G.Text = dataArr[7].ToString();
            txtIRCmdQtyDevice7_G.Text = dataArr[8].ToString();
            txtIRCmdQtyDevice8_G.Text = dataArr[9].ToString();
            txtIRCmdQtyDevice9_G.Text = dataArr[10].ToString();
            txtIRCmdQtyDevice10_G.Text = dataArr[11].ToString();
            txtIRCmdQtyDevice11_G.Text = dataArr[12].ToString();

            MessageBox.Show(TextBuf, "Get dataArr");
        }

        /// <summary>
        /// Use this function to set what indicated in IR cmd summary buffer.
        /// 
        /// *The first 2 bytes : device quantity.
        /// *The second 2 bytes: The current total cmd quantity.
        /// *The rest bytes: the IR quantity of each device.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetIRCmdSummaryBuff_Click(object sender, RoutedEventArgs e)
        {
            ushort modIndex = 33;
            ushort[] dataArr = new ushort[13];

            string TextBuf = String.Empty;

            // Parsing throws on empty or non-numeric text. The two shared counts are assigned as
            // parsing proceeds, so a failure at a later box leaves them updated while nothing is
            // sent to the library.
            dataArr[0] = UInt16.Parse(txtDeviceQty.Text);
            IrDeviceTotalQty = dataArr[0];
            // The total and device-count boxes are normally kept current by
            // txtIRCmdQtyDevice1_TextChanged as the per-device counts are typed.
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

            GaltaRiaCharpLib.IR_SetIRCmdSummaryBuffer(modIndex, dataArr, (ushort)dataArr.Length);

            for (int i = 0; i < dataArr.Length; i++)
            {
                // Shows each word as four hex digits. For example, a total of 6 appears as "0006".
                TextBuf = TextBuf + dataArr[i].ToString("X4") + " ";
                IrCmdSummaryArr[i] = dataArr[i];
            }

            MessageBox.Show(TextBuf, "Set IR Cmd Summary to the library buffer.");
        }

        /// <summary>
        /// Use this function to get the name of IR Cmd in library buffer when pressing button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetIrDevCmdNameInBuffer_Click(object sender, RoutedEventArgs e)
        {
            // 100-byte receive buffers. Only the first realDevLen and realCmdLen bytes are
            // decoded.
            byte[] GetDeviceNameinBuf = new byte[100];
            byte[] GetCmdNameinBuf = new byte[100];

            ushort realDevLen = 0, realCmdLen = 0;

            // Reads the entry for the command number selected in cboIRCmdNo2 (index + 1).
            GaltaRiaCharpLib.IR_GetIrDevCmdNameInBuffer((ushort)(cboIRCmdNo2.SelectedIndex + 1), GetDeviceNameinBuf, (ushort)GetDeviceNameinBuf.Length, ref realDevLen, GetCmdNameinBuf, (ushort)GetCmdNameinBuf.Length, ref realCmdLen);

            txtIRDevNameGet.Text = Encoding.UTF8.GetString(GetDeviceNameinBuf, 0, realDevLen);
            txtIRCmdNameGet.Text = Encoding.UTF8.GetString(GetCmdNameinBuf, 0, realCmdLen);
        }

        /// <summary>
        /// Use this function to set the name of IR Cmd in library buffer when pressing button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetIrDevCmdNameInBuffer_Click(object sender, RoutedEventArgs e)
        {
            // The lengths passed are UTF-8 byte counts, which exceed the character count for
            // non-ASCII text.
            byte[] setDeviceNameinBuf = Encoding.UTF8.GetBytes(txtIRDevNameSet.Text);
            byte[] setCmdNameinBuf = Encoding.UTF8.GetBytes(txtIRCmdNameSet.Text);
            
            GaltaRiaCharpLib.IR_SetIrDevCmdNameInBuffer((ushort)(cboIRCmdNo2.SelectedIndex + 1), setDeviceNameinBuf, (ushort)setDeviceNameinBuf.Length, setCmdNameinBuf, (ushort)setCmdNameinBuf.Length);
        }
        #endregion

        #region Step5

        /// <summary>
        /// Jumps the command list to the first command of the chosen device by summing the counts
        /// of all earlier devices. Choosing device 3 (index 2) with counts 1, 2, 3 gives 1 + 2 = 3,
        /// i.e. command number 4. With no selection the loop is skipped and index 0 is chosen.
        /// </summary>
        private void cboDeviceName_DropDownClosed(object sender, EventArgs e)
        {
            // Note that this function will be invoked twice due to some unknown reasons.
            ComboBox tempItem = sender as ComboBox;

            int targetIndex = 0;
            for (int i = 0; i < tempItem.SelectedIndex; i++)
            {
                targetIndex += IrCmdSummaryArr[i+2];
            }
            cboIrCmdNameArr.SelectedIndex = targetIndex;
        }

        private void cboIrCmdNameArr_DropDownClosed(object sender, EventArgs e)
        {
            int ret = 0;

            // Asks the library whether learned data is stored under the selected command number
            // (index + 1). Red means data exists, white means it does not.
            ret = GaltaRiaCharpLib.IR_ChkIrDataExistInBuffer((ushort)(cboIrCmdNameArr.SelectedIndex + 1));

            if (ret == GaltaRiaCharpLib.IR_E_IRCMD_DATA_EXIST)
            {
                this.Rect1.Fill = new SolidColorBrush(Colors.Red);
            }
            else
            {
                this.Rect1.Fill = new SolidColorBrush(Colors.White);
            }
        }

		/// <summary>
		/// When switching IR Cmds
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboIrCmdNameArr_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int ret = 0;

			ret = GaltaRiaCharpLib.IR_ChkIrDataExistInBuffer((ushort)(cboIrCmdNameArr.SelectedIndex + 1));

			if (ret == GaltaRiaCharpLib.IR_E_IRCMD_DATA_EXIST)
			{
				this.Rect1.Fill = new SolidColorBrush(Colors.Red);
			}
			else
			{
				this.Rect1.Fill = new SolidColorBrush(Colors.White);
			}
		}


		private void btnRefreshIRDevCmdNameInLibBuf_Click(object sender, RoutedEventArgs e)
        {
            byte[] GetDeviceNameinBuf = new byte[100];
            byte[] GetCmdNameinBuf = new byte[100];

            ushort realDevLen = 0, realCmdLen = 0;
            ushort irCmdNo = 0;

            // Re-reads the library summary first, including its message box, so IrCmdSummaryArr
            // holds current counts before the lists are rebuilt.
            btnGetIRCmdSummaryBuff_Click(sender, e);

            cboDeviceName.Items.Clear();
            cboIrCmdNameArr.Items.Clear();

            // Command numbers run 1-based and consecutively across devices, so irCmdNo keeps
            // counting between devices instead of restarting at each one.
            for (int i = 0; i < IrCmdSummaryArr[0]; i++)
            {
                for (int j = 0; j < IrCmdSummaryArr[i + 2]; j++)
                {
                    GaltaRiaCharpLib.IR_GetIrDevCmdNameInBuffer(++irCmdNo, GetDeviceNameinBuf, (ushort)GetDeviceNameinBuf.Length, ref realDevLen, GetCmdNameinBuf, (ushort)GetCmdNameinBuf.Length, ref realCmdLen);
                    cboIrCmdNameArr.Items.Add(irCmdNo.ToString() + "_" + System.Text.Encoding.UTF8.GetString(GetCmdNameinBuf, 0, realCmdLen));

                }
                // The device entry uses the device name returned by the last call made so far, so
                // a device with a count of 0 makes no call of its own.
                cboDeviceName.Items.Add((i + 1).ToString() + "_" + Encoding.UTF8.GetString(GetDeviceNameinBuf, 0, realDevLen));
            }

            if (cboDeviceName.Items.Count != 0 && cboIrCmdNameArr.Items.Count != 0)
            {
                // The chained assignment selects the first device and the first command together.
                // The lists are left unselected if either is empty.
                cboDeviceName.SelectedIndex =
                cboIrCmdNameArr.SelectedIndex = 0;
            }

        }



        private void btnMRTULrnON_Click(object sender, RoutedEventArgs e)
        {
            int err;

            // Call library function.
            err = GaltaRiaCharpLib.IR_LrnModeSet(_comPortNo, _mbID, 1);
            if (err != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("IR-Learn-ON failed", "Error");
            }
        }


        private void btnMRTULrnOFF_Click(object sender, RoutedEventArgs e)
        {
            int err;

            // Call library function.
            err = GaltaRiaCharpLib.IR_LrnModeSet(_comPortNo, _mbID, 0);
            if (err != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("IR-Learn-OFF failed", "Error");
            }
        }


        private void btnIsLearnOK_Click(object sender, RoutedEventArgs e)
        {
            ushort isLrnOK = 0;
            int err = 0;

            // The wait time comes from txtRecvTout, and parsing throws on text that is not a
            // 16-bit unsigned number. The dialog appears whatever err is, and only an isLrnOK of 1
            // counts as success.
            err = GaltaRiaCharpLib.IR_IsIRLearnOK(_comPortNo, ref isLrnOK, UInt16.Parse(txtRecvTout.Text));
            txtIsLrnOKRtn.Text = err.ToString();

            MessageBox.Show("Is IR-Learning OK? => " + (isLrnOK == 1 ? "OK" : "Not OK"), "Is IR learning OK?");
        }


        private void btnGetIRCmdAfterLrn_Click(object sender, RoutedEventArgs e)
        {
            int index = cboIrCmdNameArr.SelectedIndex;
            int err = 0;

            // Stores the module's learned signal under the selected command number (index + 1). On
            // success, the drop-down handler is reused to recolour the indicator.
            err = GaltaRiaCharpLib.IR_GetIRCmdAfterLearn(_comPortNo, _mbID, (ushort)(index + 1));
            if (err == GaltaRiaCharpLib.IR_E_OK)
            {
                cboIrCmdNameArr_DropDownClosed(sender, e);
                MessageBox.Show("Call IR_MUDP_GetIRCmdAfterLearn() OK.", "OK");
            }
            else
            {
                MessageBox.Show("Error in calling IR_MUDP_GetIRCmdAfterLearn()", "Error");
            }
        }


		private void btnRunCmd_Click(object sender, RoutedEventArgs e)
		{
			int err = 0;

			// The channel mask comes from IROutputChArr at the selected position. Position 6 sends
			// 0x3f, all six channels.
			err = GaltaRiaCharpLib.IR_RunCommand(_comPortNo, _mbID, (ushort)(cboIrCmdNameArr.SelectedIndex + 1), IROutputChArr[cboIROutputCh.SelectedIndex]);

			if (err != GaltaRiaCharpLib.IR_E_OK)
			{
				MessageBox.Show("Error in calling IR_MUDP_GetIRCmdAfterLearn()", "Error");
			}
		}



		private void btnClearOneIRDataInLib_Click(object sender, RoutedEventArgs e)
        {
            ushort modIndex = 33;       // Equal to 0x0021
            int index = cboIrCmdNameArr.SelectedIndex;
            int err = 0;

            // Call library function.
            err = GaltaRiaCharpLib.IR_ClearOneIRLrnDataInAPI((ushort)(index + 1),modIndex);

            if (err != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("IR_ClearOneIRLrnDataInAPI() return error code = " + err.ToString(),
                                    "IR_ClearOneIRLrnDataInAPI Error");
            }
            cboIrCmdNameArr_DropDownClosed(sender,e);
        }

        #endregion

        #region Step 6

        private void btnSetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int err = 0;

            ushort modIndex = 33;       // Equal to 0x0021

            // Asks for confirmation. Any answer other than No continues.
            MessageBoxResult isConfirmed = MessageBox.Show("Before pressing this button, press the \"btnSetIRCmdSummaryBuff\" button in advance in group Step 4 to update the IR cmd summary if necessary. " +
                                                            "\nThis button will write the IR command summary in the library buffer " +
                                                            "\nto the flash memory of the IR module." +
                                                            "\nAre you sure to proceed?\n", "Warning", 
                                                            MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (isConfirmed == MessageBoxResult.No)
            {
                return;
            }

            // Pushes the Step 4 text boxes into the library summary, along with that handler's own
            // message box, so the module receives what those boxes hold.
            btnSetIRCmdSummaryBuff_Click(sender, e);

            err = GaltaRiaCharpLib.IR_SetIRCmdSummary(_comPortNo, _mbID, modIndex);
            txtSetIRCmdSummaryRtn.Text = err.ToString();

        }

        private void btnDLOneIRDataToModule_Click(object sender, RoutedEventArgs e)
        {
            // Runs the download on a new thread so the window stays responsive. Each click starts
            // another thread, and the field keeps only the latest one.
            thDwLDIR = new Thread(DownloadIRProcess);
            thDwLDIR.Start();
        }

        private void DownloadIRProcess()
        {
            int ret = 0;

            // Sends commands 1 to IrCmdCurrTotalCmd, the total from the most recent summary read
            // or write. It stops at the first failure, after earlier commands have already been
            // sent.
            for (int i = 0; i < IrCmdCurrTotalCmd; i++)
            {
                ret = GaltaRiaCharpLib.IR_DLOneIRDataToModule(_comPortNo, _mbID, (ushort)(i + 1));

                if (ret != GaltaRiaCharpLib.IR_E_OK)
                {
                    MessageBox.Show("Failed to download IR cmds", "Download Error");
                    return;
                }

                // A copy for each iteration, so each queued update shows its own number rather
                // than the loop variable's later value.
                int cmdNo = i + 1;
                // The text box belongs to the UI thread, so the update is queued through the
                // Dispatcher without blocking this loop.
                this.Dispatcher.BeginInvoke(new Action(() => { this.txtIRCmdQtyCurr.Text = cmdNo.ToString(); }));
                // Pauses 50 ms between commands.
                Thread.Sleep(50);
            }

            MessageBox.Show("Download " + IrCmdCurrTotalCmd.ToString() + " IR cmds to the IR modules successfully.", "Download OK");
        }

        private void btnEmitIRCmd_Click(object sender, RoutedEventArgs e)
        {
            // Emits the command chosen in cboIRCmdNo (index + 1) on the channel mask from
            // IROutputChArr2. Index 2 gives 0x03, channels 1 and 2. The return value is not
            // checked.
            GaltaRiaCharpLib.IR_EmitIrSignal(_comPortNo, _mbID, (ushort)(cboIRCmdNo.SelectedIndex + 1),
                                          IROutputChArr2[cboIROutputCh2.SelectedIndex]);
        }

        private void btnGetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int ret = 0;
            ushort modIndex = 33;
            ushort[] dataArr = new ushort[13];
            string TextBuf = string.Empty;

            // Reads the 13-word summary from the module.
            ret = GaltaRiaCharpLib.IR_GetIRCmdSummary(_comPortNo, _mbID, modIndex, dataArr, (ushort)dataArr.Length);
            txtGetIRCmdSummaryRtn.Text = ret.ToString();

            // The shared summary fields are replaced only on success, so a failed read leaves the
            // previous counts for the download and load loops.
            if (ret == GaltaRiaCharpLib.IR_E_OK)
            {
                for (int i = 0; i < dataArr.Length; i++)
                {
                    if (i == (dataArr.Length - 1))
                    {
                        TextBuf = TextBuf + dataArr[i].ToString();
                    }
                    else
                    {
                        TextBuf = TextBuf + dataArr[i].ToString() + "-";
                    }

                    IrCmdSummaryArr[i] = dataArr[i];
                }
                txtGetIRCmdSummary.Text = TextBuf;

                IrDeviceTotalQty = dataArr[0];
                IrCmdCurrTotalCmd = dataArr[1];

                MessageBox.Show("Get IR Cmd Summary OK!", "Success");
            }
            else
            {
                MessageBox.Show("Failed to Get IR Cmd Summary!", "Error");
            }
        }

        #endregion

        #region Step 7
        private void btnLDOneIRDataToAPI_Click(object sender, RoutedEventArgs e)
        {
            // Same threading as the download: a new worker per click, with the field holding the
            // latest one.
            thLDIR = new Thread(LoadIRProcess);
            thLDIR.Start();
        }

        private void LoadIRProcess()
        {
            int ret = 0;

            for (int i = 0; i < IrCmdCurrTotalCmd; i++)
            {
                // Copies commands 1 to IrCmdCurrTotalCmd from the module back into the library,
                // stopping at the first failure. Progress updates follow the same per-iteration
                // copy and Dispatcher pattern as the download.
                ret = GaltaRiaCharpLib.IR_LDOneIRDataToAPI(_comPortNo, _mbID, (ushort)(i + 1));

                if (ret != GaltaRiaCharpLib.IR_E_OK)
                {
                    MessageBox.Show("Failed to load IR cmds", "load Error");
                    return;
                }

                int cmdNo = i + 1;
                this.Dispatcher.BeginInvoke(new Action(() => { this.txtIRCmdQtyCurr.Text = cmdNo.ToString(); }));
                Thread.Sleep(50);
            }

            MessageBox.Show("Load " + IrCmdCurrTotalCmd.ToString() + " IR cmds back to the GALTARIA library successfully.", "Load back OK");
        }
        #endregion

        #region Step 8
        private void btnSaveIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            int ret = 0;

            // Writes the library's command data to the path typed in the box and shows the return
            // code.
            ret = GaltaRiaCharpLib.IR_SaveIRCmdsToFile(txtFilePath_Save.Text);
            txtSaveIRCmdToFileRtn.Text = ret.ToString();

            if (ret != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Save failed.");
            }
        }

        private void btnLoadIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            int ret = 0;

            // Loads command data into the library from the typed path. The summary and name lists
            // are not refreshed here.
            ret = GaltaRiaCharpLib.IR_LoadIRCmdsFromFile(txtFilePath_Load.Text);
            txtLoadIRCmdToFileRtn.Text = ret.ToString();

            if (ret != GaltaRiaCharpLib.IR_E_OK)
            {
                MessageBox.Show("Load failed.");
            }
        }
        #endregion


		#region For IR Cmd Qty
		private Thread thDwLDIR;
		private Thread thLDIR;
		/// <summary>
		/// One bit per output channel, in the order of the cboIROutputCh entries. The last entry,
		/// 0x3f, is the OR of all six bits.
		/// </summary>
		private byte[] IROutputChArr = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x3f };
		/// <summary>
		/// Masks for the cboIROutputCh2 entries "1", "2" and "1 + 2". 0x03 is 0x01 | 0x02.
		/// </summary>
		private byte[] IROutputChArr2 = new byte[] { 0x01, 0x02, 0x03 };

		/// <summary>
		/// Recomputes the total command count and the device count from the eleven per-device
		/// boxes. For example, counts 1, 0, 3 with the rest empty give a total of 4 and a device
		/// count of 3.
		/// </summary>
		private void txtIRCmdQtyDevice1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int irQty = 0;
            int devQty = 0;

            int temp = 0;

            // A null box, or text that does not parse, counts as 0. The null check lets the
            // handler run while boxes later in the list are not yet assigned.
            if (txtIRCmdQtyDevice1 == null || !int.TryParse(txtIRCmdQtyDevice1.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            // The device quantity is the number of the last device with at least one command, so
            // a zero between nonzero fields still counts as a device.
            if (temp > 0) devQty = 1;

            if (txtIRCmdQtyDevice2 == null || !int.TryParse(txtIRCmdQtyDevice2.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 2;

            if (txtIRCmdQtyDevice3 == null || !int.TryParse(txtIRCmdQtyDevice3.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 3;

            if (txtIRCmdQtyDevice4 == null || !int.TryParse(txtIRCmdQtyDevice4.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 4;

            if (txtIRCmdQtyDevice5 == null || !int.TryParse(txtIRCmdQtyDevice5.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 5;

            if (txtIRCmdQtyDevice6 == null || !int.TryParse(txtIRCmdQtyDevice6.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 6;

            if (txtIRCmdQtyDevice7 == null || !int.TryParse(txtIRCmdQtyDevice7.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 7;

            if (txtIRCmdQtyDevice8 == null || !int.TryParse(txtIRCmdQtyDevice8.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 8;

            if (txtIRCmdQtyDevice9 == null || !int.TryParse(txtIRCmdQtyDevice9.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 9;

            if (txtIRCmdQtyDevice10 == null || !int.TryParse(txtIRCmdQtyDevice10.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 10;

            if (txtIRCmdQtyDevice11 == null || !int.TryParse(txtIRCmdQtyDevice11.Text, out temp))
            {
                temp = 0;
            }
            irQty += temp;
            if (temp > 0) devQty = 11;

            // Fills the boxes that btnSetIRCmdSummaryBuff_Click parses for summary entries 0 and
            // 1.
            txtIRCmdQtyTotal.Text = irQty.ToString();
            txtDeviceQty.Text = devQty.ToString();
        }
		#endregion



        #region Modbus Communication Settings
        private void btnGetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            // Shows the library's current Modbus receive timeout.
            int timeOutVal = GaltaRiaCharpLib.IR_GetModbusRecvTimeout();
            txtRecvTout1.Text = timeOutVal.ToString();
        }

        private void btnSetMBRecvTOut_Click(object sender, RoutedEventArgs e)
        {
            // int.Parse throws on non-numeric text. The cast keeps only the low 16 bits, so 65536
            // is sent as 0.
            GaltaRiaCharpLib.IR_SetModbusRecvTimeout((ushort)int.Parse(txtRecvTout1.Text));
        }
        #endregion
	}
}
