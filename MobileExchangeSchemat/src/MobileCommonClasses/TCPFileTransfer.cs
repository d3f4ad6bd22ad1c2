/*
 * Sends and receives byte arrays over one TCP connection at a time, either as a listening server
 * or as a connecting client. FileClientServer runs _listenProc on a CWorkThread. After a 16-byte
 * GUID handshake it starts a CReceiveFiles and a CSendFiles thread on the same NetworkStream, then
 * polls until one of these happens: a stop is asked, a worker ends, or a close is requested with
 * nothing left to send. Files are escaped so that a single zero byte can end each one on the wire,
 * and the receiver unescapes each finished file and hands it to EventFileReceived. Threads stop
 * cooperatively by polling m_stop_thread, and shared references and event delegates are guarded by
 * each object's m_sync lock.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Linq;

namespace MobileCommonClasses
{
    public class TCPFileTransfer
    {
        /// <summary>
        /// Does nothing, so the LOG calls below leave no trace.
        /// </summary>
        private static void LOG(string _msg)
        {
        }

        /// <summary>
        /// Owns at most one background thread at a time. Thread procedures must poll m_stop_thread,
        /// because stopThread only sets that flag and then blocks in Join until the procedure
        /// returns.
        /// </summary>
        public class CWorkThread
        {
            public delegate void DThreadProc();
            public delegate void DThreadFinished(Thread _th);

            /// <summary>
            /// Guards m_thread and the event delegates. In FileClientServer it also guards the
            /// published send and receive workers.
            /// </summary>
            protected Object m_sync = new Object();
             
            public DThreadFinished EventThreadFinished
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_thread_finished = value;
                    }
                }
            }

            ~CWorkThread()
            {
                stopThread();
            }

            private Thread m_thread;
            private DThreadProc m_proc_callback;
            private DThreadFinished m_event_thread_finished;
            /// <summary>
            /// Volatile so the worker sees a stop request without taking the lock. It is reset to
            /// false once the thread has been joined.
            /// </summary>
            protected volatile bool m_stop_thread = false;

            /// <summary>
            /// Joins any previous thread before starting a new one, so two procedures never run on
            /// the same object. A null _proc leaves the object idle after that stop.
            /// </summary>
            public virtual void startThread(DThreadProc _proc)
            {
                stopThread();
                if (_proc != null)
                {
                    lock (m_sync)
                    {
                        m_proc_callback = _proc;
                        m_stop_thread = false;
                        m_thread = new Thread(_threadProc);
                        m_thread.Name = "TCPFileTransfer.WorkThread";
                    }
                    // m_thread is set before Start, so isWorking already returns true when the
                    // procedure begins.
                    m_thread.Start();
                }
            }

            /// <summary>
            /// Runs the procedure, then clears m_thread so isWorking turns false. It reports the
            /// finished thread to EventThreadFinished outside the lock.
            /// </summary>
            private void _threadProc()
            {
                if (m_proc_callback != null)
                {
                    m_proc_callback();
                }

                DThreadFinished event_thread_finished = null;
                Thread local_thread;

                lock (m_sync)
                {
                    local_thread = m_thread;
                    event_thread_finished = m_event_thread_finished;
                    m_thread = null;
                }

                if (event_thread_finished!=null)
                {
                    event_thread_finished(local_thread);
                }
            }

            /// <summary>
            /// True from startThread until the procedure returns or stopThread has joined it.
            /// </summary>
            public bool isWorking()
            {
                bool ret = false;
                lock (m_sync)
                {
                    ret = (m_thread != null);
                }
                return ret;
            }

            /// <summary>
            /// Signals the stop, waits for the thread to finish and resets the flag. The lock is
            /// released before Join because the worker takes m_sync in _threadProc while finishing,
            /// and holding it here would block both.
            /// </summary>
            public virtual void stopThread()
            {
                Thread th_tmp = null;
                lock (m_sync)
                {
                    if (m_thread != null)
                    {
                        th_tmp = m_thread;
                        m_stop_thread = true;
                    }
                }

                if (th_tmp != null)
                {
                    th_tmp.Join();
                }

                lock (m_sync)
                {
                    m_thread = null;
                    m_stop_thread = false;
                }
            }
        }

        /// <summary>
        /// Client or server end of the transfer. The same _listenProc serves both modes, told apart
        /// by whether m_listener is null.
        /// </summary>
        public class FileClientServer : CWorkThread
        {
            public delegate void DClientConnected(uint _connectionid, EndPoint _e);
            public delegate void DConnectionClosed(uint _connectionid);
            public delegate void DServerStopped();

            /// <summary>
            /// Both ends must hold this value. The client writes its 16 bytes first, and the server
            /// closes any connection whose first 16 bytes differ.
            /// </summary>
            public static Guid s_conn_guid = new Guid("{7A23F72B-7FCB-434f-B4A1-DC62A753962B}");


            /// <summary>
            /// Set by listen and connect. _listenProc itself goes by m_listener instead.
            /// </summary>
            public bool IsClientMode
            {
                get;
                set;
            }

            private TcpListener m_listener;
            private TcpClient m_client;
            /// <summary>
            /// Set only while a connection is up. sendFile queues through it and returns 0 while it
            /// is null.
            /// </summary>
            private CSendFiles m_send_files;
            private CReceiveFiles m_receive_files;


            public CSendFiles.DEventSent EventFileSent
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_file_sent = value;
                    }
                }
            }

            public CReceiveFiles.DEventReceived EventFileReceived
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_file_received = value;
                    }
                }
            }

            public DClientConnected EventClientConnected
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_client_connected = value;
                    }
                }
            }

            public DServerStopped EventServerStopped
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_server_stopped = value;
                    }
                }
            }

            public DConnectionClosed EventConnectionClosed
            {
                set
                {
                    lock (m_sync)
                    {
                        m_event_connection_closed = value;
                    }
                }
            }

            /// <summary>
            /// Id of the connection to end once its send queue is empty, with 0 meaning none. In
            /// client mode any non-zero value ends the single connection.
            /// </summary>
            volatile uint m_closeconnection;

            ~FileClientServer()
            {
                stop();
            }

            private CReceiveFiles.DEventReceived m_event_file_received;
            /// <summary>
            /// Called on the receive thread. The user callback is copied under the lock and invoked
            /// outside it.
            /// </summary>
            private void eventFileReceived(MemoryStream _ms)
            {
                CReceiveFiles.DEventReceived event_file_received;
                lock (m_sync)
                {
                    event_file_received = m_event_file_received;
                }

                if (event_file_received != null)
                {
                    event_file_received(_ms);
                }
            }

            private CSendFiles.DEventSent m_event_file_sent;
            private DServerStopped m_event_server_stopped;
            private DClientConnected m_event_client_connected;
            private DConnectionClosed m_event_connection_closed;

            /// <summary>
            /// Unlike the file events, this callback and the one in eventConnectionClosed run while
            /// m_sync is held. Setters and sendFile on other threads wait until they return.
            /// </summary>
            private void eventConnectionEstablished(uint _connectionid, EndPoint _ep)
            {
                lock (m_sync)
                {
                    if (m_event_client_connected != null)
                    {
                        m_event_client_connected(_connectionid, _ep);
                    }
                }
            }

            /// <summary>
            /// The error text is not passed on, so subscribers get only the id.
            /// </summary>
            private void eventConnectionClosed(uint _connectionid, string _error)
            {
                lock (m_sync)
                {
                    if (m_event_connection_closed != null)
                    {
                        m_event_connection_closed(_connectionid);
                    }
                }
            }

            private void eventFileSent(uint _fileid, string _error)
            {
                CSendFiles.DEventSent event_file_sent;
                lock (m_sync)
                {
                    event_file_sent = m_event_file_sent;
                }

                if (event_file_sent != null)
                {
                    event_file_sent(_fileid, _error);
                }
            }

            /// <summary>
            /// Returns the id that EventFileSent will later report. It returns 0 when no connection
            /// is up, and in that case the buffer is dropped. Ids count from 1 per connection,
            /// since each connection gets a new CSendFiles.
            /// </summary>
            public uint sendFile(byte[] _buf)
            {
                uint ret_id = 0;
                lock (m_sync)
                {
                    if (m_send_files != null)
                    {
                        ret_id = m_send_files.addFile(_buf);
                    }
                }
                return ret_id;
            }

            /// <summary>
            /// Pre-incremented, so the first connection gets id 1 and 0 can stand for none.
            /// </summary>
            uint m_connection_id_generator;
            /// <summary>
            /// Only records the request. _listenProc ends the connection once the queued files have
            /// been sent.
            /// </summary>
            public void closeConnection(uint _connectionid)
            {
                lock (m_sync)
                {
                    m_closeconnection = _connectionid;
                }
            }

            /// <summary>
            /// Worker procedure for both modes, looping until stopThread. In server mode it accepts
            /// a pending client, checks its GUID, serves it, closes it and goes back to listening.
            /// In client mode it uses m_client at once and returns after one connection.
            /// </summary>
            private void _listenProc()
            {
                uint current_connection = 0;
                try
                {
                    if (m_listener != null)
                    {
                        // Binding happens here on the worker thread. A port already in use
                        // therefore ends the thread through the outer catch and finally, which
                        // raise EventServerStopped, instead of making listen return false.
                        m_listener.Start();
                    }

                    while (!m_stop_thread)
                    {
                        // Client mode proceeds at once, server mode only when a connection is
                        // waiting. This way AcceptTcpClient does not block and the loop keeps
                        // seeing stop requests.
                        if ((m_listener == null && m_client != null) || (m_listener != null && m_listener.Pending()))
                        {
                            TcpClient new_client = null;
                            try
                            {
								if (m_listener != null)
                                {
									new_client = m_listener.AcceptTcpClient();
                                    // Disables Nagle's algorithm so small writes, such as the
                                    // one-byte file terminator, go out at once.
                                    new_client.NoDelay = true;
								}
								else
								{
									new_client = m_client;
								}
								NetworkStream ns = new_client.GetStream();
                                Guid conn_guid;
                                byte[] guid_bytes = new byte[16];

								if (m_listener == null)
                                {
                                    guid_bytes = s_conn_guid.ToByteArray();
                                    ns.Write(guid_bytes, 0, guid_bytes.Length);
                                }
                                else
                                {
                                    // the peer has five seconds to send the guid, in one piece or several
                                    ns.ReadTimeout = 5000;
                                    // Loops because Read may return fewer bytes than asked. A
                                    // return of 0 means the peer closed, leaving zero bytes that
                                    // fail the comparison below. A timeout throws into the catch,
                                    // which closes the client.
                                    for (int read = 0, got = 1; read < guid_bytes.Length && got > 0; read += got)
                                    {
                                        got = ns.Read(guid_bytes, read, guid_bytes.Length - read);
                                    }
                                }

                                conn_guid = new Guid(guid_bytes);

                                if (conn_guid.CompareTo(s_conn_guid) == 0)
                                {
                                    current_connection = ++m_connection_id_generator;
                                    // Only the server raises EventClientConnected; a client gets
                                    // no connect event.
                                    if (new_client != null && m_listener != null)
                                    {
                                        eventConnectionEstablished(current_connection, new_client.Client.RemoteEndPoint);
                                    }

                                    // Both workers share ns, one reading and one writing at the
                                    // same time, which NetworkStream supports.
                                    CReceiveFiles receive_thread = new CReceiveFiles(ns);
                                    receive_thread.EventReceived = eventFileReceived;
                                    receive_thread.startThread();

                                    CSendFiles send_thread = new CSendFiles(ns);
                                    send_thread.startThread();
                                    send_thread.EventFileSent = eventFileSent;

                                    // Published only after both workers have started. From here on
                                    // sendFile can queue files, and connect stops waiting.
                                    lock (m_sync)
                                    {
                                        m_receive_files = receive_thread;
                                        m_send_files = send_thread;
                                    }

                                    // Polls every millisecond. The connection ends when stopThread
                                    // is called, when a worker ends (the receiver ends when a read
                                    // returns nothing or fails), or when a matching close request
                                    // meets an empty send queue.
                                    while (!m_stop_thread && receive_thread.isWorking() && send_thread.isWorking())
                                    {
                                        Thread.Sleep(1);
                                        lock (m_sync)
                                        {
                                            // Example: with connection 3 up, closeConnection(3)
                                            // ends it in server mode and closeConnection(5) does
                                            // not. In client mode either call would end it.
                                            if ((m_closeconnection == current_connection && m_listener != null)
                                                || (m_closeconnection != 0 && m_listener == null))
                                            {
                                                if (send_thread.ItemsToSend == 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    LOG("stop threads");
                                    // Clears the request so it cannot end the next connection.
                                    m_closeconnection = 0;

                                    // Each stop waits for its worker. A send still in progress is
                                    // abandoned, and EventFileSent reports it with an error.
                                    receive_thread.stopThread();
                                    receive_thread = null;

                                    send_thread.stopThread();
                                    send_thread = null;

                                    lock (m_sync)
                                    {
                                        m_send_files = null;
                                        m_receive_files = null;
                                    }
									if (new_client != null)
									{
										Thread.Sleep(1000);
										new_client.Client.Shutdown(SocketShutdown.Send);
									}
                                    ns.Close(); 
                                    if (new_client != null)
                                    {
                                        new_client.Close();
                                        // Reset so the finally block does not report the same
                                        // close twice.
                                        eventConnectionClosed(current_connection, "");
                                        current_connection = 0;
                                    }
									// A client serves a single connection, while the server
									// returns to waiting for the next one.
									if (m_listener == null)
									{
										break;
									}
                                }
                                else
                                {
                                    // Wrong GUID: the socket is closed and, in server mode,
                                    // listening continues.
                                    new_client.Close();
                                }
                            }
                            catch
                            {
                                // a broken connection ends the client, but the server goes on listening
                                if (m_listener == null)
                                {
                                    // Rethrown to the outer catch, which ends the worker and lets
                                    // finally close m_client.
                                    throw;
                                }
                                if (current_connection != 0)
                                {
                                    eventConnectionClosed(current_connection, "");
                                    current_connection = 0;
                                }
                                if (new_client != null)
                                {
                                    new_client.Close();
                                }
                            }
                        }
                        Thread.Sleep(1);
                    }
                }
                catch
                {

                }
                finally
                {
                    try
                    {
                        if (current_connection != 0)
                        {
                            lock (m_sync)
                            {
                                eventConnectionClosed(current_connection, "");
                                current_connection = 0;
                            }
                        }

                        if (m_listener != null)
                        {
                            m_listener.Stop();
                            lock (m_sync)
                            {
                                if (m_event_server_stopped != null)
                                {
                                    m_event_server_stopped();
                                }
                            }
                        }
                        else
                        {
                            lock (m_sync)
                            {
                                // Closes the TcpClient created by connect; the next connect
                                // creates a new one.
                                m_client.Close(); // client has been closed here
                            }
                        }

                        // Still set when an exception skipped the normal per-connection teardown.
                        // Stopping here joins those workers.
                        if (m_send_files != null)
                        {
                            m_send_files.stopThread();
                        }
                        if (m_receive_files != null)
                        {
                            m_receive_files.stopThread();
                        }
                    }
                    catch (Exception)
                    {

                    }

                    m_listener = null;
                    lock (m_sync)
                    {
                        m_receive_files = null;
                        m_send_files = null;
                    }
                }
            }

            /// <summary>
            /// Stops any running worker, clears a pending close request and starts listening on
            /// every local address. A true result only means the listener was built and the thread
            /// started.
            /// </summary>
            public bool listen(int _port)
            {
                bool ret = true;
                try
                {
                    stop();
                    IsClientMode = false;

                    closeConnection(0);
                    m_listener = new TcpListener(IPAddress.Any, _port);
                    startThread(_listenProc);
                }
                catch
                {
                    ret = false;
                }
                return ret;
            }

            /// <summary>
            /// The TcpClient constructor connects synchronously, so an unreachable host makes this
            /// return false. On success it waits until the handshake has published the sending
            /// worker or the worker has ended. True can therefore still mean the connection has
            /// already closed.
            /// </summary>
            public bool connect(string _server, int _port)
            {
                stop();

                closeConnection(0);
                IsClientMode = true;
                bool ret = false;
                try
                {
                    m_client = new TcpClient(_server, _port);
                    startThread(_listenProc);
                    // sendFile drops what it gets before the connection's sending thread is set
                    while (isWorking() && m_send_files == null)
                    {
                        Thread.Sleep(1);
                    }
                    ret = true;
                }
                catch (Exception)
                {
                }
                return ret;
            }

            public void stop()
            {
                stopThread();
            }

            /// <summary>
            /// Queue-driven sender. addFile escapes a buffer and enqueues it. The worker sends the
            /// head of the queue followed by one zero byte, and removes it only after both writes
            /// succeed.
            /// </summary>
            public class CSendFiles : CWorkThread
            {
                public delegate void DEventSent(uint _fileid, string _error_reason);

                private class CFileInfo
                {
                    public byte[] m_buf;
                    public uint m_id;

                    public CFileInfo(byte[] _buf, uint _id)
                    {
                        m_buf = _buf;
                        m_id = _id;
                    }
                }

                /// <summary>
                /// Guarded by its own lock rather than m_sync.
                /// </summary>
                private List<CFileInfo> m_sending_queue = new List<CFileInfo>();
                /// <summary>
                /// Pre-incremented in addFile, so file ids start at 1.
                /// </summary>
                private uint m_fileid_pool;
                private NetworkStream m_network_stream;
                private DEventSent m_event_file_sent;

                public CSendFiles(NetworkStream _ns)
                {
                    m_network_stream = _ns;
                }

                public DEventSent EventFileSent
                {
                    set
                    {
                        lock (m_sync)
                        {
                            m_event_file_sent = value;
                        }
                    }
                }

                /// <summary>
                /// Also counts the file being sent, since it leaves the queue only after it has
                /// gone out. The close-connection check relies on this to wait for it.
                /// </summary>
                public int ItemsToSend
                {
                    get
                    {
                        int cnt;
                        lock (m_sending_queue)
                        {
                            cnt = m_sending_queue.Count; 
                        }
                        return cnt;
                    }
                }

                public void startThread()
                {
                    startThread(_threadProc);
                }

                ~CSendFiles()
                {
                    stopThread();
                }

                /// <summary>
                /// The id and its queue item are made under the same lock, so concurrent callers
                /// get distinct ids.
                /// </summary>
                public uint addFile(byte[] _buf)
                {
                    uint ret = 0;
                    lock (m_sending_queue)
                    {
                        m_sending_queue.Add(new CFileInfo(_escape(_buf), ++m_fileid_pool));
                        ret = m_fileid_pool;
                    }
                    return ret;
                }

                // A zero byte ends a file on the wire: inside a file 0x00 goes as 0xFF 0x01 and 0xFF as
                // 0xFF 0xFF, so text files (which have neither) go unchanged.
                private static byte[] _escape(byte[] _buf)
                {
                    // Example: 0x41 0x00 0xFF becomes 0x41 0xFF 0x01 0xFF 0xFF. The output never
                    // contains 0x00 and is at most twice the input length.
                    List<byte> ret = new List<byte>(_buf.Length);
                    foreach (byte b in _buf)
                    {
                        if (b == 0x0 || b == 0xFF)
                        {
                            ret.Add(0xFF);
                        }
                        ret.Add(b == 0x0 ? (byte)0x1 : b);
                    }
                    return ret.ToArray();
                }

                /// <summary>
                /// Writes asynchronously and polls the wait handle every millisecond, so a stop
                /// request can cut the wait short. A stop before completion throws with Send Error,
                /// and any write failure is rethrown with its message.
                /// </summary>
                void sendBuffer(byte [] _b)
                {
                    bool ok = false;
                    bool waiting = false;
                    string error_send = "Send Error";
                    try
                    {
                        IAsyncResult ar = m_network_stream.BeginWrite(_b, 0, _b.Length, null, null);
                        while (!waiting && !m_stop_thread)
                        {
                            waiting = ar.AsyncWaitHandle.WaitOne(1, false);
                        }

                        if (waiting)
                        {
                            m_network_stream.EndWrite(ar);
                            ok = true;
                        }
                    }
                    catch (System.Exception err)
                    {
                        error_send = err.Message;
                    }

                    if (!ok)
                    {
                        throw new System.Exception(error_send);
                    }
                }

                private void _threadProc()
                {
                    // The one-byte terminator the receiver splits files on.
                    byte[] final_send=new byte[1];
                    final_send[0] = 0x0;
                    while (!m_stop_thread)
                    {
                        CFileInfo file_info = null;
                        string error_send = "";

                        lock (m_sending_queue)
                        {
                            if (m_sending_queue.Count > 0)
                            {
                                // Peeked, not removed, so a failed file stays first and is sent
                                // again on the next pass, raising EventFileSent each time.
                                file_info = m_sending_queue.ElementAt(0);
                            }
                        }

                        if (file_info != null)
                        {
                            try
                            {
                                sendBuffer(file_info.m_buf);
                                LOG("send1");
                                sendBuffer(final_send);
                                LOG("send2");
                                lock (m_sending_queue)
                                {
                                    m_sending_queue.RemoveAt(0);
                                }
                            }
                            catch (System.Exception err)
                            {
                                LOG("Exception");
                                error_send = err.ToString();
                            }
                            finally
                            {
                                DEventSent evsend;
                                lock (m_sync)
                                {
                                    evsend = m_event_file_sent;
                                }
                                LOG("sent file");
                                if (evsend != null)
                                {
                                    // error_send is empty on success and holds the exception text
                                    // on failure.
                                    evsend(file_info.m_id, error_send);
                                }
                            }
                        }

                        Thread.Sleep(1);
                    }
                }
            }

            /// <summary>
            /// Reads the stream in 1 KiB chunks, cuts it at zero bytes and raises EventReceived
            /// with each unescaped file.
            /// </summary>
            public class CReceiveFiles : CWorkThread
            {
                public delegate void DEventReceived(MemoryStream _file);
                private DEventReceived m_event_received_callback;
                public DEventReceived EventReceived
                {
                    get
                    {
                        DEventReceived ret;
                        lock (m_sync)
                        {
                            ret = m_event_received_callback;
                        }
                        return ret;
                    }
                    set
                    {
                        lock (m_sync)
                        {
                            m_event_received_callback = value;
                        }
                    }
                }

                private NetworkStream m_net_stream;

                public CReceiveFiles(NetworkStream _ns)
                {
                    m_net_stream = _ns;
                }

                ~CReceiveFiles()
                {
                    stopThread();
                }

                public void startThread()
                {
                    startThread(_loadFilesThread);
                }

                // Undoes CSendFiles._escape on a whole received file.
                private static MemoryStream _unescape(MemoryStream _file)
                {
                    byte[] buf = _file.ToArray();
                    MemoryStream ret = new MemoryStream(buf.Length);
                    // Example: 0x41 0xFF 0x01 0xFF 0xFF gives 0x41 0x00 0xFF. A final 0xFF with
                    // nothing after it is kept as is.
                    for (int i = 0; i < buf.Length; i++)
                    {
                        if (buf[i] == 0xFF && i + 1 < buf.Length)
                        {
                            ++i;
                            ret.WriteByte(buf[i] == 0x1 ? (byte)0x0 : buf[i]);
                        }
                        else
                        {
                            ret.WriteByte(buf[i]);
                        }
                    }
                    // The stream's position is left at its end, so a reader must rewind first;
                    // CSerializer.load does this by seeking to 0.
                    return ret;
                }

                private void _loadFilesThread()
                {
                    byte[] local_buff = new byte[1024];
                    int read_bytes = 0;
					// Collects one file across chunk boundaries until its zero byte arrives.
					MemoryStream mem_file_out = new MemoryStream(1048576);
					bool noread = false;

                    while (!m_stop_thread && !noread)
                    {
                        read_bytes = 0;
                        if (m_net_stream.CanRead)
                        {
                                // Polled in 1 ms waits, like sendBuffer, so stopThread can
                                // interrupt an idle read.
                                IAsyncResult ar = m_net_stream.BeginRead(local_buff, 0, local_buff.Length, null, null);
                                try
                                {
                                    bool waiting = false;

                                    do
                                    {
                                        waiting = ar.AsyncWaitHandle.WaitOne(1, false);
                                    }
                                    while (!waiting && !m_stop_thread);

                                    if (waiting)
                                    {
                                        read_bytes = m_net_stream.EndRead(ar);
                                    }
                                }
                                catch (System.Exception)
                                {

                                }
								// The loop ends when a read returns zero bytes, EndRead fails, or
								// a stop comes before data arrives.
								noread = read_bytes <= 0;
								if (read_bytes > 0)
                                {
									if (m_stop_thread)
									{
										// Data read after a stop request is dropped.
										return;
									}

                                    int start_local_buff = 0;
                                    // Example: the chunk 0x41 0x42 0x00 0x43 appends 0x41 0x42,
                                    // raises that file at the zero and sets start to 3. At the
                                    // last index it appends 0x43 (3 - 3 + 1 = 1 byte) to the next
                                    // file.
                                    for (int i = 0; i < read_bytes; i++)
                                    {
                                        bool zero = (local_buff[i] == 0);
                                        bool last = (i == read_bytes - 1); 
                                        if (zero || last)
                                        {
                                            int numb_to_read = (i - start_local_buff);
                                            if (last && !zero)
                                            {
                                                ++numb_to_read;
                                            }
                                            if (numb_to_read > 0)
                                            {
                                                mem_file_out.Write(local_buff, start_local_buff, numb_to_read);
                                            }
                                            start_local_buff = i + 1;
                                            if (zero)
                                            {
                                                DEventReceived ev;
                                                lock (m_sync)
                                                {
                                                    ev = this.EventReceived;
                                                }
                                                if (ev != null)
                                                {
                                                    ev(_unescape(mem_file_out));
                                                }

                                                // Two zeros in a row raise an empty file. A partial
                                                // file still here when the loop ends is discarded.
                                                mem_file_out = new MemoryStream(1024 * 100);
                                            }
                                        }
                                    }
                                }
                        }
                        Thread.Sleep(1);
                    }
                }
            }
        }
    }
}
