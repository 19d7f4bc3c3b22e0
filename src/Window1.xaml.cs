using System.Collections;
using System.Windows;

namespace WelraRex
{
    /// <summary>
    /// Window1.xaml 的互動邏輯
    /// </summary>
    public partial class Window1 : Window
    {
        // Read and written by SetDeviceCmdWin as _win1.X, so these are instance fields.
        public int CONST_LDEVICE_QTY_MAX = 11;
        public int CONST_LCMD_QTY_MAX = 223;

        public string[] LongDeviceNames;
        public int[] LongDeviceCmdQty;
        public int LDeviceQty = 0;

        /// <summary>
        /// Commands of all devices in one flat array, device after device, as the wizard lays
        /// them out.
        /// </summary>
        public string[] LongCmdNames;
        public ArrayList cmdLearnArr;
        public int[] cmdPartsArr;
        public int LCmdQty = 0;

        public bool IsIrLrnCmdsChanged = false;

        public Window1()
        {
            InitializeComponent();

            // The same defaults the wizard resets entries to.
            LongDeviceNames = new string[CONST_LDEVICE_QTY_MAX];
            LongDeviceCmdQty = new int[CONST_LDEVICE_QTY_MAX];
            for (int i = 0; i < CONST_LDEVICE_QTY_MAX; i++)
            {
                LongDeviceNames[i] = "LDevice";
            }
            LongCmdNames = new string[CONST_LCMD_QTY_MAX];
            cmdLearnArr = new ArrayList();
            cmdPartsArr = new int[CONST_LCMD_QTY_MAX];
            for (int i = 0; i < CONST_LCMD_QTY_MAX; i++)
            {
                LongCmdNames[i] = "LCommand";
                cmdLearnArr.Add(string.Empty);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ShowDeviceCmds();
        }

        private void btnSetDeviceCmd_Click(object sender, RoutedEventArgs e)
        {
            SetDeviceCmdWin wSetDeviceCmdWin = new SetDeviceCmdWin(this);
            wSetDeviceCmdWin.Owner = this;
            wSetDeviceCmdWin.ShowDialog();

            if (IsIrLrnCmdsChanged)
            {
                ShowDeviceCmds();
            }
        }

        /// <summary>
        /// One line a device, "1_TV: 1_Power, 2_Mute", numbered as the wizard numbers them: devices
        /// from 1, commands by their flat slot from 1.
        /// </summary>
        private void ShowDeviceCmds()
        {
            int cmdNo = 0;
            lstDeviceCmd.Items.Clear();
            for (int i = 0; i < LDeviceQty; i++)
            {
                string str = (i + 1).ToString() + "_" + LongDeviceNames[i] + ":";
                for (int j = 0; j < LongDeviceCmdQty[i]; j++)
                {
                    str += (j == 0 ? " " : ", ") + (cmdNo + 1).ToString() + "_" + LongCmdNames[cmdNo];
                    cmdNo++;
                }
                lstDeviceCmd.Items.Add(str);
            }
        }
    }
}
