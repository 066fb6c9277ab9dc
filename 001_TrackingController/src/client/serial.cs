/*
 * Drives a Windows serial port through kernel32 calls on a single handle, hComm, which all the
 * methods share. PortInitialize must run first: it opens the port for exclusive read and write,
 * sets 500 ms read and write timeouts, and applies the baud rate, parity, byte size and stop bits;
 * Read and Write throw while the handle is invalid. monitorSerialPort loops on receive events,
 * reads up to 512 bytes each time, appends non-blank data to log.dat and passes longer strings to
 * ClientForm.receiveFromComPort. Close releases the handle.
 */
namespace client
{
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public delegate void MessageHandler(SerialPortEventArgs e);

    public class SerialPort
    {

        /// <summary>
        /// These native layouts are passed by ref to the Win32 calls below, so their field order
        /// and sizes must stay as declared.
        /// </summary>
        private struct COMMTIMEOUTS
        {
            public int ReadIntervalTimeout;
            public int ReadTotalTimeoutMultiplier;
            public int ReadTotalTimeoutConstant;
            public int WriteTotalTimeoutMultiplier;
            public int WriteTotalTimeoutConstant;
        }
        private struct DCB
        {
            public int DCBlength;
            public int BaudRate;
            // fBinary to fDummy2 are bit fields packed into one 32-bit word.
            public int Flags;
            public UInt16 wReserved;
            public UInt16 XonLim;
            public UInt16 XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public char XonChar;
            public char XoffChar;
            public char ErrorChar;
            public char EofChar;
            public char EvtChar;
            public UInt16 wReserved1;
        }
        /// <summary>
        /// Passed zeroed on every call, and because the port is opened with flags 0 the calls
        /// complete before returning.
        /// </summary>
        private struct OVERLAPPED
        {
            public Int32 Internal;
            public Int32 InternalHigh;
            public Int32 Offset;
            public Int32 OffsetHigh;
            public Int32 hEvent;
        }

        private const UInt32 GENERIC_READ = 0x80000000;
        private const UInt32 GENERIC_WRITE = 0x40000000;
        private const Int32 OPEN_EXISTING = 3;
        private const Int32 INVALID_HANDLE_VALUE = -1;
        private const Int32 EV_RXCHAR = 1;

            [DllImport("kernel32")]
        static extern Int32 CreateFile(
               String lpFileName,
               UInt32 dwDesiredAccess,
               Int32 dwShareMode,
               Int32 lpSecurityAttributes,
               Int32 dwCreationDisposition,
               Int32 dwFlagsAndAttributes,
               Int32 hTemplateFile);

        [DllImport("kernel32")]
        static extern bool GetCommState(
               Int32 hFile,
               ref DCB lpDCB);

        [DllImport("kernel32")]
        static extern bool BuildCommDCB(
               String lpDef,
               ref DCB lpDCB);

        [DllImport("kernel32")]
        static extern bool SetCommState(
               Int32 hFile,
               ref DCB lpDCB);

        [DllImport("kernel32")]
        static extern bool GetCommTimeouts(
               Int32 hFile,
               ref COMMTIMEOUTS lpCommTimeouts);

        [DllImport("kernel32")]
        static extern bool SetCommTimeouts(
               Int32 hFile,
               ref COMMTIMEOUTS lpCommTimeouts);

        [DllImport("kernel32")]
        static extern bool ReadFile(
               Int32 hFile,
               Byte[] lpBuffer,
               Int32 nNumberOfBytesToRead,
               ref Int32 lpNumberOfBytesRead,
               ref OVERLAPPED lpOverlapped);

        [DllImport("kernel32")]
        static extern bool WriteFile(
               Int32 hFile,
               Byte[] lpBuffer,
               Int32 nNumberOfBytesToWrite,
               ref Int32 lpNumberOfBytesWritten,
               ref OVERLAPPED lpOverlapped);

        [DllImport("kernel32")]
        static extern bool CloseHandle(
               Int32 hObject);

		[DllImport("Kernel32.dll")]
		private static extern int SetCommMask(int hFile, int dwEvtMask);

		[DllImport("Kernel32.dll")]
		private static extern int WaitCommEvent(int hFile, ref int lpEvtMask, ref OVERLAPPED lpOverlapped);

        public String PortNum;
        public Int32 BaudRate;
        public Byte ByteSize;
        public Byte Parity;
        public Byte StopBits;
        public Int32 ReadTimeout;
        /// <summary>
        /// Starts invalid and is set only by PortInitialize. Read, Write, Close and the monitor
        /// loop all use it.
        /// </summary>
        public Int32 hComm = INVALID_HANDLE_VALUE;
        /// <summary>
        /// Holds 1 after PortInitialize succeeds and 0 after it fails.
        /// </summary>
        public Int32 InitOK;
        /// <summary>
        /// Holds the bool result of the last ReadFile call.
        /// </summary>
        public Boolean hCommRead = false;
        public Byte[] InByteData;
        public Byte[] OutByteData;
	    public bool Opened = false;
         
        /// <summary>
        /// These are defaults only; PortInitialize overwrites all five settings.
        /// </summary>
        public SerialPort()
        {
            PortNum = "COM1:";
            BaudRate = 1200;
            ByteSize = 8;
            Parity = 0;
            StopBits = 1;
        }

        public bool PortInitialize(string aPortNum, int aBaudrate, 
				byte aByteSize, byte aParity, byte StopBits)
        {
            try
            {
		        PortNum= aPortNum;
		        BaudRate= aBaudrate;
		        ByteSize=aByteSize;
		        Parity=aParity;
		        this.StopBits=StopBits;
                InitOK = 1;

                 DCB dcbCommPort = new DCB();
                 COMMTIMEOUTS ctoCommPort = new COMMTIMEOUTS();

                 // Share mode 0 opens the port exclusively, so the call fails while another handle
                 // holds it. Flags 0 means no overlapped I/O.
                 hComm = CreateFile(PortNum,
                                     GENERIC_READ | GENERIC_WRITE,
                                     0,
                                     0,
                                     OPEN_EXISTING,
                                     0,
                                     0);
                 // This throw is caught below, so a failed open returns false with InitOK 0
                 // instead of propagating.
                 if (hComm == INVALID_HANDLE_VALUE)
                     throw (new System.ApplicationException("Open the serial port failed!"));
                 GetCommTimeouts(hComm, ref ctoCommPort);
                 // With the interval and multipliers at 0, a read waits at most 500 ms in total
                 // and returns whatever arrived, possibly nothing. Writes likewise give up after
                 // 500 ms.
                 ctoCommPort.ReadIntervalTimeout = 0;
                 ctoCommPort.ReadTotalTimeoutConstant = 500;
                 ctoCommPort.ReadTotalTimeoutMultiplier = 0;

                 ctoCommPort.WriteTotalTimeoutMultiplier = 0;
                 ctoCommPort.WriteTotalTimeoutConstant = 500;

                 SetCommTimeouts(hComm, ref ctoCommPort);

                 // DCBlength must hold the struct size. GetCommState fills in the current
                 // settings, so only the four fields below change and flow control and the other
                 // flags are kept.
                 dcbCommPort.DCBlength = System.Runtime.InteropServices.Marshal.SizeOf(dcbCommPort);

                 GetCommState(hComm, ref dcbCommPort);
                 dcbCommPort.BaudRate = BaudRate;
                 dcbCommPort.Parity = Parity;
                 dcbCommPort.ByteSize = ByteSize;
                 dcbCommPort.StopBits = StopBits;

                 SetCommState(hComm, ref dcbCommPort);
                 Opened = true;
                return true;

            }
            catch 
            {
                InitOK = 0;
                return false;
            }
        }

        public void Close()
        {
            if (hComm != INVALID_HANDLE_VALUE)
                CloseHandle(hComm);
        }


        /// <summary>
        /// Writes synchronously, and the count of bytes written is not returned.
        /// </summary>
        public void Write(Byte[] WriteBytes)
        {
            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED OverlappedTemp = new OVERLAPPED();
	                Int32 lpNumberOfBytesWritten = 0;

	                WriteFile(hComm, WriteBytes, WriteBytes.Length, ref lpNumberOfBytesWritten, ref OverlappedTemp);
            }
            else
	            throw (new System.ApplicationException("open the serial port fialed!"));
        }
        /// <summary>
        /// Returns only the bytes actually read. Read(512) with 20 bytes waiting gives a 20-byte
        /// array, and a timeout with nothing received gives an empty one.
        /// </summary>
        public Byte[] Read(Int32 NumBytes)
        {
            Byte[] InputData = new Byte[NumBytes];
            if (hComm != INVALID_HANDLE_VALUE)
            {
                OVERLAPPED OverlappedTemp = new OVERLAPPED();
                Int32 NumBytesRead = 0;
                hCommRead = ReadFile(hComm, InputData, NumBytes, ref NumBytesRead, ref OverlappedTemp);
                Byte[] RInputData = new Byte[NumBytesRead];
                Array.Copy(InputData, RInputData, NumBytesRead);
                return RInputData;
            }
            else
                throw (new System.ApplicationException("open the serial port fialed!!"));
        }

		/// <summary>
		/// Blocks the calling thread until aParent.m_stop is seen after a receive event, or until a
		/// wait fails because the port is closed or its handle is invalid.
		/// </summary>
		public void monitorSerialPort(ClientForm aParent)
		{
			int dwEvtMask = 0;
            OVERLAPPED OverlappedTemp = new OVERLAPPED();
			// EV_RXCHAR makes WaitCommEvent return when a character arrives. The mask is set again
			// before each wait and after each handled event.
			SetCommMask(hComm, EV_RXCHAR); 
			while (true)
			{ 
				SetCommMask(hComm, EV_RXCHAR); 
				if (WaitCommEvent( hComm, ref dwEvtMask, ref OverlappedTemp) == EV_RXCHAR) //wait to receive a event
				{
								
					// log.dat is relative to the current directory and is opened and closed for
					// every event, even when nothing is written.
					StreamWriter fileInput = File.AppendText("log.dat");
                    char[] chars;
					byte[] InputData;
					string strReceived = null;
					InputData = Read(512);
					chars = new char[InputData.Length];
					// Array.Copy widens each byte to the char with the same code value, one char
					// per byte.
					Array.Copy(InputData, chars, InputData.Length);
					strReceived = new string(chars);
					if(strReceived.Trim().Length > 0)
						fileInput.Write(chars);
					fileInput.Close();
                    // Only text longer than 17 characters after trimming is forwarded, so a
                    // 10-character fragment is logged above but not passed on.
                    if(strReceived.Trim().Length > 17)
					    aParent.receiveFromComPort(strReceived);
					if(aParent.m_stop)
						break;
					SetCommMask(hComm, EV_RXCHAR); 
				}
				else
					break;
			} 
		}

    }
}
