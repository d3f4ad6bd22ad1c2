/*
 * Drives Form1's Synchro tab end to end against a CExpensesServer on a loopback port. The first
 * test exchanges with a wrong password and then the right one, and checks the form's lists, its
 * product tree and the two files the server writes. The second test tries a port nobody listens
 * on, then a listener that never answers, where it uses the cancel button. Synchro fills the tab,
 * and Exchange clicks and returns the text of the message box that follows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ExpensesServer;
using MobileExchangeSchemat;
using Xunit;

public class ExchangeTests
{
    static void Synchro(FormHarness _h, int _port, string _password)
    {
        _h.ShowTab("Synchro");
        _h.Find<TextBox>("m_ip_address").Text = "127.0.0.1";
        _h.Find<TextBox>("m_edit_port_nr").Text = _port.ToString();
        _h.Find<TextBox>("c_edit_person").Text = "anna";
        _h.Find<TextBox>("c_edit_password").Text = _password;
        // Checking this box is what lets the successful exchange below expect the transaction and
        // income lists to be emptied.
        _h.Find<CheckBox>("m_checkbox_clear_operations").Checked = true;
    }

    /// <summary>
    /// Clicks Exchange and waits for the message box that tells the outcome.
    /// </summary>
    static string Exchange(FormHarness _h)
    {
        using (MessageBoxCloser closer = new MessageBoxCloser())
        {
            _h.Find<Button>("c_button_exchange").PerformClick();
            // Waits at most 20 seconds, pumping messages so the form can finish its exchange. If
            // no box appeared, the method returns null, so the caller's assertion fails instead of
            // hanging.
            FormHarness.Pump(20000, () => closer.Texts.Count != 0);
            return closer.Texts.Count != 0 ? closer.Texts[0] : null;
        }
    }

    [Fact]
    public void ExchangeSendsTheOperationsAndTakesTheServersTree()
    {
        // Each run gets its own directory because the server rewrites its data file and writes
        // received_operations.xml beside it. The sample is copied so the original stays untouched.
        string dir = Path.Combine(Path.GetTempPath(), "expenses-server-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        string data = Path.Combine(dir, "data.xml");
        File.Copy(FormHarness.SampleData, data);
        int port = FormHarness.FreePort();
        CExpensesServer server = new CExpensesServer(data, "anna", "secret");
        Assert.True(server.start(port));

        try
        {
            // The assertions below rely on this state holding exactly one transaction and one
            // income.
            using (FormHarness h = new FormHarness(SynchroTests.StateWithOperations()))
            {
                ListView transactions = h.Find<ListView>("m_list_transactions");
                ListView incomes = h.Find<ListView>("c_income_list");

                Synchro(h, port, "wrong");
                // With the wrong password the server answers only a failed response carrying its
                // error text. Nothing is stored, so both lists keep their item and no received
                // file exists.
                Assert.Equal("Operation failed. No data transfered.\r\n Reason: Wrong user or password.", Exchange(h));
                Assert.Single(transactions.Items);
                Assert.Single(incomes.Items);
                Assert.False(File.Exists(server.ReceivedOperationsFile));

                // With the right password the server stores the operations and first sends its
                // grown data, then a successful response.
                Synchro(h, port, "secret");
                Assert.Equal("Operations transfered. A new product tree has been received.", Exchange(h));
                // This path reaches the node of Milk (id 3), under which the server's tree now
                // holds Oat milk.
                TreeNode milk = h.Find<TreeView>("m_products_tree").Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal(new[] { "Oat milk" }, FormHarness.Names(milk.Nodes));
                Assert.Empty(transactions.Items);
                Assert.Empty(incomes.Items);
                Assert.True(h.Find<Button>("c_button_exchange").Visible);
            }

            // Checked after the form is disposed: the server appended the form's operations and
            // added the product to the tree in the data file.
            CExportOperations received = CSerializer<CExportOperations>.load(server.ReceivedOperationsFile);
            Assert.Equal("Shop", received.m_added_transactions[0].m_description);
            Assert.Equal("Gift", received.m_incomes[0].m_description);
            List<CCategory> tree = CSerializer<CExpensesInitialData>.load(data).ExportCategories.m_categories;
            Assert.Contains(tree, c => c.m_category_name == "Oat milk" && c.m_parent == 3);
        }
        finally
        {
            server.stop();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ExchangeTellsAMissingServerAndCanBeCancelled()
    {
        using (FormHarness h = new FormHarness(FormHarness.SampleState()))
        {
            // FreePort releases its port, so nothing is listening there and the connection is
            // refused.
            Synchro(h, FormHarness.FreePort(), "secret");
            Assert.Equal("Can't connect to the server.", Exchange(h));

            // A peer that takes the connection and never answers.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Synchro(h, ((IPEndPoint)silent.LocalEndpoint).Port, "secret");
                Button exchange = h.Find<Button>("c_button_exchange");
                Button cancel = h.Find<Button>("c_button_exchange_cancel");
                // The silent peer keeps the exchange pending, so the cancel button is shown in
                // place of the exchange button until it is clicked.
                exchange.PerformClick();
                Assert.True(cancel.Visible);
                Assert.False(exchange.Visible);
                cancel.PerformClick();
                Assert.True(exchange.Visible);
                Assert.False(cancel.Visible);
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
