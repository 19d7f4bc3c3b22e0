/*
 * Defines a delegate type for methods that take no arguments and return nothing.
 */
using System.Windows.Forms;

namespace WelraRex
{
    public delegate void TestDelegate();
}
