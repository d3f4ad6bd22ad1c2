/*
 * Tests the Synchro tab's import and export and the save made when the form closes.
 * StateWithOperations adds a product, a transaction and an income to the sample state, so an
 * export has operations to write. Import and export clicks go through MessageBoxCloser.Run with a
 * file path as the second argument, and each test compares the returned message texts. The tests
 * then read the written XML back with CSerializer, or inspect the tree, lists and combo boxes. The
 * closing test fills in every tab, closes the form, and opens a fresh harness with null and false
 * to check that each value came back.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MobileExchangeSchemat;
using Xunit;

public class SynchroTests
{
    /// <summary>
    /// The sample data with an added product (Oat milk, 7, under Milk), a transaction buying it
    /// and an income.
    /// </summary>
    public static CMobileSaveState StateWithOperations()
    {
        CMobileSaveState state = FormHarness.SampleState();
        // Oat milk gets id 7 with parent 3, and the transaction's buy of product 7 ties it to this
        // new product.
        state.m_added_categories.Add(FormHarness.Category(7, 3, "Oat milk"));
        CTransaction tr = new CTransaction { m_description = "Shop" };
        tr.m_buys.Add(FormHarness.Buy(7, 2, 1.25f));
        state.m_added_transactions.Add(tr);
        state.m_incomes.Add(new CIncome { value = 100, m_description = "Gift" });
        return state;
    }

    /// <summary>
    /// Collects the ToString of each item in list order, so accounts and persons can be compared as
    /// plain names.
    /// </summary>
    static List<string> Items(ComboBox _combo)
    {
        List<string> ret = new List<string>();
        foreach (object item in _combo.Items)
        {
            ret.Add(item.ToString());
        }
        return ret;
    }

    [Fact]
    public void ImportFillsTreeAccountsAndPersonsAndAnUnreadableFileChangesNothing()
    {
        CMobileSaveState state = new CMobileSaveState();
        // The starting state holds only Tea, so the tree after import shows that the imported
        // categories replaced it rather than joining it.
        state.m_added_categories.Add(FormHarness.Category(2, 1, "Tea"));
        using (FormHarness h = new FormHarness(state))
        {
            h.ShowTab("Synchro");
            Button import = h.Find<Button>("button1");
            Assert.Equal(new[] { "Data imported successfully" }, MessageBoxCloser.Run(import.PerformClick, FormHarness.SampleData));

            TreeNode root = h.Find<TreeView>("m_products_tree").Nodes[0];
            Assert.Equal(new[] { "Food", "Transport" }, FormHarness.Names(root.Nodes));
            Assert.Equal(new[] { "Milk", "Mineral water" }, FormHarness.Names(root.Nodes[0].Nodes));
            Assert.Equal(new[] { "Cash", "Current account" }, Items(h.Find<ComboBox>("c_combo_bank_accounts")));
            Assert.Equal(new[] { "Anna", "Tom" }, Items(h.Find<ComboBox>("c_combo_persons")));
            // After the import, the list of added products is expected to be empty, even though
            // Tea was in the state before.
            Assert.Empty(h.Find<ListView>("m_list_added_products").Items);

            string unreadable = Path.Combine(FormHarness.StateDirectory, "unreadable.xml");
            // The file is well-formed XML but not in the expected form, so the import should fail
            // and leave the tree and persons as the first import set them.
            File.WriteAllText(unreadable, "<Nonsense/>");
            Assert.Equal(new[] { "Data import failed!" }, MessageBoxCloser.Run(import.PerformClick, unreadable));
            Assert.Equal(new[] { "Food", "Transport" }, FormHarness.Names(h.Find<TreeView>("m_products_tree").Nodes[0].Nodes));
            Assert.Equal(2, h.Find<ComboBox>("c_combo_persons").Items.Count);
        }
    }

    [Fact]
    public void ExportWritesTheOperationsAndClearsThemOnlyWhenAsked()
    {
        using (FormHarness h = new FormHarness(StateWithOperations()))
        {
            h.ShowTab("Synchro");
            Button export = h.Find<Button>("m_buttonExportTransactions");
            CheckBox clear = h.Find<CheckBox>("m_checkbox_clear_operations");
            ListView transactions = h.Find<ListView>("m_list_transactions");
            ListView incomes = h.Find<ListView>("c_income_list");

            // With clearing off, the export writes the file and both lists still hold their single
            // entry afterwards.
            clear.Checked = false;
            string kept = Path.Combine(FormHarness.StateDirectory, "kept");
            // The path is given without an extension but is loaded as kept plus ".xml", so the
            // export is expected to add the extension.
            Assert.Equal(new[] { "Export Succeeded" }, MessageBoxCloser.Run(export.PerformClick, kept));
            CExportOperations ops = CSerializer<CExportOperations>.load(kept + ".xml");
            Assert.Equal("Oat milk", ops.m_added_categories[0].m_category_name);
            Assert.Equal(7u, ops.m_added_transactions[0].m_buys[0].m_id);
            Assert.Equal(100f, ops.m_incomes[0].value);
            Assert.Equal(new[] { "Cash", "Current account" }, ops.m_accounts.ConvertAll(a => a.DisplayName));
            Assert.Equal(new[] { "Anna", "Tom" }, ops.m_persons.ConvertAll(p => p.DisplayName));
            Assert.Single(transactions.Items);
            Assert.Single(incomes.Items);

            clear.Checked = true;
            // This path already ends in .xml and is loaded exactly as given, so the extension must
            // not be added twice.
            MessageBoxCloser.Run(export.PerformClick, Path.Combine(FormHarness.StateDirectory, "cleared.xml"));
            // The cleared export still contains the transaction, because clearing happens only
            // after the file has been written.
            Assert.Single(CSerializer<CExportOperations>.load(Path.Combine(FormHarness.StateDirectory, "cleared.xml")).m_added_transactions);
            Assert.Empty(transactions.Items);
            Assert.Empty(incomes.Items);
            Assert.Empty(h.Find<ListView>("m_list_added_products").Items);
            // The added Oat milk also leaves the tree, so only the sample categories remain under
            // the root.
            Assert.Equal(new[] { "Food", "Transport" }, FormHarness.Names(h.Find<TreeView>("m_products_tree").Nodes[0].Nodes));
        }
    }

    [Fact]
    public void ClosingSavesAndTheNextStartRestoresTheSameData()
    {
        using (FormHarness h = new FormHarness(FormHarness.SampleState()))
        {
            h.ShowTab("AddProduct");
            h.Find<TextBox>("m_new_product_name").Text = "Tea";
            MessageBoxCloser.Run(h.Find<Button>("m_add_product_button").PerformClick);
            h.ShowTab("TabIncome");
            h.Find<TextBox>("c_income_amount").Text = "10";
            h.Find<Button>("c_button_income_add").PerformClick();
            h.ShowTab("Transaction");
            ExpensesMobile.AutoCompleteTextBox product = h.Find<ExpensesMobile.AutoCompleteTextBox>("m_add_product");
            product.Text = "Tea";
            // Return in the product box takes Tea as the chosen product, which the add button
            // needs in order to be enabled.
            FormHarness.Raise(product, "OnKeyUp", new KeyEventArgs(Keys.Return));
            h.Find<TextBox>("m_amount").Text = "1";
            h.Find<TextBox>("m_price").Text = "4";
            h.Find<Button>("m_button_add_product").PerformClick();
            h.Find<TextBox>("m_description_transaction").Text = "Tea time";
            // button2 stores the composed transaction, with amount 1 at price 4, giving the cost
            // of 4 that calcCost checks after the restart.
            h.Find<Button>("button2").PerformClick();
            h.ShowTab("Transaction2");
            // Choosing index 1 lets the restart check that the selection is restored, not only the
            // content of each list.
            h.Find<ComboBox>("c_combo_bank_accounts").SelectedIndex = 1;
            h.Find<ComboBox>("c_combo_persons").SelectedIndex = 1;
            h.ShowTab("Synchro");
            h.Find<TextBox>("m_ip_address").Text = "127.0.0.1";
            h.Find<TextBox>("m_edit_port_nr").Text = "1600";
            h.Find<TextBox>("c_edit_person").Text = "anna";
            h.Find<TextBox>("c_edit_password").Text = "secret";
            h.Find<CheckBox>("m_checkbox_clear_operations").Checked = true;
            h.Close();
        }

        using (FormHarness h = new FormHarness(null, false))
        {
            // Tea follows the sample categories instead of sorting in before Transport, so added
            // products come after the loaded ones.
            Assert.Equal(new[] { "Food", "Transport", "Tea" }, FormHarness.Names(h.Find<TreeView>("m_products_tree").Nodes[0].Nodes));
            Assert.Equal("Tea", h.Find<ListView>("m_list_added_products").Items[0].Text);
            CTransaction tr = (CTransaction)h.Find<ListView>("m_list_transactions").Items[0].Tag;
            Assert.Equal("Tea time", tr.m_description);
            Assert.Equal(4f, tr.calcCost());
            // The amount of 10 typed into c_income_amount returns as the value of the income
            // stored in the first row's Tag.
            Assert.Equal(10f, ((CIncome)h.Find<ListView>("c_income_list").Items[0].Tag).value);
            Assert.Equal(new[] { "Cash", "Current account" }, Items(h.Find<ComboBox>("c_combo_bank_accounts")));
            Assert.Equal("Current account", h.Find<ComboBox>("c_combo_bank_accounts").SelectedItem.ToString());
            Assert.Equal("Tom", h.Find<ComboBox>("c_combo_persons").SelectedItem.ToString());
            Assert.Equal("127.0.0.1", h.Find<TextBox>("m_ip_address").Text);
            Assert.Equal("1600", h.Find<TextBox>("m_edit_port_nr").Text);
            Assert.Equal("anna", h.Find<TextBox>("c_edit_person").Text);
            Assert.Equal("secret", h.Find<TextBox>("c_edit_password").Text);
            Assert.True(h.Find<CheckBox>("m_checkbox_clear_operations").Checked);
        }
    }
}
