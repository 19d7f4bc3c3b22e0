using System;
using System.Runtime.InteropServices;
using System.Windows;
namespace WelraRex
{
    /// <summary>
    /// Static P/Invoke declarations for Uart.dll. The DLL must be found on the process search path
    /// at the first call, or the call throws DllNotFoundException.
    /// </summary>
    class UartDLLClass
    {
        /// <summary>
        /// This declaration sets no calling convention, so the platform default is used. The other
        /// entry points state StdCall explicitly.
        /// </summary>
        [DllImport("Uart.dll")]
        public static extern ushort Get_Uart_Version();

        /// <summary>
        /// ( WORD wPort, DWORD dwBaudRate, char cData, char cParity, char cStop )
        /// </summary>
        /// <param name="comPortNo">WORD wPort,            port number [1..16]</param>
        /// <param name="baudRate">DWORD dwBaudRate,        300, 600, 1200, 2400, 9600,   14400, 19200, 38400, 56000, 57600, 115200, ... 460800, up to 921600</param>
        /// <param name="databits">char cData,             [7, 8]</param>
        /// <param name="parity">char cParity,             'N' = none, 'E' = even, 'O' = odd, 'S' = space</param>
        /// <param name="stopbits">char cStop             '1', '2'</param>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Open_Com(byte comPortNo, UInt32 baudRate, char databits, char parity, char stopbits);

        /// <summary>
        /// change baudrate
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Change_Baudrate(byte comPortNo, UInt32 baudRate);
        /// <summary>
        /// change communication config
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Change_Config(byte comPortNo, UInt32 baudRate, char databits, char parity, char stopbits);
        /// <summary>
        /// Change Parity error check
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Change_ParityErrorCheck(int port, int mode, char cErrorChar);


        /// <summary>
        /// Get Com port Status
        /// </summary>
        /// <returns>
        ///Status = 1  Port is Open.
        ///Status = 0  Port is Closed.
        ///Status = -1 Driver version error.
        ///Status = -2 invalid Port number.
        ///Status = -3 Port was not open, use Open_Com().
        /// </returns>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern short Get_Com_Status(byte comPortNo);

        /// <summary>
        /// Close Com
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 Close_Com(byte cPort);

        /// <summary>
        /// send binary data
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Send_Binary(byte cPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]byte[] szCmd, Int32 iLen);

        /// <summary>
        /// SizeParamIndex 3 refers to wLen, so the marshaller copies back only wLen bytes. szResult
        /// must hold at least that many bytes. wT is passed by reference so the native side can
        /// write a value back into it.
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Receive_Binary(byte cPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]byte[] szResult, UInt16 wTimeOut, UInt16 wLen, ref UInt16 wT);

        /// <summary>
        /// Put the command in the TX buffer and wait for the response.  Return the response when:
        /// 1) The specified Byte Count has been received.
        /// 2) The specified Time Out period has expired.
        /// 3) An error has occured.
        /// Total time consumed is the sum of:
        /// 1) Transmit time for the current speed and the size of the "ByteCmd" packet (number of bytes).
        /// 2) Receive time for the current speed and the size of the "ByteResult" packet (number of bytes).
        /// 3) Processing time for both Transmit and Receive operations.
        /// NOTE: Returns before the specified time out only if all the data is received.
        /// If the transmit command bufer (ByteCmd) is empty, the transmit process is
        /// skipped. This is an easy way to monitor incoming data for a specified period
        /// of time or until a certain amount of data is received.
        /// Remember:  Communication is a 2 way process, the receive data is the main focus in this funcion.
        /// "SendReceiveBinary" returns the receive buffer (ByteResult) only after:  1) full out_Len has been
        /// received, or 2) timeOut occurs.  This is why the receive buffer may look like it has transmit data in it.  It does not.
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt16 Send_Receive_Binary(byte cPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]byte[] ByteCmd, UInt16 in_Len,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)]byte[] ByteResult, UInt16 out_Len,UInt16 wTimeOut);
    }
}
