/*
 * Opens the main form with default data and checks the captions of its tabs in order, the Products
 * root of the tree, and that the product box's suggestion timer is disabled once the form closes.
 */
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainWindowShowsItsSevenTabs()
    {
        using (FormHarness h = new FormHarness())
        {
            TabControl tabs = h.Find<TabControl>("TabControl");
            string[] names = new string[tabs.TabPages.Count];
            for (int i = 0; i < names.Length; ++i)
            {
                names[i] = tabs.TabPages[i].Text;
            }
            Assert.Equal(new[] { "Products", "Add Product", "Transactions", "Transaction", "Transaction 2", "Income", "Synchro" }, names);
            Assert.Equal("Products", h.Find<TreeView>("m_products_tree").Nodes[0].Text);

            // The product box's timer stops with the window.
            Timer timer = h.SuggestionTimer;
            // The timer is read before closing, so the assertion checks that same object after the
            // form is gone.
            h.Close();
            Assert.False(timer.Enabled);
        }
    }
}
