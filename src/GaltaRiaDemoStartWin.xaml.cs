/*
 * A WPF launcher window whose three button handlers each open a different demo window as a modal
 * dialog, so the launcher is blocked until that demo closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelraRex
{
    /// <summary>
    /// GaltaRiaDemoStartWin.xaml 的交互逻辑
    /// </summary>
    public partial class GaltaRiaDemoStartWin : Window
    {
        public GaltaRiaDemoStartWin()
        {
            InitializeComponent();
        }

        private void btnGaltaRiaMbRtuDemo_Click(object sender, RoutedEventArgs e)
        {
            // A fresh window is built on every click because a closed WPF window cannot be shown
            // again; the same pattern holds in the two handlers below.
            IRMBRTUDemoWin0 dlg = new IRMBRTUDemoWin0();
            dlg.ShowDialog();
        }

        private void btnGaltaRiaMbTcpDemo_Click(object sender, RoutedEventArgs e)
        {
            IRMTCPDemoWin0 dlg = new IRMTCPDemoWin0();
            dlg.ShowDialog();
        }

        private void btnGaltaRiaMbUdpDemo_Click(object sender, RoutedEventArgs e)
        {
            IRMUDPDemoWin0 dlg = new IRMUDPDemoWin0();
            dlg.ShowDialog();
        }
    }
}
