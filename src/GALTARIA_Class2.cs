/*
 * Exposes a native IR-learning library (irlrnapi.dll) and a UART library (Uart.dll) to C# through
 * P/Invoke. It holds numeric result codes, three byte-packed structs that mirror native settings
 * and search records, and static extern entry points grouped into serial, file, network-discovery,
 * TCP, UDP and string-marshaling sections. Serial calls name a device by a port byte, plus a net
 * ID byte where they take one. TCP and UDP calls take an int socket handle of the type returned by
 * the IR_MTCP_TCPNew and IR_MUDP_UDPNew methods, which the matching Close methods take back. The
 * discovery helpers chain by type: IR_ChkNIC yields a NIC count, IR_GetNICInfo yields each NIC's
 * UInt32 address, IR_EthSearchModules takes that address and yields a module count, and
 * IR_EthGetSearchModuleInfo fills one SearchRespEth per index. The class has no managed logic;
 * every result comes from the native side.
 */
using System;


using System.Runtime.InteropServices; //for DllImport


namespace WelraRex
{
    /// <summary>
    /// Every member is static (consts, the version field, nested structs and extern methods), so
    /// the class is used only through its name and never needs an instance.
    /// </summary>
    class GALTARIA_Class2
    {

        /// <summary>
        /// The low result values are reused: 0 is both IR_E_OK and IR_E_IRCMD_DATA_EMPTY, and 1 is
        /// both IR_E_COM_STATUS_AVAIL and IR_E_IRCMD_DATA_EXIST, so a returned 0 or 1 can only be
        /// read against the call that produced it.
        /// </summary>
        public const int IR_E_OK                              = 0;   //0
        public const int IR_E_COM_STATUS_AVAIL                = 1;      //1
        public const int IR_E_IRCMD_DATA_EMPTY                = 0;      //0
        public const int IR_E_IRCMD_DATA_EXIST                = 1;      //1
        /// <summary>
        /// The low group stops at 2. The remaining positive codes run from 17 to 46 with no gaps,
        /// so a range check such as value &gt;= 17 separates them from the low group.
        /// </summary>
        public const int IR_E_RESET_OK                        = 2;      //2, Module reset ok

        /// <summary>
        /// Codes 17 through 27 cover argument and port setup problems: baud index, data, stop and
        /// parity bits, module name and Modbus command sending.
        /// </summary>
        public const int IR_E_FUNC_ERR                        = 17;
        public const int IR_E_COM_STATUS_ERR                  = 18;
        public const int IR_E_OPEN_COM_ERR                    = 19;
        public const int IR_E_ILL_BAUD_IDX                    = 20;
        public const int IR_E_ILL_DATA_BIT                    = 21;
        public const int IR_E_ILL_STOP_BIT                    = 22;
        public const int IR_E_ILL_PARITY                      = 23;
        public const int IR_E_MODNAME_INVALID                 = 24;
        public const int IR_E_SEND_MBCMD_ERR                  = 25;

        /// <summary>
        /// Kept one above IR_E_SEND_MBCMD_ERR so the block stays contiguous; any new code inserted
        /// here would shift nothing, because every value is written out explicitly.
        /// </summary>
        public const int IR_E_SEND_MBCMD_FLASH_ERR            = 26;

        public const int IR_E_ILL_SUMMARY_LEN                 = 27;
        public const int IR_E_DEVICE_QTY_ERR                  = 28;
        public const int IR_E_IRCMD_TOTAL_QTY_ERR             = 29;
        public const int IR_E_IRCMD_SUM_QTY_ERR               = 30;
        public const int IR_E_ILL_MODULE_INDEX                = 31;
        public const int IR_E_ILL_IRCMD_NO                    = 32;

        /// <summary>
        /// These two codes and the two OVERSIZE codes that follow form under/over pairs for the
        /// device-name and command-name arrays, with values 33 to 36.
        /// </summary>
        public const int IR_E_DEVICE_NAME_ARR_UNDERSIZE       = 33;
        public const int IR_E_IRCMD_NAME_ARR_UNDERSIZE        = 34;

        public const int IR_E_DEVICE_NAME_ARR_OVERSIZE      = 35;
        public const int IR_E_IRCMD_NAME_ARR_OVERSIZE       = 36;

        public const int IR_E_LRNCMD_LEN_EXCEED_MAX         = 37;

        public const int IR_E_RESET_COM_ERR                 = 38;

        public const int IR_E_RESET_MODULE_FAIL             = 39;

        /// <summary>
        /// IR_E_IRCMD_TOTALQTY_NOMATCH (40) is a separate value from IR_E_IRCMD_TOTAL_QTY_ERR (29),
        /// so callers comparing against one will not match the other.
        /// </summary>
        public const int IR_E_IRCMD_TOTALQTY_NOMATCH        = 40;


        /// <summary>
        /// Codes 41 to 43 are the file-related results, sitting between the module codes and the
        /// socket codes.
        /// </summary>
        public const int IR_E_OPEN_FILE_ERROR               = 41;

        public const int IR_E_CLOSE_FILE_ERROR              = 42;

        public const int IR_E_IR_FILE_FORMAT_ERR            = 43;


        /// <summary>
        /// The only negative code, so it can never collide with the 0 to 46 values above; the int
        /// handles returned by the socket-creating methods share its int type.
        /// </summary>
        public const int IR_E_SOCKET_INVALID     = -1     ;    // 無效的Socket
        public const int IR_E_SOCKET_BIND_ERR    = 44     ;    // 系統無法提供Socket資源, 或是IP or port被佔用
        public const int IR_E_SOCKET_CONN_TOUT   = 45     ;    // 該端socket連線逾時
        public const int IR_E_SOCKET_RECV_TOUT   = 46     ;    // 該端socket回應逾時
        /// <summary>
        /// Unlike the consts above, this is a mutable static field: it is not inlined into callers
        /// at compile time, and any code can reassign it at runtime.
        /// </summary>
        public static int version = 0x02000000;



        /// <summary>
        /// Pack = 1 removes all padding so the managed layout matches a byte-packed native struct:
        /// the five bytes sit at offsets 0 to 4, usMBRespDlyT at 5 to 6 and usGapTime at 7 to 8, 9
        /// bytes in all. With default packing, usMBRespDlyT would move to offset 6 and the struct
        /// would grow to 10 bytes, shifting both UInt16 fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BasicSetParams
        {
            /// <summary>
            /// ucBaudrateIndex, ucData, ucParity and ucStop carry the same byte values that
            /// IR_OpenCom and IR_ComConfigMaster take as separate arguments.
            /// </summary>
            public byte    ucBaudrateIndex;
            public byte    ucData;
            public byte    ucParity;
            public byte    ucStop;
            public byte    ucNetID;
            public UInt16  usMBRespDlyT;
            public UInt16  usGapTime;
        }


        /// <summary>
        /// Four UInt32 fields fill offsets 0 to 15, ucNetID and ucAddrType take 16 and 17, and
        /// usGapTime takes 18 to 19, giving 20 bytes. Every field is already naturally aligned
        /// here, so Pack = 1 yields the same layout the default would.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BasicSetParamsMTCP
        {
            /// <summary>
            /// The three address fields are plain UInt32 values; this struct does no conversion or
            /// byte-order handling, so they reach the native side exactly as the caller stored
            /// them.
            /// </summary>
            public UInt32   ulIPAddr;
            public UInt32   ulMaskAddr;
            public UInt32   ulGWAddr;
            public UInt32   ulIdleTOut;
            public byte     ucNetID;
            public byte     ucAddrType; //0:local, 1:remote
            public UInt16   usGapTime;      //20090724
        }



        /// <summary>
        /// dwlMacAddr fills offsets 0 to 7, five UInt32 fields fill 8 to 27, and four bytes fill 28
        /// to 31, giving 32 bytes. As with BasicSetParamsMTCP, this matches default alignment, so
        /// Pack = 1 changes nothing here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SearchRespEth
        {
            /// <summary>
            /// A MAC address is held in an 8-byte UInt64, so two of its bytes are spare; which two
            /// is decided by the native side.
            /// </summary>
            public UInt64  dwlMacAddr;
            public UInt32  ulIPAddr;
            public UInt32  ulMaskAddr;
            public UInt32  ulGWAddr;
            public UInt32  ulFwVer;
            public UInt32  ulIdleTOut;
            public byte    ucNetID;
            public byte    ucAddrType;
            public byte    ucHwMode;
            public byte    ucModIndex;
        }







        /******************************************************
        *
        *  (for COM) utility
        *
        ******************************************************/



        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 IR_GetAPIVersion(); //抓出API ver : 主ver.次ver.編修, 以hex抓

        /// <summary>
        /// All irlrnapi.dll imports here use StdCall, so the callee pops its own arguments. If an
        /// export used another convention, an x86 process would unbalance the stack on return.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 IR_GetAPIDate();    //抓出日期, 沒用

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetComPortStatus(byte ucPort); //檢查Port狀態   0:ok

        /// <summary>
        /// All five settings go by value as bytes, so values such as a baud index are limited to 0
        /// to 255 and are not checked on the managed side.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_OpenCom(byte comPortNo, byte ucBaudIndex, byte ucData,byte ucParity, byte ucStop); 

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_CloseCom(byte ucPort);   //ucPort=1,close 0, Port1

        /// <summary>
        /// [In] on a by-value struct passes a copy, so nothing the native side writes to
        /// SBasicSetting comes back to the caller.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SetBasicSetting(byte ucPort, byte ucNetID, [In] BasicSetParams SBasicSetting); //write basic seetting

        /// <summary>
        /// ref passes the struct's address, so the native side fills the caller's variable in
        /// place. C# also requires the variable to be assigned before the call, so a
        /// default-initialised BasicSetParams must exist first. IR_ChkModuleName below uses the
        /// same ref pattern to return a UInt16 module index.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetBasicSetting(byte ucPort, byte ucNetID, ref BasicSetParams SBasicSetting); //讀取basic setting
                                                                                                                    //auto detect module bd rate
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_ChkModuleName(byte ucPort, byte ucNetID, ref UInt16 pwModuleIndex);

        /// <summary>
        /// ucMode is a raw byte; the managed side accepts any value, not only the two documented
        /// modes.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_LrnModeSet(byte ucPort, byte ucNetID, byte ucMode); //0: normal, 1: learn
                                                                                          

        /// <summary>
        /// pusIsOK is written back through ref. usTimeout is a UInt16, so it cannot exceed 65535
        /// units, while the TCP and UDP versions take an Int32 timeout.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_IsIRLearnOK(byte ucPort, ref UInt16 pusIsOK, UInt16 usTimeout); // indicate learn ok



        /// <summary>
        /// Takes only port, net ID and module index with no data array; IR_SetIRCmdSummary1 below
        /// is the variant that also sends caller-supplied UInt16 data.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SetIRCmdSummary(byte ucPort, byte usNetID, UInt16 usIrModuleIndex);  //Cal Check

        /// <summary>
        /// SizeParamIndex = 4 ties dataArr to usInElementCnt. Because UInt16 is blittable, the
        /// marshaler pins the array and passes its address, so usInElementCnt must not exceed
        /// dataArr.Length or the native side reads past it.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SetIRCmdSummary1(byte ucPort, byte usNetID, UInt16 usIrModuleIndex,
                                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] UInt16[] dataArr,
                                    UInt16 usInElementCnt);//Cal Check


        /// <summary>
        /// The UInt16 array is pinned rather than copied, so values the native side writes into
        /// dataArr are visible to the caller after the call even without an [Out] attribute. The
        /// array must already be allocated with at least usInElementCnt elements.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetIRCmdSummary(byte ucPort, byte usNetID, UInt16 usIrModuleIndex,
                                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] UInt16[] dataArr,
                                    UInt16 usInElementCnt );//Cal Check



        /// <summary>
        /// usIrCmdNumber selects which command slot the learned signal is tied to; its valid range
        /// is checked only natively, and IR_E_ILL_IRCMD_NO is the code whose name fits an
        /// out-of-range number.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetIRCmdAfterLearn(byte ucPort, byte ucNetID, UInt16 usIrCmdNumber); 

        /// <summary>
        /// Like the other Buffer methods in this file, it takes no port, socket or net ID, so it
        /// identifies data only by command number. Its result values line up with
        /// IR_E_IRCMD_DATA_EMPTY (0) and IR_E_IRCMD_DATA_EXIST (1).
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_ChkIrDataExistInBuffer(UInt16 usIrCmdNumber);

        /// <summary>
        /// Each byte array is paired with a capacity passed by value (SizeParamIndex 2 and 5) and
        /// an actual length written back through ref. The caller reads only the first
        /// usDevNameByteArrOutLen and usIrCmdNameByteArrOutLen bytes of the two arrays. Both arrays
        /// are pinned, so the native side writes into them directly.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetIrDevCmdNameInBuffer(UInt16 usIrCmdNumber,
                                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] ucIrDevNameStr,
                                    UInt16 ucDevNameUcLen,
                                    ref UInt16 usDevNameByteArrOutLen,
                                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)] byte[] ucIrCmdNameStr,
                                    UInt16 ucIrCmdNameUcLen,
                                    ref UInt16 usIrCmdNameByteArrOutLen);




        /// <summary>
        /// Names go in as raw bytes, so the caller chooses the text encoding before the call. Each
        /// length argument must not exceed its array's length.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SetIrDevCmdNameInBuffer(UInt16 usIrCmdNumber,
                                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] ucIrDevNameArr,//ms
                                UInt16 usDevNameUcLen,
                                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] ucIrCmdNameArr, //ms
                                UInt16 usIrCmdNameUcLen );



        /// <summary>
        /// ucIrOutputCh is a plain byte with no managed range check; the channel is validated, if
        /// at all, by the native side.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_EmitIrSignal(byte ucPort, byte ucNetID, UInt16 usIrCmdNumber, byte ucIrOutputCh); 

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_RunCommand(byte ucPort, byte ucNetID, UInt16 usIrCmdNumber, byte ucIrOutputCh); //  trigger timing the same as IR_EmitIrSignal()



        //一次同時傳送多筆資料 


        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_DLOneIRDataToModule(byte ucPort,
                                        byte ucNetID, UInt16 usIrCmdNumber);//要random // 0090 Download 1 IR data to module //this is new function in now DLL



        /// <summary>
        /// Same parameters as IR_DLOneIRDataToModule above. The two methods are paired for moving
        /// one command's data between the module and the library.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_LDOneIRDataToAPI(byte ucPort,
                                        byte ucNetID, UInt16 usIrCmdNumber);// 0099, this is new function in now DLL,



        /// <summary>
        /// Takes only the port, not a net ID, unlike most serial calls above.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_ResetIRModule(byte ucPort); //超時200ms

        /// <summary>
        /// Returns an int, while the matching setter below takes a UInt16. A value read here can
        /// therefore only be passed back unchanged if it fits 0 to 65535.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetModbusRecvTimeout(); //以MS為單位

        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void IR_SetModbusRecvTimeout(UInt16 recvTout); //以MS為單位

        /// <summary>
        /// This method and the next take a command number and a module index but no port, so they
        /// act without any open connection.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_ClearOneIRLrnDataInAPI(UInt16 usIrCmdNumber,
                                        UInt16 usIrModuleIndex);//清除一個IR學習資料區內IRLrn資料

        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_ClearOneIRDeiveCmdNameInAPI(UInt16 usIrCmdNumber,
                                            UInt16 usIrModuleIndex);//清除一個IR學習資料區內DevCmdName資料

        /// <summary>
        /// Reads the summary from the library's buffer rather than from a device, which is why no
        /// port or socket is passed. The dataArr count rule is the same as for IR_GetIRCmdSummary.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_GetIRCmdSummaryBuffer(UInt16 usIrModuleIndex,
                                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] UInt16[] dataArr,
                                        UInt16 usInElementCnt);
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SetIRCmdSummaryBuffer(UInt16 usIrModuleIndex,
                                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] UInt16[] dataArr,
                                        UInt16 usInElementCnt);








        /******************************************************
        *
        *  File utility
        *
        ******************************************************/

        //save learned IR module
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int   IR_LoadIRCmdsFromFile(string filepath);//讀檔


        /// <summary>
        /// CharSet.Ansi marshals filepath as a null-terminated string in the system ANSI code page,
        /// the same as IR_LoadIRCmdsFromFile above, so path characters outside that code page may
        /// not survive the conversion.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int    IR_SaveIRCmdsToFile(string filepath); //存檔

        //TMP IR_LoadIRCmdsFromTMPFile, IR_SaveIRCmdsToTMPFile, IR_GetIRCmdsFromTMPFile,IR_GetIRCmdsToTMPFile
        //因為不是存在api, 所以省略

        ///******************************************************
        //*
        //*  Network utility
        //*
        //******************************************************/

        //Get info of Network  //check有幾個NIC
        //parameter of Index是網絡卡的Index
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void IR_ChkNIC(ref int iNiCnt);

        //szDescStr:網路卡描述, strlen小於39
        //usDesStrLen應>39, usDescStrLen 是網路卡描述字元長度
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void IR_GetNICInfo(Byte ucIndex, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] szDescStr,
                                Int32 usDescStrLen, ref Int32 ucRtnDecrLen, ref uint ulIPAddr);//ok

        //search Modules in the same LAN  //輸入網路卡IP位址
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void IR_EthSearchModules(UInt32 ulIPAddrNIC, ref Byte pucModuleCnt, UInt16 usTimeout);

        //get 個 module's info 
        // usCntIndex 為modle , SearchRespEth為輸出結果
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void IR_EthGetSearchModuleInfo(UInt16 usCntIndex, ref SearchRespEth ModuleInfo);



        ///******************************************************
        //*
        //*  (for TCP) utility
        //*
        //******************************************************/


        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_TCPNew();

        /// <summary>
        /// Differs from IR_MTCP_TCPNew only by binding to a chosen NIC, identified by the same uint
        /// address type that IR_GetNICInfo returns.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_TCPNew1(uint ulNicIPAddr);

        /// <summary>
        /// Takes the handle from one of the TCPNew methods. Once closed, that int should not be
        /// passed to other IR_MTCP_ calls.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_TCPClose(int hSocketTCP); //關閉socket

        //常用 查找Module,   netid為IP addrs的Index值, 可以任意輸入數字
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_Connect(int hSocketTCP, uint ulIPAddr, byte ucNetID, UInt16 timeoutMs);

        //發送訊息
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_Send(int hSocketTCP, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] messageArr,
                                                int length);

        /// <summary>
        /// Takes nothing and returns nothing, so any output it produces goes somewhere other than
        /// the caller.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void PrintNetworkInterfaceInfos();

        //從伺服端接收資料 , sReceiveData * length Return number of bytes received
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_Receive(int hSocketTCP, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] messageArr,
                                                 int length);

        //IR_MTCP_Receive Timeout Version,, socket receive func的優化版
        //sRecvMsgLen為輸出結果, 應為int類型
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_ReceiveT(int hSocketTCP, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] messageArr,
                                                int usRecvMsgArrLen, ref Int32 usRecvMsgLen, Int32 sTout);

        ////////////////////////////////////////////////////////
        //
        //  允許一次接收多筆字串
        //
        ////////////////////////////////////////////////////////
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_BinarySendRecv(int hSocketTCP, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] pucSendMsgArr,
                            UInt16 usSendMsgArrLen, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] Byte[] pucRecvMsgArr,
                            UInt16 usRecvMsgArrLen, ref UInt16 usRecvMsgLen, UInt16 usTimeout);

        /// <summary>
        /// This getter and setter pair follows the same int-out, UInt16-in pattern as the serial
        /// IR_GetModbusRecvTimeout and IR_SetModbusRecvTimeout.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_GetModbusRecvTimeout(); //指Socket的timeout

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void IR_MTCP_SetModbusRecvTimeout(UInt16 recvTout); //指Socket的timeout

        //與COM不同, MTCP Version要直接輸入pEBasicSettingMTCP
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_GetBasicSetting(int hSocketTCP, ref BasicSetParamsMTCP pEBasicSettingMTCP); //basic setting with network

        //與COM不同, Reset state由下方ucReset決定   ucReset = 0 表示不reset
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_SetBasicSetting(int hSocketTCP, [In] BasicSetParamsMTCP EBasicSettingMTCP, Byte ucReset);

        /// <summary>
        /// This method and those below drop the net ID argument used by the serial versions; the
        /// socket handle alone selects the module.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_RebootIRModule(int hSocketTCP);

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_LrnModeSet(int hSocketTCP, Byte ucMode); //0:Normal, 1:Learn,  Set module to learn mode or not

        /// <summary>
        /// The timeout here is an Int32, so it is not capped at 65535 like the serial
        /// IR_IsIRLearnOK, and a negative value passes through unchanged to the native side.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_IsIRLearnOK(int hSocketTCP, ref UInt16 pusIsOK, Int32 sTimeout); //檢查IR學習進度 Timeout最好5-20秒

        /// <summary>
        /// Mirrors IR_GetIRCmdAfterLearn with the handle in place of port and net ID.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_GetIRCmdAfterLearn(int hSocketTCP, UInt16 usIrCmdNumber); //get IR

        /// <summary>
        /// IR_MTCP_EmitIrSignal and IR_MTCP_RunCommand share one signature, so a caller can swap
        /// one for the other without changing arguments.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_EmitIrSignal(int hSocketTCP, UInt16 usIrCmdNumber, Byte ucIrOutputCh);

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_RunCommand(int hSocketTCP, UInt16 usIrCmdNumber, Byte ucIrOutputCh); //  trigger timing the same as IR_EmitIrSignal()

        /// <summary>
        /// IR_MTCP_DLOneIRDataToModule and IR_MTCP_LDOneIRDataToAPI below keep the serial pair's
        /// parameters, minus port and net ID.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_DLOneIRDataToModule(int hSocketTCP, UInt16 usIrCmdNumber);


        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_LDOneIRDataToAPI(int hSocketTCP, UInt16 usIrCmdNumber);

        //使用此檢查連線是否正常
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_ChkModuleName(int hSocketTCP, ref UInt16 pwModuleIndex);


     
        /// <summary>
        /// usDataArr is the third parameter (index 2), so SizeParamIndex = 3 points at
        /// usInElementCnt. The pinned array is written in place, as in the serial version.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_GetIRCmdSummary(int hSocketTCP, UInt16 usIrModuleIndex,
                                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] UInt16[] usDataArr,
                                    UInt16 usInElementCnt);

        /// <summary>
        /// Sends no data; IR_MTCP_SetIRCmdSummary1 below is the form that passes a caller-supplied
        /// UInt16 array and count.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_SetIRCmdSummary(int hSocketTCP, UInt16 usIrModuleIndex);
         
        /// <summary>
        /// usInElementCnt must not exceed usDataArr.Length, since the pinned array is passed by
        /// address with no managed bounds check.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MTCP_SetIRCmdSummary1(int hSocketTCP, UInt16 usIrModuleIndex,
                                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] UInt16[] usDataArr,
                                        UInt16 usInElementCnt);  



        ///******************************************************
        //*
        //*  UDP Client FUNCTION
        //*
        //******************************************************/

        //不看ucNetID可以直接輸入任意值
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_UDPNew(UInt32 ulIPAddr, Byte ucNetID);



        /// <summary>
        /// Adds a NIC address before the module address, unlike IR_MUDP_UDPNew above, which takes
        /// only the module address and a net ID.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_UDPNew1(UInt32 ulNicIPAddr, UInt32 ulIPAddr, Byte ucNetID);//應注意Length是否與C++相同


        /// <summary>
        /// Releases a handle from IR_MUDP_UDPNew or IR_MUDP_UDPNew1. The UDP and TCP handles are
        /// both plain ints, so the type system does not stop one being passed to the other's Close.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_UDPClose(int hSocketUDP);//關掉

        ////////////////////////////////////////////////////////
        ////
        ////  允許一次接收多筆字串
        ////
        ////////////////////////////////////////////////////////

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_BinarySendRecv(int hSocketUDP, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] pucSendMsgArr,
                                                ushort usSendMsgArrLen, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] pucRecvMsgArr,
                                                              ushort usRecvMsgArrLen, ref ushort usRecvMsgLen, UInt32 usTimeout);


        //IR_MUDP_ReceiveT函式中usRecvMsgLen很奇怪
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_ReceiveT(int hSocketUDP,
                                                  [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] pucRecvMsgArr, 
                                                  UInt16 usRecvMsgArrLen, ref int usRecvMsgLen, int sTout);



        /// <summary>
        /// Declared with the same parameter types as IR_MUDP_ReceiveT (ushort and UInt16 are the
        /// same type) but bound to a separate export. The received length comes back through the
        /// ref int, and only that many bytes of pucRecvMsgArr are meaningful.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]//最常用, 學習自串口檢測他是否在線
        public static extern int IR_MUDP_ReceiveT1(int hSocketUDP, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] Byte[] pucRecvMsgArr, 
                                                    ushort usRecvMsgArrLen, ref int usRecvMsgLen, int sTout);


        //自定義Binary Data ,和下方的輸入一起看, 下面這兩個函數 //UDPApi.cs
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_GetBasicSetting(int hSocketUDP, ref BasicSetParamsMTCP pEBasicSettingMTCP);

        /// <summary>
        /// No [In] here, but a value-type argument passed by value is marshaled in only by default,
        /// so this behaves like IR_MTCP_SetBasicSetting. ucReset has the same meaning as there.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_SetBasicSetting(int hSocketUDP, BasicSetParamsMTCP pEBasicSettingMTCP, Byte ucReset);

        /// <summary>
        /// Each UDP method below mirrors its IR_MTCP_ counterpart with hSocketUDP in place of
        /// hSocketTCP.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_RebootIRModule(int hSocketUDP);

        /// <summary>
        /// Unlike IR_MTCP_SetModbusRecvTimeout and IR_SetModbusRecvTimeout, which return void, the
        /// UDP setter below returns an int result.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_GetModbusRecvTimeout();


        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_SetModbusRecvTimeout(UInt16 recvTout);



        //learn相關
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_LrnModeSet(int hSocketUDP, Byte ucMode);     //設定模式

        /// <summary>
        /// Int32 timeout, as in the TCP version; the learn-complete flag comes back through
        /// pusIsOK.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_IsIRLearnOK(int hSocketUDP, ref UInt16 pusIsOK, Int32 sTimeout);    //讀取目前的狀態

        /// <summary>
        /// IR_MUDP_EmitIrSignal and IR_MUDP_RunCommand share a signature, matching the TCP and
        /// serial pairs.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_EmitIrSignal(int hSocketUDP, UInt16 usIrCmdNumber, Byte ucIrOutputCh);  //發射學習到的訊號

        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_RunCommand(int hSocketUDP, UInt16 usIrCmdNumber, Byte ucIrOutputCh);

        /// <summary>
        /// Tied to a learned signal by command number, as in the serial and TCP forms.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_GetIRCmdAfterLearn(int hSocketUDP, UInt16 usIrCmdNumber);


        //快閃相關
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_DLOneIRDataToModule(int hSocketUDP, UInt16 usIrCmdNumber);//dll檔專屬函式

        /// <summary>
        /// Pairs with IR_MUDP_DLOneIRDataToModule above, with the same handle and command-number
        /// arguments.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_LDOneIRDataToAPI(int hSocketUDP, UInt16 usIrCmdNumber);//dll檔專屬函式

        //使用此檢查連線是否正常
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_ChkModuleName(int hSocketUDP, ref UInt16 pwModuleIndex);

        //Summary相關 Summary指檔頭
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_GetIRCmdSummary(int hSocketUDP, UInt16 usIrModuleIndex,
                                    [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] UInt16[] usDataArr,
                                    UInt16 usInElementCnt);

        /// <summary>
        /// Sends no data array; IR_MUDP_SetIRCmdSummary1 is the array-carrying form.
        /// IR_MUDP_GetIRCmdSummary above has the same array and count rules as the TCP version.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_SetIRCmdSummary(int hSocketUDP, UInt16 usIrModuleIndex);

        /// <summary>
        /// As with the other Summary1 methods, the count must not exceed usDataArr.Length.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_MUDP_SetIRCmdSummary1(int hSocketUDP, UInt16 usIrModuleIndex,
                                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] UInt16[] usDataArr,
                                        UInt16 usInElementCnt);



        /// <summary>
        /// Returns a ushort, unlike the UInt32 of IR_GetAPIVersion, so the two version values come
        /// back in different widths.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Get_UartLib_Version();

        /// <summary>
        /// EntryPoint binds this managed name to the export Send_Recv_Modbus_Cmd, so renaming the
        /// C# method does not change which native function is called. The request and response
        /// arrays are sized by wRequestLen and wResponseLen.
        /// </summary>
        [DllImport("irlrnapi.dll", EntryPoint = "Send_Recv_Modbus_Cmd", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort IR_Send_Recv_Modbus_Cmd(byte ucPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] ucMBRequest, ushort wRequestLen, 
                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] ucMBResponse, ushort wResponseLen, ushort wTimeout);

        /// <summary>
        /// Changes only the baud index on an already open port, whereas IR_ComConfigMaster below
        /// takes the full serial setting set, like IR_OpenCom.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SetBaudrate(byte ucPort, byte ucBaudrateIndex);

        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_ComConfigMaster(byte cPort, byte ucBaudrateIndex, byte cData, byte cParity, byte cStop);

        /// <summary>
        /// Takes no arguments; only its ushort result reaches the caller.
        /// </summary>
        [DllImport("irlrnapi.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort IR_TestUnicodeFile();

        /// <summary>
        /// The three Uart.dll methods bind to a separate native library. It is loaded on the first
        /// call to one of them, so a missing file surfaces as DllNotFoundException at that call,
        /// not at startup.
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Send_Binary(byte cPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] szCmd, int iLen);

        /// <summary>
        /// wTimeOut precedes wLen, while SizeParamIndex = 3 correctly names wLen as the buffer
        /// size; the number of bytes received comes back through ref wT.
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Receive_Binary(byte cPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] szResult, 
                                                                                            ushort wTimeOut, ushort wLen, ref ushort wT);

        /// <summary>
        /// One call sends ByteCmd (in_Len bytes) and receives into ByteResult (out_Len capacity).
        /// Both arrays are pinned, so the response lands directly in ByteResult.
        /// </summary>
        [DllImport("Uart.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern ushort Send_Receive_Binary(byte cPort, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] ByteCmd,
                                                    ushort in_Len,                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] ByteResult,
                                                                ushort out_Len, ushort wTimeOut);

        // 這兩個可以對接
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static extern string StringReturnAPI01();

        /// <summary>
        /// The plain string goes in as a null-terminated ANSI copy that exists only for the call.
        /// StringReturnAPI01 above returns an LPStr, and the marshaler frees that returned pointer
        /// with CoTaskMemFree, so the native side must allocate it that way.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern ushort StringInputAPI01(string strInput);


        /// <summary>
        /// Same return marshaling as StringReturnAPI01: the native char* is copied into a managed
        /// string and then freed with CoTaskMemFree.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]//Done.
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static extern string StringOutputAPI01(); //API將str傳上來

        /// <summary>
        /// A BStr return is read as a UTF-16 BSTR regardless of CharSet.Ansi, and the marshaler
        /// frees it with SysFreeString after copying.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.BStr)]//str 傳到API 是UCHAR
        public static extern string StringReturnAPI02(); //回傳char* 會有問題, 有重複的, 

        /// <summary>
        /// The explicit BStr attribute overrides CharSet.Ansi, so the marshaler allocates a UTF-16
        /// BSTR for the call and frees it afterwards. Characters outside the ANSI code page
        /// therefore reach the native side intact.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern ushort StringInputAPI02([MarshalAs(UnmanagedType.BStr)]string strInput);//=BSTR可解決Unicode In API

        /// <summary>
        /// Marshaled the same way as StringReturnAPI02: read as a BSTR and freed by the marshaler
        /// after copying.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.BStr)]// 字符型返回值(顯示有字)
        public static extern string StringOutputAPI02(); //可接受StringBuilder, IN C#的Format

        /// <summary>
        /// With no MarshalAs, CharSet.Ansi applies, so this sends an ANSI copy like
        /// StringInputAPI01 rather than the BSTR of StringInputAPI02.
        /// </summary>
        [DllImport(@"irlrnapi.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern ushort StringInputAPI03(string strInput); //輸入測試


    }
}
