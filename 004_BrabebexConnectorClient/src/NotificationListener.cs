/*
 * Keeps a TCP notification connection to the given host open on a background thread, reconnecting
 * after each close or failure, and turns NEW_BIT notification lines into Bit objects raised
 * through OnNewBit. Start launches ListenerThread. For each connection it sends the device id,
 * starts a reader thread for incoming JSON lines, then sends an "ok" heartbeat every 40 seconds or
 * whenever _heartBitEvent is signalled. Stop sets _stopEvent, which ends both the heartbeat wait
 * and the 10 second reconnect pause, then joins the thread. Every connection attempt ends with
 * OnDisconnected, preceded by OnConnectionError when an exception escaped.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Brabebex.Caching;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
    internal class NotificationListener:IDisposable
    {
        

        /// <summary>
        /// Heartbeats sent on one connection before it is closed and reopened. With the 40 s wait
        /// this caps a connection at 30 × 40 s = 1200 s, and less when heartbeats are forced.
        /// </summary>
        private const int PingsToSuicide = 30;
        
        public event Action OnConnected;
        public event Action<Bit> OnNewBit;
        public event Action<Exception> OnConnectionError;
        public event Action OnDisconnected;

        
        private readonly IBitsFactory _bitsFactory;
        private readonly IRestApi _restApi;
        private readonly Device _device;
        private readonly String _hostName;
        private readonly Int32 _port;

        private Thread _listenerThread;

        /// <summary>
        /// _stopEvent is manual-reset, so once Stop sets it every later wait in ListenerThread sees
        /// it. _heartBitEvent is auto-reset, so each Set releases one wait.
        /// </summary>
        private ManualResetEvent _stopEvent;
        private AutoResetEvent _heartBitEvent; 


        internal NotificationListener(IRestApi restApi, string hostName, int port, Device device, IBitsFactory bitsFactory)
        {
            _restApi = restApi;
            _bitsFactory = bitsFactory;
            _device = device;
            this._hostName = hostName;
            this._port = port;
        }

        public void Start()
        {
            // A second Start while the thread exists is ignored. Both events are created fresh, so
            // a Start after Stop does not see the old stop signal.
            if (this._listenerThread != null)
            {
                return;
            }
            _stopEvent = new ManualResetEvent(false);
            _heartBitEvent = new AutoResetEvent(false);
            this._listenerThread = new Thread(this.ListenerThread);
            _listenerThread.Start();
        }

        public void Stop()
        {
            if (this._listenerThread != null)
            {
                Console.WriteLine("ABORT " + _listenerThread.ManagedThreadId);
                this._stopEvent.Set();
                // Blocks until the current connection is torn down, including the abort and join
                // of its reader thread.
                this._listenerThread.Join();
                this._listenerThread = null;
            }
        }

        public void ForceHeartbit()
        {
            // Wakes the heartbeat loop to send "ok" now instead of after the 40 s timeout. The
            // event is created in Start, so this needs Start to have run.
            this._heartBitEvent.Set();
        }

        public void Dispose()
        {
            Stop();
            GC.SuppressFinalize(this);
        }


        private void ListenerThread()
        {
            Console.WriteLine("ENTER NOTIFICATION LISTENER " + Thread.CurrentThread.ManagedThreadId);
            Boolean needStop = false;
            
            // Order matters: WaitAny returns 0 for the stop event, which the loop treats as stop.
            // Index 1 or a timeout both lead to a heartbeat.
            var evs = new WaitHandle[]{_stopEvent, _heartBitEvent};
            while (!needStop)
            {
                try
                {
                    using (TcpClient client = new TcpClient(_hostName, _port))
                    {
                        NetworkStream streamClient = client.GetStream();
                        StreamReader reader = new StreamReader(streamClient);
                        var writer = new StreamWriter(streamClient){AutoFlush = true};
                        bool isReadFinished = false;
                        
                        Thread readThread = new Thread(()=>
                        {
                            try
                            {
                                Console.WriteLine("ENTER READ WORKER " + Thread.CurrentThread.ManagedThreadId);
                                // Reads until the server closes the stream (ReadLine returns null)
                                // or the read throws. A line that fails to parse or lacks the
                                // expected fields is skipped by the inner catch.
                                String data = reader.ReadLine();
                                while (data != null)
                                {
                                    try
                                    {
                                        var notification = JsonConvert.DeserializeObject<Notification>(data);
                                        if (notification.Type == (int)NotificationType.NEW_BIT)
                                        {
                                            FireNewBitEvent((string)notification.Body["channelId"], (string)notification.Body["bitId"]);
                                        }
                                    }
                                    catch 
                                    {
                                    }
                                    data = reader.ReadLine();
                                }
                            }
                            catch 
                            {

                            }
                            finally
                            {
                                isReadFinished = true;
                                // Wakes the writer so it sees the ended read side at once rather
                                // than after up to 40 s.
                                _heartBitEvent.Set();
                                Console.WriteLine("LEAVE READ WORKER " + Thread.CurrentThread.ManagedThreadId);
                            }
                        });
                        readThread.Start();

                        try
                        {
                            Console.WriteLine("ENTER WRITE WORKER " + Thread.CurrentThread.ManagedThreadId);
                            // The first line identifies the device to the server. OnConnected
                            // fires only after that write succeeds.
                            writer.WriteLine("{ \"deviceId\" : \"" + _device.DeviceID + "\" }");
                            FireConnected();
                            for (int i = 0; i < PingsToSuicide; i++)
                            {
                                if (WaitHandle.WaitAny(evs, TimeSpan.FromSeconds(40)) == 0)
                                {
                                    needStop = true;
                                    break;
                                }
                                writer.WriteLine("ok");
                                Console.WriteLine("HB(" + i + ")");
                                // Checked after the write, so a finished reader still gets one
                                // more "ok" attempt. If that write throws, the exception reaches
                                // the outer catch.
                                if (isReadFinished)
                                {
                                    break;
                                }
                                
                            }
                        }
                        finally
                        {
                            // Abort only while the reader may still be blocked in ReadLine. The
                            // Join keeps the reader from outliving the TcpClient that the using
                            // block disposes. On Mono an abort can miss a reader blocked in the
                            // socket; shutting the socket down ends that read too.
                            if (!isReadFinished)
                            {
                                readThread.Abort();        
                                try { client.Client.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
                            }
                            readThread.Join();
                            Console.WriteLine("LEAVE WRITE WORKER " + Thread.CurrentThread.ManagedThreadId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Connect, handshake and heartbeat write failures land here. The loop still
                    // reconnects afterwards unless a stop was seen.
                    Console.WriteLine("NOTIFICATION CONNECTION ERROR " + ex.Message);
                    FireConnectionError(ex);
                }
                finally
                {
                    Console.WriteLine("NOTIFICATION DISCONNECTED");
                    FireDisconnected();
                }
                if (!needStop)
                {
                    // Waits 10 s before reconnecting; a stop during the wait ends the loop at once.
                    needStop = _stopEvent.WaitOne(1000*10);
                }
            }
            Console.WriteLine("LEAVE NOTIFICATION LISTENER " + Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Runs on the reader thread. The REST calls are made only when OnNewBit has a subscriber.
        /// The channel is fetched first because both the bit lookup and the factory take it. Any
        /// failure, including one thrown by a subscriber, is swallowed and that bit is dropped.
        /// </summary>
        private void FireNewBitEvent(String channelId, String newBitId)
        {
            try
            {
                if (OnNewBit != null)
                {
                    var ch = this._restApi.GetOneChannel(channelId);
                    this._restApi.NotifyNewBitInChannel(channelId);
                    this.OnNewBit(_bitsFactory.CreateBit(this._restApi.GetOneBit(ch, newBitId), ch));
                }
            }
            catch (Exception)
            {
                
            }
        }

         /// <summary>
         /// Raised on the listener thread, before OnDisconnected for the same attempt.
         /// </summary>
         private void FireConnectionError(Exception e)
        {
            if (OnConnectionError!=null)
            {
                OnConnectionError(e);
            }
        }


         private void FireConnected()
         {
             if (OnConnected != null)
             {
                 OnConnected();
             }
         }

         private void FireDisconnected()
         {
             if (OnDisconnected != null)
             {
                 OnDisconnected();
             }
         }
        
    }
}
