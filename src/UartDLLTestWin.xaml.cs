/*
 * Code-behind for a WPF window; its constructor only loads the layout defined in the window's
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WelraRex
{
    /// <summary>
    /// UartDLLTestWin.xaml
    /// </summary>
    public partial class UartDLLTestWin : Window
    {
        public UartDLLTestWin()
        {
            // Builds the controls declared in the XAML, so without this call the window shows no
            // content.
            InitializeComponent();
        }
    }
}
