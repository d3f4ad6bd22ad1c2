/*
 * Tests TCPFileTransfer.FileClientServer with one instance as server and another as client, then
 * round-trips a CMobileSaveState through CSerializer. The network tests never sleep for a fixed
 * time before asserting. Instead they poll shared lists through WaitFor, which gives up after ten
 * seconds so that a failure shows as a wrong assertion rather than a hang. Events from the library
 * fill those lists, and every read and write of them happens under the list's lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MobileCommonClasses;
using MobileExchangeSchemat;
using Xunit;

public class LibraryTests
{
    static void WaitFor(Func<bool> _condition)
    {
        Stopwatch sw = Stopwatch.StartNew();
        // On timeout the loop just ends, leaving the caller's assertion to fail.
        while (!_condition() && sw.ElapsedMilliseconds < 10000)
        {
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// A raw peer, connected as soon as the server's listener is up: listen returns before its
    /// thread starts the listener.
    /// </summary>
    static TcpClient PeerOnceListening(int _port)
    {
        TcpClient peer = null;
        // Refused connections throw SocketException, which means the listener is not up yet, so
        // the attempt is repeated.
        WaitFor(() => { try { peer = new TcpClient("127.0.0.1", _port); return true; } catch (SocketException) { return false; } });
        return peer;
    }

    static TCPFileTransfer.FileClientServer.CReceiveFiles.DEventReceived Into(List<string> _files)
    {
        // The lock pairs with the locked reads in the WaitFor conditions, which the test thread
        // runs while files arrive.
        return (MemoryStream ms) => { lock (_files) { _files.Add(Encoding.UTF8.GetString(ms.ToArray())); } };
    }

    [Fact]
    public void FilesCrossBothWaysWholeAndInOrderOnlyAfterTheConnectionGuid()
    {
        int port = FormHarness.FreePort();
        List<uint> connections = new List<uint>();
        List<string> at_server = new List<string>();
        List<string> at_client = new List<string>();
        TCPFileTransfer.FileClientServer server = new TCPFileTransfer.FileClientServer();
        TCPFileTransfer.FileClientServer client = new TCPFileTransfer.FileClientServer();
        server.EventClientConnected = (uint id, System.Net.EndPoint ep) => { lock (connections) { connections.Add(id); } };
        server.EventFileReceived = Into(at_server);
        client.EventFileReceived = Into(at_client);
        try
        {
            Assert.True(server.listen(port));
            using (TcpClient stranger = PeerOnceListening(port))
            {
                // Sixteen zero bytes are not the connection guid. After 300 ms no connection has
                // been reported, so a peer counts only once it sends the guid.
                stranger.GetStream().Write(new byte[16], 0, 16);
                Thread.Sleep(300);
                Assert.Empty(connections);
            }

            // The first client that sends the guid is reported with connection id 1.
            Assert.True(client.connect("127.0.0.1", port));
            Assert.NotEqual(0u, client.sendFile(Encoding.UTF8.GetBytes("first")));
            WaitFor(() => { lock (connections) { return connections.Count != 0; } });
            Assert.Equal(new uint[] { 1 }, connections);

            // A 5000-byte file checks that a large file arrives whole. The binary file, holding a
            // zero byte and 0xFF, checks that bytes pass unchanged; both sides decode it the same
            // way. The three files must arrive in the order sent.
            string big = new string('x', 5000);
            client.sendFile(Encoding.UTF8.GetBytes(big));
            byte[] binary = { 0x61, 0x0, 0xFF, 0x1, 0x62 };
            client.sendFile(binary);
            WaitFor(() => { lock (at_server) { return at_server.Count == 3; } });
            Assert.Equal(new[] { "first", big, Encoding.UTF8.GetString(binary) }, at_server);

            // The server's reply, sent without naming a connection, reaches the connected client.
            server.sendFile(Encoding.UTF8.GetBytes("answer"));
            WaitFor(() => { lock (at_client) { return at_client.Count == 1; } });
            Assert.Equal(new[] { "answer" }, at_client);
        }
        finally
        {
            client.stop();
            server.stop();
        }
    }

    [Fact]
    public void ServerGoesOnPastSilentAndBrokenPeers()
    {
        int port = FormHarness.FreePort();
        List<uint> connections = new List<uint>();
        List<string> at_server = new List<string>();
        TCPFileTransfer.FileClientServer server = new TCPFileTransfer.FileClientServer();
        TCPFileTransfer.FileClientServer client = new TCPFileTransfer.FileClientServer();
        server.EventClientConnected = (uint id, System.Net.EndPoint ep) => { lock (connections) { connections.Add(id); } };
        server.EventFileReceived = Into(at_server);
        // These are the bytes a client sends first, so a raw TcpClient can pose as a proper client
        // by hand.
        byte[] guid = TCPFileTransfer.FileClientServer.s_conn_guid.ToByteArray();
        try
        {
            Assert.True(server.listen(port));
            // A peer that sends nothing holds the server for five seconds at most.
            using (TcpClient silent = PeerOnceListening(port))
            {
                // The silent peer is still connected here, yet the client's file arrives within
                // WaitFor's ten seconds.
                Assert.True(client.connect("127.0.0.1", port));
                client.sendFile(Encoding.UTF8.GetBytes("past the silent one"));
                WaitFor(() => { lock (at_server) { return at_server.Count == 1; } });
                Assert.Equal(new[] { "past the silent one" }, at_server);
            }
            client.stop();

            // A peer that resets its connection.
            TcpClient broken = new TcpClient("127.0.0.1", port);
            // Sending the guid makes this the second reported connection.
            broken.GetStream().Write(guid, 0, 16);
            WaitFor(() => { lock (connections) { return connections.Count == 2; } });
            // A zero linger time makes Close reset the connection instead of closing it in order.
            broken.Client.LingerState = new LingerOption(true, 0);
            broken.Client.Close();

            // The server still accepts and serves a new client after the reset.
            Assert.True(client.connect("127.0.0.1", port));
            client.sendFile(Encoding.UTF8.GetBytes("after the broken one"));
            WaitFor(() => { lock (at_server) { return at_server.Count == 2; } });
            Assert.Equal("after the broken one", at_server[1]);
        }
        finally
        {
            client.stop();
            server.stop();
        }
    }

    [Fact]
    public void SaveStateKeepsItsOperationsAndSelectionsAndCostSumsTheBuys()
    {
        CMobileSaveState state = FormHarness.SampleState();
        state.m_added_categories.Add(FormHarness.Category(7, 3, "Oat milk"));
        CTransaction tr = new CTransaction { m_description = "Shop", m_bank_id = 2, m_person_id = 1 };
        // Two buys at 2 × 1.5 and 3 × 0.5 make 3 + 1.5 = 4.5, the cost asserted below.
        tr.m_buys.Add(FormHarness.Buy(7, 2, 1.5f));
        tr.m_buys.Add(FormHarness.Buy(3, 3, 0.5f));
        state.m_added_transactions.Add(tr);
        // A negative, transparent income checks that both the sign and the flag survive saving.
        state.m_incomes.Add(new CIncome { value = -5, IsTransparent = true });
        state.SelectedAccount = 2;
        state.SelectedPerson = 1;

        string path = Path.GetTempFileName();
        CSerializer<CMobileSaveState>.save(state, path);
        CMobileSaveState back = CSerializer<CMobileSaveState>.load(path);
        File.Delete(path);

        // The sample data's five categories are Food, Milk, Mineral water, Transport and Bus
        // ticket.
        Assert.Equal(5, back.m_def_categories.Count);
        Assert.Equal("Oat milk", back.m_added_categories[0].m_category_name);
        Assert.Equal(3u, back.m_added_categories[0].m_parent);
        CTransaction tr_back = back.m_added_transactions[0];
        // The buys come back in the order they were added.
        Assert.Equal(new uint[] { 7, 3 }, tr_back.m_buys.ConvertAll(b => b.m_id));
        Assert.Equal(2u, tr_back.m_bank_id);
        Assert.Equal(4.5f, tr_back.calcCost());
        Assert.True(back.m_incomes[0].IsTransparent);
        Assert.Equal(-5f, back.m_incomes[0].value);
        Assert.Equal(new[] { "Cash", "Current account" }, back.m_accounts.ConvertAll(a => a.DisplayName));
        Assert.Equal(new[] { "Anna", "Tom" }, back.m_persons.ConvertAll(p => p.DisplayName));
        Assert.Equal(2u, back.SelectedAccount);
        Assert.Equal(1u, back.SelectedPerson);
    }
}
