using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// A TCP connection to a game server that speaks in lines of tab-separated fields. Each complete line
    /// received is raised by OnCommandReceived with its "\n"; a line split over several packets is
    /// put together first. SendCommand sends a command line as it is given.
    /// </summary>
    public class AsyncSocketClient
    {
        public Socket ObjSocket { get; set; }
        public bool Connected { get; set; }
        /// <summary>Set by the table when it expects the server to close this connection on purpose.</summary>
        public int KeepAliveCounter { get; set; }
        public ICommand SendCommand { get; private set; }

        public event Action<string> OnCommandReceived;
        public event Action<bool> OnConnected;
        public event Action<SocketAsyncEventArgs> OnDisconnected;

        readonly StringBuilder ReceivedText = new StringBuilder();

        public AsyncSocketClient()
        {
            SendCommand = new Command<string>(Send);
        }

        /// <summary>Connects at once when Connect is true; Connected then tells whether it worked.</summary>
        public AsyncSocketClient(IPAddress ServerIP, int ServerPort, bool Connect) : this()
        {
            if (Connect)
            {
                this.Connect(ServerIP, ServerPort);
            }
        }

        public void Connect(IPAddress ServerIP, int ServerPort)
        {
            try
            {
                ObjSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                ObjSocket.Connect(new IPEndPoint(ServerIP, ServerPort));
                Connected = ObjSocket.Connected;
                if (Connected)
                {
                    Task.Run(() => ReceiveLoop(ObjSocket));
                }
            }
            catch (Exception ex)
            {
                Connected = false;
                ModCommon.TraceLog("Error AsyncSocketClient-Connect " + ServerIP + ":" + ServerPort + " " + ex.Message);
            }
            OnConnected?.Invoke(Connected);
        }

        async Task ReceiveLoop(Socket socket)
        {
            byte[] buffer = new byte[8192];
            Decoder decoder = Encoding.UTF8.GetDecoder();
            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
            try
            {
                while (true)
                {
                    int count = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), SocketFlags.None);
                    if (count == 0)
                    {
                        break;
                    }
                    int charCount = decoder.GetChars(buffer, 0, count, chars, 0);
                    ReceivedText.Append(chars, 0, charCount);
                    RaiseCompleteLines();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-ReceiveLoop " + ex.Message);
            }
            // A socket that the caller has already replaced or dropped raises nothing. A dropped
            // link's socket is closed, so it reports not connected, as the table's reconnect reads it.
            if (socket == ObjSocket)
            {
                socket.Close();
                Connected = false;
                OnDisconnected?.Invoke(new SocketAsyncEventArgs());
            }
        }

        void RaiseCompleteLines()
        {
            string text = ReceivedText.ToString();
            int end = text.LastIndexOf('\n');
            if (end < 0)
            {
                return;
            }
            ReceivedText.Remove(0, end + 1);
            foreach (string line in text.Substring(0, end).Split('\n'))
            {
                try
                {
                    OnCommandReceived?.Invoke(line + "\n");
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error AsyncSocketClient-OnCommandReceived " + ex.Message);
                }
            }
        }

        void Send(string command)
        {
            try
            {
                if (ObjSocket != null && Connected)
                {
                    ObjSocket.Send(Encoding.UTF8.GetBytes(command));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-Send " + ex.Message);
            }
        }

        /// <summary>Closes the connection without raising OnDisconnected.</summary>
        public void Close()
        {
            try
            {
                Socket socket = ObjSocket;
                ObjSocket = null;
                Connected = false;
                socket?.Close();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-Close " + ex.Message);
            }
        }
    }
}
