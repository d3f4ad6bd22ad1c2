/*
 * Tests the Add Product tab of the main form through a FormHarness, which builds the form from a
 * save state and reaches controls and private fields by name. Each test fills in text boxes,
 * clicks buttons or context menu items, and then checks the product tree, the list of added
 * products and the product box's autocomplete entries. Where transactions are involved, it also
 * checks the transaction list. The last test closes one harness and opens another with null and
 * false, and expects the tree built by that second form to hold what the earlier run added.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ExpensesMobile;
using MobileExchangeSchemat;
using Xunit;

public class ProductTests
{
    /// <summary>
    /// Returns the strings behind the product box's autocomplete entries, so a test can check that
    /// adding or deleting a product also updates the suggestions.
    /// </summary>
    static List<string> Suggestions(FormHarness _h)
    {
        return _h.Find<AutoCompleteTextBox>("m_add_product").AutoComplete.ConvertAll(item => item.m_string);
    }

    [Fact]
    public void AddedProductShowsUnderItsParentInTheListAndInTheSuggestions()
    {
        using (FormHarness h = new FormHarness(FormHarness.SampleState()))
        {
            h.ShowTab("AddProduct");
            ComboBox parent = h.Find<ComboBox>("m_combobox_parent");
            ListView added = h.Find<ListView>("m_list_added_products");
            Button add = h.Find<Button>("m_add_product_button");

            // A click with no name or parent set is expected to show no message and add nothing.
            Assert.Empty(MessageBoxCloser.Run(add.PerformClick));
            Assert.Empty(added.Items);

            // The parent is taken from the form's own m_def_categories list, so SelectedItem gets
            // an object the combo box can match.
            parent.SelectedItem = h.Field<List<CCategory>>("m_def_categories").Find(c => c.m_category_name == "Milk");
            h.Find<TextBox>("m_new_product_name").Text = "Oat milk";
            h.Find<TextBox>("m_new_product_decription").Text = "Oats";
            Assert.Equal(new[] { "Product added." }, MessageBoxCloser.Run(add.PerformClick));

            Assert.Equal(new[] { "Oat milk", "Oats" }, FormHarness.Row(added.Items[0]));
            // In the sample state, Nodes[0] is the Products root, its first child is Food and
            // Food's first child is Milk, as the next assertion confirms.
            TreeNode milk = h.Find<TreeView>("m_products_tree").Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("Milk", milk.Text);
            Assert.Equal(new[] { "Oat milk" }, FormHarness.Names(milk.Nodes));
            Assert.Contains("Oat milk", Suggestions(h));
        }
    }

    [Fact]
    public void DeletedProductHandsItsChildrenToItsParentAndLeavesTheTransactions()
    {
        CMobileSaveState state = FormHarness.SampleState();
        // Oats (7) hangs under Food (2), and Oat flakes (8) hangs under Oats, so deleting Oats
        // must re-home a child.
        state.m_added_categories.Add(FormHarness.Category(7, 2, "Oats"));
        state.m_added_categories.Add(FormHarness.Category(8, 7, "Oat flakes"));
        CTransaction only_oats = new CTransaction { m_description = "only oats" };
        // One transaction buys only product 7 and the other buys 7 and 3, so the two fates of a
        // transaction after a delete can be told apart.
        only_oats.m_buys.Add(FormHarness.Buy(7, 1, 2));
        CTransaction mixed = new CTransaction { m_description = "mixed" };
        mixed.m_buys.Add(FormHarness.Buy(7, 1, 2));
        mixed.m_buys.Add(FormHarness.Buy(3, 1, 1));
        state.m_added_transactions.Add(only_oats);
        state.m_added_transactions.Add(mixed);

        using (FormHarness h = new FormHarness(state))
        {
            h.ShowTab("AddProduct");
            ListView added = h.Find<ListView>("m_list_added_products");
            FormHarness.Select(added, 0);
            // The first item of the added list's context menu deletes the selected row, here Oats
            // at index 0.
            added.ContextMenu.MenuItems[0].PerformClick();

            TreeNode food = h.Find<TreeView>("m_products_tree").Nodes[0].Nodes[0];
            Assert.Equal(new[] { "Milk", "Mineral water", "Oat flakes" }, FormHarness.Names(food.Nodes));
            Assert.Equal("Oat flakes", added.Items[0].Text);
            Assert.Single(added.Items);
            // The surviving added category, Oat flakes, takes over Oats' parent id 2.
            Assert.Equal(2u, h.Field<List<CCategory>>("m_added_categories")[0].m_parent);
            Assert.DoesNotContain("Oats", Suggestions(h));

            ListView transactions = h.Find<ListView>("m_list_transactions");
            // The transaction that held only product 7 disappears, while the mixed one stays with
            // its single buy of product 3.
            Assert.Single(transactions.Items);
            CTransaction left = (CTransaction)transactions.Items[0].Tag;
            Assert.Equal("mixed", left.m_description);
            Assert.Equal(3u, left.m_buys[0].m_id);
            Assert.Single(left.m_buys);
        }
    }

    [Fact]
    public void TreeHangsChildrenUnderTheirParentsBelowTheProductsRoot()
    {
        Form1.CTree tree = new Form1.CTree();
        // The categories are passed child first, so makeTree must still place Milk under Food even
        // though Food comes after it.
        tree.makeTree(new List<CCategory> { FormHarness.Category(3, 2, "Milk"), FormHarness.Category(2, 1, "Food"), FormHarness.Category(4, 1, "Transport") });
        TreeView view = new TreeView();
        tree.fillTreeView(view);

        TreeNode root = view.Nodes[0];
        Assert.Equal("Products", root.Text);
        // The root carries id 1 in its Tag, and categories whose parent is 1 become its direct
        // children.
        Assert.Equal(1u, root.Tag);
        Assert.Equal(new[] { "Food", "Transport" }, FormHarness.Names(root.Nodes));
        Assert.Equal(new[] { "Milk" }, FormHarness.Names(root.Nodes[0].Nodes));
    }

    [Fact]
    public void NewProductIdsLieAboveTheRootAndEveryExistingProduct()
    {
        CMobileSaveState state = FormHarness.SampleState();
        // Taxi's id 9 is the highest present, so the next product is expected to get 10.
        state.m_added_categories.Add(FormHarness.Category(9, 5, "Taxi"));
        using (FormHarness h = new FormHarness(state))
        {
            h.ShowTab("AddProduct");
            h.Find<TextBox>("m_new_product_name").Text = "Tram";
            MessageBoxCloser.Run(h.Find<Button>("m_add_product_button").PerformClick);
            Assert.Equal(10u, h.Field<List<CCategory>>("m_added_categories")[1].m_id);
        }

        // An empty harness has no products, so the first new id is 2, one above the root's id 1.
        using (FormHarness h = new FormHarness())
        {
            h.ShowTab("AddProduct");
            h.Find<TextBox>("m_new_product_name").Text = "Tea";
            MessageBoxCloser.Run(h.Find<Button>("m_add_product_button").PerformClick);
            Assert.Equal(2u, h.Field<List<CCategory>>("m_added_categories")[0].m_id);
            h.Close();
        }

        // The next start builds the tree again from the saved products.
        using (FormHarness h = new FormHarness(null, false))
        {
            // Tea hangs directly under the root because no parent was chosen when it was added.
            Assert.Equal(new[] { "Tea" }, FormHarness.Names(h.Find<TreeView>("m_products_tree").Nodes[0].Nodes));
        }
    }
}
