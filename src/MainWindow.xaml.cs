/*
 * A WPF test window that drives a serial IR module through static methods imported from
 * GALTARIA_Class2. Loading the window fills the combo boxes with port, line-setting, module ID and
 * IR command number choices. The Open handler turns those choices into the fields _comPortNo,
 * _baudRateIndex, _databits, _parity, _stopbitsIndex and _mbID and passes them to IR_OpenCom. Most
 * later handlers reuse _comPortNo and _mbID from those fields and read the command number straight
 * from cboIrCmdNo, so the port and module ID should be chosen and opened first. Most handlers make
 * one library call and show its integer return code without interpreting it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Text;
using System.Windows.Threading;
using static WelraRex.GALTARIA_Class2;

namespace WelraRex
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        // Set COM port parameters ...
        private Byte _comPortNo = 6;
        /// <summary>
        /// Kept alongside _baudRateIndex. The library calls below take only the index code, never
        /// this rate.
        /// </summary>
        private uint _baudRate = 115200;
        
        // Basic Settings
        private Byte _baudRateIndex = 10;
        /// <summary>
        /// Defaults match the combo defaults set in MainWindowDemo_Loaded: 8 data bits, no parity,
        /// code 0 for one stop bit and module ID 1.
        /// </summary>
        private Byte _databits = 8;
        private Byte _parity = 0;
        /// <summary>
        /// Holds 0 for one stop bit and 2 for two, following the mapping in the Open and Set Basic
        /// handlers.
        /// </summary>
        private Byte _stopbitsIndex = 0;
        /// <summary>
        /// Module ID from cboMBNetID (1 to 247), passed as the second argument to most module
        /// calls. Open, Check and Set Basic refresh it from the combo.
        /// </summary>
        private Byte _mbID = 1;

        public MainWindow()
        {
            // Must run before any named control is touched, because it creates the controls
            // declared in the XAML.
            InitializeComponent();            
        }

        /// <summary>
        /// The default selections here mirror the field initializers, so opening without changing
        /// anything uses COM6, 115200, 8 data bits, no parity, one stop bit and ID 1.
        /// </summary>
        private void MainWindowDemo_Loaded(object sender, RoutedEventArgs e)
        {

            // Scan available COM ports
            cboCOMPort.Items.Clear();
            for (int i = 0; i < 32; i++)
            {
                cboCOMPort.Items.Add("COM" + (i + 1).ToString());
            }
            // Index 5 is "COM6", which matches the initial _comPortNo of 6.
            cboCOMPort.SelectedIndex = 5;

            // Set Baud Rate
            cboBaudRate.Items.Clear();
            cboBaudRate.Items.Add("9600");
            cboBaudRate.Items.Add("19200");
            cboBaudRate.Items.Add("38400");
            cboBaudRate.Items.Add("57600");
            cboBaudRate.Items.Add("115200");
            cboBaudRate.SelectedIndex = 4;      // 115200bps

            // Set data Bits
            cboDataBits.Items.Clear();
            cboDataBits.Items.Add("5"); // 5
            cboDataBits.Items.Add("6"); // 6
            cboDataBits.Items.Add("7"); // 7
            cboDataBits.Items.Add("8"); // 8
            cboDataBits.SelectedIndex = 3;

            // Set Parity Values
            cboParity.Items.Clear();
            cboParity.Items.Add("None");    // No parity
            cboParity.Items.Add("Odd");     // Odd parity
            cboParity.Items.Add("Even");    // Even parity
            cboParity.SelectedIndex = 0;

            // Set Stop Bit Values
            cboStopBits.Items.Clear();
            cboStopBits.Items.Add("1");
            cboStopBits.Items.Add("2");
            cboStopBits.SelectedIndex = 0;

            // Set Module ID
            cboMBNetID.Items.Clear();
            // The loop stops before 248, so the IDs offered are 1 to 247. All of them fit the
            // Byte.Parse calls below.
            for (int i = 1; i < 248; i++)
            {
                cboMBNetID.Items.Add(i.ToString());
            }
            cboMBNetID.SelectedIndex = 0;

            // IR Cmd NO. Item index
            cboIrCmdNo.Items.Clear();
            // Offers command numbers 1 to 223. Handlers read the selected text with UInt16.Parse.
            for (int i = 1; i < 224; i++)
            {
                cboIrCmdNo.Items.Add(i.ToString());
            }
            cboIrCmdNo.SelectedIndex = 0;
        }

        private void btnGetAPIVer_Click(object sender, RoutedEventArgs e)
        {
            uint verValue = IR_GetAPIVersion();
            string s1 = ((verValue >> (8*3)) & 0xFF).ToString();
            string s2 = ((verValue >> (8 * 2)) & 0xFF).ToString();
            string s3 = ((verValue >> (8 * 1)) & 0xFF).ToString();
            string s4 = ((verValue >> (8 * 0)) & 0xFF).ToString();
            txtAPIVer.Text = s1 + "." + s2 + "." + s3 + "." + s4;
        }

        private void btnGetAPIDate_Click(object sender, RoutedEventArgs e)
        {
            UInt32 dateValue = IR_GetAPIDate();
            // The first field is the whole upper 16 bits, unmasked, and the next two fields are
            // single bytes. For example, 0x00010203 is shown as "1-2-3".
            string s1 = (dateValue >> 16).ToString();
            string s2 = ((dateValue >> 8) & 0xFF).ToString();
            string s3 = ((dateValue >> 0) & 0xFF).ToString();
            
            txtAPIDate.Text = s1 + "-" + s2 + "-" + s3;
        }

        private void btnGetComPortStatus_Click(object sender, RoutedEventArgs e)
        {
            // Reads the port straight from the combo, not from _comPortNo, so it can query a port
            // other than the one opened.
            txtGetComPortStatus.Text = IR_GetComPortStatus((byte)(cboCOMPort.SelectedIndex + 1)).ToString();
        }

        private void btnOpenCOM_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen. Stopping here keeps the port number from
            // becoming 0.
            if (cboCOMPort.SelectedIndex < 0)
            {
                MessageBox.Show("No COM Port");
                return;
            }

            _comPortNo = (byte)(cboCOMPort.SelectedIndex + 1);

            // Turns the combo position into the code the library expects: 9600→6, 19200→7,
            // 38400→8, 57600→9, 115200→10. Any other index, including -1, falls back to 115200.
            switch (cboBaudRate.SelectedIndex)
            {
                case 0:
                    _baudRate = 9600;
                    _baudRateIndex = 6;
                    break;
                case 1:
                    _baudRate = 19200;
                    _baudRateIndex = 7;
                    break;
                case 2:
                    _baudRate = 38400;
                    _baudRateIndex = 8;
                    break;
                case 3:
                    _baudRate = 57600;
                    _baudRateIndex = 9;
                    break;
                case 4:
                    _baudRate = 115200;
                    _baudRateIndex = 10;
                    break;
                default:
                     _baudRate = 115200;
                    _baudRateIndex = 10;    //115200
                    break;
            }

            // Combo positions 0 to 3 map to 5 to 8 data bits. Any other index falls back to 8.
            switch (cboDataBits.SelectedIndex)
            {
                case 0:
                    _databits = 5;
                    break;
                case 1:
                    _databits = 6;
                    break;
                case 2:
                    _databits = 7;
                    break;
                case 3:
                    _databits = 8;
                    break;
                default:
                    _databits = 8;
                    break;
            }

            switch (cboParity.SelectedIndex)
            {
                case 0:
                    _parity = 0;    //None
                    break;
                case 1:
                    _parity = 1;    //Odd
                    break;
                case 2:
                    _parity = 2;    //Even
                    break;
                default:
                    _parity = 0;    //None
                    break;
            }

            // The second entry ("2" stop bits) maps to code 2, not 1. Any other index falls back
            // to code 0, one stop bit.
            switch (cboStopBits.SelectedIndex)
            {
                case 0:
                    _stopbitsIndex = 0;
                    break;
                case 1:
                    _stopbitsIndex = 2;
                    break;
                default:
                    _stopbitsIndex = 0;
                    break;
            }
            // Byte.Parse throws if the text isn't a whole number from 0 to 255. The combo items 1
            // to 247 all parse.
            _mbID = Byte.Parse(cboMBNetID.Text);

            int rtn = IR_OpenCom(_comPortNo,
                                    _baudRateIndex,
                                    _databits,
                                    _parity,
                                    _stopbitsIndex);
            txtOpenCOMRtn.Text = rtn.ToString();
            // A positive return is treated as an error. Zero or a negative value disables Open, so
            // the port can't be reopened until Close re-enables the button.
            if (rtn > 0)
            {
                System.Windows.MessageBox.Show("Open COM error. Error code = " + rtn.ToString(), "Error");
                btnOpenCOM.IsEnabled = true;
            }
            else
            {
                btnOpenCOM.IsEnabled = false;
            }
        }

        private void btnCloseCOM_Click(object sender, RoutedEventArgs e)
        {
            // Closes the last port stored by Open, not the current combo selection. Open is
            // re-enabled whatever the return code.
            int rtn = IR_CloseCom(_comPortNo);
            txtCloseCOMRtn.Text = rtn.ToString();
            btnOpenCOM.IsEnabled = true;

        }

        private void btnOpenComChk_Click(object sender, RoutedEventArgs e)
        {
            UInt16 moduleIndex = 0x00;
            // Reads the ID again, so a different module can be checked without reopening. This
            // also changes _mbID for every later handler.
            _mbID = Byte.Parse(cboMBNetID.Text);

            // Clearing first means no stale values from an earlier check remain if the call
            // throws.
            this.txtOpenComChkRtn.Text = System.String.Empty;
            this.txtModuleIndex.Text = System.String.Empty;

            // moduleIndex starts at 0 and is filled through the ref argument. Its value is shown
            // even when rtn is not zero.
            int rtn = IR_ChkModuleName(_comPortNo, _mbID, ref moduleIndex);

            txtOpenComChkRtn.Text = rtn.ToString();
            txtModuleIndex.Text = moduleIndex.ToString();
        }

        /// <summary>
        /// Mode 1 turns learning on; btnLearnOFF_Click sends 0 to turn it off.
        /// </summary>
        private void btnLearnON_Click(object sender, RoutedEventArgs e)
        {
            int rtn = IR_LrnModeSet(_comPortNo, _mbID, 1);
            txtIRLearnONOFFRtn.Text = rtn.ToString();
            Console.WriteLine("LearnOn rtn = {0}", rtn.ToString());

        }

        private void btnLearnOFF_Click(object sender, RoutedEventArgs e)
        {
            int rtn = IR_LrnModeSet(_comPortNo, _mbID, 0);
            txtIRLearnONOFFRtn.Text = rtn.ToString();
            Console.WriteLine("LearnOff rtn = {0}", rtn.ToString());
        }

        private void btnIsIRLearnOK_Click(object sender, RoutedEventArgs e)
        {
            System.Int32 rtn = 0x00;
            ushort lrnState = 0x00;
            // Passes only the port, not the module ID. The fixed 200 goes as the third argument,
            // and lrnState comes back by reference.
            rtn = IR_IsIRLearnOK(_comPortNo, ref lrnState, 200);
            txtIsIRLearnOKRtn.Text = rtn.ToString();
            txtIsIRLearnOKState.Text = lrnState.ToString();
        }

        private void btnSetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            ushort irCmdNo = 0x01;

            // Thirteen fixed values written to command number 1, whatever cboIrCmdNo shows. The
            // length passed is 13 entries, not bytes.
            ushort[] irCmdSumm = new ushort[] 
            { 0x03, 0x30, 0x0F, 0x11, 0x10, 0xAA, 0xBB, 0xCC, 0x00, 0x00, 0x00, 0x00, 0x00 };

            rtn = IR_SetIRCmdSummary1(_comPortNo, _mbID, irCmdNo, irCmdSumm, (UInt16)irCmdSumm.Length);

            txtSetIRCmdSummaryRtn.Text = rtn.ToString();
            
            // Lists only the first eight entries, as two-digit hex, read from the array after the
            // call.
            MessageBox.Show("a[0]=" + irCmdSumm[0].ToString("X2") + "\na[1]=" + irCmdSumm[1].ToString("X2")
                + "\na[2]=" + irCmdSumm[2].ToString("X2") + "\na[3]=" + irCmdSumm[3].ToString("X2")
                + "\na[4]=" + irCmdSumm[4].ToString("X2") + "\na[5]=" + irCmdSumm[5].ToString("X2")
                + "\na[6]=" + irCmdSumm[6].ToString("X2") + "\na[7]=" + irCmdSumm[7].ToString("X2"));
        }

        private void btnGetIRCmdSummary_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            ushort irNo = 0x01;
            // 13 entries of two bytes each, so bytelen is 26.
            ushort[] irCmdSumm = new ushort[13];
            ushort[] irCmdSummRevChk = new ushort[13];

            int bytelen = irCmdSumm.Length * 2;
            byte[] irsummbyte;

            // Always reads command number 1. The array length is passed in entries.
            rtn = IR_GetIRCmdSummary(_comPortNo, _mbID, irNo, irCmdSumm, (UInt16)(irCmdSumm.Length));
            irsummbyte = new byte[bytelen];
            for (int i = 0; i < irCmdSumm.Length; i++)
            {
                // Each entry is byte-swapped before the copy so that the hex text below reads high
                // byte first.
                irCmdSummRevChk[i] = swap_16bit(irCmdSumm[i]);
            }
            // BlockCopy lays out each ushort in machine byte order. On a little-endian machine a
            // swapped 0x3412 becomes bytes 12-34, so the original 0x1234 prints as "12-34".
            Buffer.BlockCopy(irCmdSummRevChk, 0, irsummbyte, 0, bytelen);
            txtGetIRCmdSummaryRtn.Text = rtn.ToString();
            txtGetIRCmdSummary.Text = BitConverter.ToString(irsummbyte);

        }

        private ushort swap_16bit(ushort usVar)
        {
            // Example: 0x1234 gives (0x1234 >> 8) & 0xFF = 0x12 and (0x1234 << 8) & 0xFF00 =
            // 0x3400, so the result is 0x3412.
            return (ushort)(((usVar >> 8) & 0xFF) | ((usVar << 8) & 0xFF00));
        }

        private void btnIRGetOneIRCmdDataToAPI_Click(object sender, RoutedEventArgs e)
        {

            // -------------------- GetIRCmdAfterLearn() ------------------------------
            int rtn = 0x00;
            // The command number is the selected text of cboIrCmdNo (1 to 223).
            rtn = IR_GetIRCmdAfterLearn(_comPortNo, _mbID, UInt16.Parse(cboIrCmdNo.Text));
            txtIRGetOneIRCmdDataToAPIRtn.Text  = rtn.ToString();
        }

        private void btnSetDevCmdName_Click(object sender, RoutedEventArgs e)
        {
            // -------------------- IR_SetIrDevCmdNameInBuffer() ------------------------------
            int rtn = 0x00;
            // Encodes both names as UTF-16 (Encoding.Unicode) and always targets command number 1.
            // The return code is not shown anywhere.
            byte[] devName = System.Text.Encoding.Unicode.GetBytes(txtDeviceName.Text);
            byte[] cmdName = System.Text.Encoding.Unicode.GetBytes(txtIRCmdNameSet.Text);
            rtn = IR_SetIrDevCmdNameInBuffer(1, devName, (byte)devName.Length, cmdName, (byte)cmdName.Length);
        }

        private void BtnGetIrDevCmdName_Click(object sender, RoutedEventArgs e)
        {
            // -------------------- IR_GetIrDevCmdNameInBuffer() ------------------------------
            int rtn = 0x00;
            // Both names must fit in 100 bytes. The actual lengths come back through devNameLen
            // and cmdNameLen.
            byte[] devName = new byte[100];
            byte[] cmdName = new byte[100];
            ushort devNameLen = 0, cmdNameLen = 0;
            rtn = IR_GetIrDevCmdNameInBuffer(UInt16.Parse(cboIrCmdNo.Text), devName, (UInt16)devName.Length,
                                                        ref devNameLen, cmdName, (UInt16)cmdName.Length, ref cmdNameLen);
            txtGetIrDevCmdNameRtn.Text = rtn.ToString();

            // Decodes only the returned number of bytes as UTF-8, matching
            // BtnSetIrDevCmdName_Click. GetString throws if a returned length exceeds 100.
            txtIRDeviceNameGet.Text = Encoding.UTF8.GetString(devName, 0, devNameLen);
            txtIRCmdNameGet.Text = Encoding.UTF8.GetString(cmdName, 0, cmdNameLen);

            // Dumps all 100 bytes as hex, including any bytes past the returned lengths.
            MessageBox.Show(BitConverter.ToString(devName), "Device Name String");
            MessageBox.Show(BitConverter.ToString(cmdName), "IR Command Name String");
            
        }

        private void BtnSetIrDevCmdName_Click(object sender, RoutedEventArgs e)
        {
            // -------------------- IR_SetIrDevCmdNameInBuffer() ------------------------------
            int rtn = 0x00;
            byte[] devName = System.Text.Encoding.UTF8.GetBytes(txtIRDeviceNameSet.Text);
            byte[] cmdName = System.Text.Encoding.UTF8.GetBytes(txtIRCmdNameSet.Text);
            // Names are UTF-8, and each length is cast to byte. A 300-byte name is therefore
            // reported as 300 − 256 = 44 bytes.
            rtn = IR_SetIrDevCmdNameInBuffer(UInt16.Parse(cboIrCmdNo.Text), devName, (byte)devName.Length, cmdName, (byte)cmdName.Length);
            txtSetIrDevCmdNameRtn.Text = rtn.ToString();
        }

        private void btnEmitIRCmd_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            // Sends the selected command number with a fixed 0x01 as the last argument.
            rtn = IR_EmitIrSignal(_comPortNo, _mbID, UInt16.Parse(cboIrCmdNo.Text), 0x01);
            txtEmitIRCmdRtn.Text = rtn.ToString();
        }

        private void btnRunCmd_Click(object sender, RoutedEventArgs e)
        {
            // --------------------- IR_RunCommand() ---------------------
            int rtn = 0x00;
            // Takes the same arguments as the emit handler, including the fixed trailing 0x01.
            rtn = IR_RunCommand(_comPortNo, _mbID, UInt16.Parse(cboIrCmdNo.Text), 0x01);
            txtRunCmdRtn.Text = rtn.ToString();
        }

        private void btnDLIRCmdToModule_Click(object sender, RoutedEventArgs e)
        {
            // -------------------- download module / IR_DLOneIRDataToModule() -------------------
            int rtn = 0x01;
            // The initial value of 1 is always overwritten by the call's return code.
            rtn = IR_DLOneIRDataToModule(_comPortNo, _mbID, UInt16.Parse(cboIrCmdNo.Text));
            txtDLIRCmdToModule.Text = rtn.ToString();
        }

        private void btnLDIRCmdFrmModule_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            // Uses the same port, ID and selected command number as the download handler above.
            rtn = IR_LDOneIRDataToAPI(_comPortNo, _mbID, UInt16.Parse(cboIrCmdNo.Text));
            txtLDIRCmdFrmModuleRtn.Text = rtn.ToString();
        }

        private void btnGetBasicSet_Click(object sender, RoutedEventArgs e)
        {
            
            // These preset values are what the call receives by reference. The text box then shows
            // whatever basicSet holds after the call returns.
            BasicSetParams basicSet = new BasicSetParams();
            basicSet.ucBaudrateIndex = 10;
            basicSet.ucData = 7;
            basicSet.ucParity = 0;
            basicSet.ucStop = 0;
            basicSet.usGapTime = 72;
            basicSet.ucNetID = 1;
            basicSet.usMBRespDlyT = 3;  // 3ms
            int rtn = IR_GetBasicSetting(_comPortNo, _mbID, ref basicSet);

            txtGetBasicSet.Text = "cData=" + basicSet.ucData.ToString()
                + " cParity=" + basicSet.ucParity.ToString()
                + " cStop=" + basicSet.ucStop.ToString()
                + " GTime=" + basicSet.usGapTime.ToString()
                + " baudIndex=" + basicSet.ucBaudrateIndex.ToString()
                + " MID=" + basicSet.ucNetID.ToString()
                + " DlyTime=" + basicSet.usMBRespDlyT.ToString();

            // The return code appears only in this message box, not in a text box.
            MessageBox.Show("GetBasicSetting rtn = " + rtn.ToString());

        }

        private void btnSetBasicSet_Click(object sender, RoutedEventArgs e)
        {
            BasicSetParams basicSet = new BasicSetParams();

            // Repeats the validation and mappings of btnOpenCOM_Click and overwrites the same
            // fields, even though no port is opened or closed here.
            if (cboCOMPort.SelectedIndex < 0)
            {
                MessageBox.Show("No COM Port");
                return;
            }

            _comPortNo = (byte)(cboCOMPort.SelectedIndex + 1);

            switch (cboBaudRate.SelectedIndex)
            {
                case 0:
                    _baudRate = 9600;
                    _baudRateIndex = 6;
                    break;
                case 1:
                    _baudRate = 19200;
                    _baudRateIndex = 7;
                    break;
                case 2:
                    _baudRate = 38400;
                    _baudRateIndex = 8;
                    break;
                case 3:
                    _baudRate = 57600;
                    _baudRateIndex = 9;
                    break;
                case 4:
                    _baudRate = 115200;
                    _baudRateIndex = 10;
                    break;
                default:
                    _baudRate = 115200;
                    _baudRateIndex = 10;    //115200
                    break;
            }

            switch (cboDataBits.SelectedIndex)
            {
                case 0:
                    _databits = 5;
                    break;
                case 1:
                    _databits = 6;
                    break;
                case 2:
                    _databits = 7;
                    break;
                case 3:
                    _databits = 8;
                    break;
                default:
                    _databits = 8;
                    break;
            }

            switch (cboParity.SelectedIndex)
            {
                case 0:
                    _parity = 0;    //None
                    break;
                case 1:
                    _parity = 1;    //Odd
                    break;
                case 2:
                    _parity = 2;    //Even
                    break;
                default:
                    _parity = 0;    //None
                    break;
            }

            switch (cboStopBits.SelectedIndex)
            {
                case 0:
                    _stopbitsIndex = 0;
                    break;
                case 1:
                    _stopbitsIndex = 2;
                    break;
                default:
                    _stopbitsIndex = 0;
                    break;
            }
            // The module ID typed here is both the address of the call and the new ucNetID written
            // into basicSet.
            _mbID = Byte.Parse(cboMBNetID.Text);

            basicSet.ucBaudrateIndex = _baudRateIndex;
            basicSet.ucData = _databits;
            basicSet.ucParity = _parity;
            basicSet.ucStop = _stopbitsIndex;
            // UInt16.Parse throws on empty or non-numeric text, or on a value above 65535, before
            // anything is sent.
            basicSet.usGapTime = UInt16.Parse(txtGapTime.Text);
            basicSet.ucNetID = _mbID;
            basicSet.usMBRespDlyT = UInt16.Parse(txtMBRespDelayTime.Text);

            // basicSet is passed by value here, unlike the ref argument in btnGetBasicSet_Click.
            int rtn = IR_SetBasicSetting(_comPortNo, _mbID, basicSet);
            MessageBox.Show("SetBasicSetting rtn = " + rtn.ToString());

        }

        private void btnResetModule_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            // Takes only the port number, with no module ID.
            rtn = IR_ResetIRModule(_comPortNo);

            txtResetModuleRtn.Text = rtn.ToString();
        }

        private void btnIR210UtilDemo_Click(object sender, RoutedEventArgs e)
        {
            // No Owner is set, unlike the TCP and UDP demo windows. ShowDialog blocks until the
            // window closes.
            Window1 galtariaCSharp_IR210Util = new Window1();
            galtariaCSharp_IR210Util.ShowDialog();
        }

        private void btnSaveIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            //--------------IR_SaveIRCmdsToFile()--------------
            int rtn = 0;
            // The same path box is used by btnLoadIRCmdToFile_Click.
            rtn = IR_SaveIRCmdsToFile(this.txtFilePath.Text);
            this.txtSaveIRCmdToFileRtn.Text = rtn.ToString();
            
        }

        private void btnGetIRSummaryBuf_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            ushort irNo = 0x01;
            ushort[] irCmdSumm = new ushort[13];
            ushort clen = 13;
            // Takes no port or module ID, only command number 1 and a length of 13 entries. Only
            // the first five entries are shown.
            rtn = IR_GetIRCmdSummaryBuffer(irNo, irCmdSumm, clen);
            this.txtGetIRSummaryBufRtn.Text = rtn.ToString();
            this.txtGetIRSummaryBufDeviceNum.Text = irCmdSumm[0].ToString();
            this.txtGetIRSummaryBufIRCmdTotalNum.Text = irCmdSumm[1].ToString();
            this.txtGetIRSummaryBufDev1IRCmdlNum.Text = irCmdSumm[2].ToString();
            this.txtGetIRSummaryBufDev2IRCmdlNum.Text = irCmdSumm[3].ToString();
            this.txtGetIRSummaryBufDev3IRCmdlNum.Text = irCmdSumm[4].ToString();
        }

        private void btnSetIRSummaryBuf_Click(object sender, RoutedEventArgs e)
        {
            int rtn = 0x00;
            ushort irNo = 0x01;
            // Only the first five entries are filled from the text boxes. The remaining eight stay
            // 0 from the array allocation.
            ushort[] irCmdSumm = new ushort[13];
            ushort clen = 13;
            irCmdSumm[0] = UInt16.Parse(this.txtSetIRSummaryBufDeviceNum.Text);
            irCmdSumm[1] = UInt16.Parse(this.txtSetIRSummaryBufIRCmdTotalNum.Text);
            irCmdSumm[2] = UInt16.Parse(this.txtSetIRSummaryBufDev1IRCmdlNum.Text);
            irCmdSumm[3] = UInt16.Parse(this.txtSetIRSummaryBufDev2IRCmdlNum.Text);
            irCmdSumm[4] = UInt16.Parse(this.txtSetIRSummaryBufDev3IRCmdlNum.Text);
            rtn = IR_SetIRCmdSummaryBuffer(irNo, irCmdSumm, clen);
            this.txtSetIRSummaryBufRtn.Text = rtn.ToString();
        }

        private void btnLoadIRCmdToFile_Click(object sender, RoutedEventArgs e)
        {
            //--------------IR_LoadIRCmdsFromFile()--------------
            int rtn = 0;
            // Reads from the same path box that the save handler uses.
            rtn = IR_LoadIRCmdsFromFile(this.txtFilePath.Text);
            this.txtLoadIRCmdToFileRtn.Text = rtn.ToString();
        }

        private void btnIR712MTCP_TCPDemo_Click(object sender, RoutedEventArgs e)
        {
            IRMTCPDemoWin wIRMTCPDemoWin = new IRMTCPDemoWin();
            // Setting Owner ties the dialog to this window. ShowDialog blocks this handler until
            // the dialog closes.
            wIRMTCPDemoWin.Owner = this;
            wIRMTCPDemoWin.ShowDialog();
        }

        private void btnIR712MTCP_UDPDemo_Click(object sender, RoutedEventArgs e)
        {
            IRMUDPDemoWin wIRMUDPDemoWin = new IRMUDPDemoWin();
            wIRMUDPDemoWin.Owner = this;
            wIRMUDPDemoWin.ShowDialog();
        }
    }
}
