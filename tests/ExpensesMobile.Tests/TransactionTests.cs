/*
 * Tests the transaction tabs: choosing an account and person, composing buys with the product
 * box's suggestion list, storing and reopening a transaction, deleting one, the linked amount,
 * price and cost fields, and how suggestions are matched, sorted, stepped through and hidden.
 * KeyUp raises OnKeyUp by name through FormHarness.Raise, so the key handling runs without a real
 * keystroke. Entries reads the text of each row in the suggestion list's list box. Each test works
 * on one harness and checks controls and private fields by name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExpensesMobile;
using MobileCommonClasses;
using MobileExchangeSchemat;
using Xunit;

public class TransactionTests
{
    static void KeyUp(Control _control, Keys _key)
    {
        FormHarness.Raise(_control, "OnKeyUp", new KeyEventArgs(_key));
    }

    static List<string> Entries(AutoCompleteForm _list)
    {
        List<string> ret = new List<string>();
        foreach (object item in _list.LBox.Items)
        {
            ret.Add(item.ToString());
        }
        return ret;
    }

    [Fact]
    public void ComposedTransactionShowsInTransactionsWithItsBuysAccountAndPerson()
    {
        using (FormHarness h = new FormHarness(FormHarness.SampleState()))
        {
            h.ShowTab("Transaction2");
            h.Find<ComboBox>("c_combo_bank_accounts").SelectedIndex = 1;
            h.Find<ComboBox>("c_combo_persons").SelectedIndex = 0;

            h.ShowTab("Transaction");
            AutoCompleteTextBox product = h.Find<AutoCompleteTextBox>("m_add_product");
            AutoCompleteForm list = h.SuggestionList;
            Button add = h.Find<Button>("m_button_add_product");
            product.Focus();
            // Typing "Mi" with the focus in the box shows the suggestion list with Milk and
            // Mineral water.
            product.Text = "Mi";
            Assert.True(list.Visible);
            Assert.Equal(new[] { "Milk", "Mineral water" }, Entries(list));
            // Down moves from the first entry to the second. Return then copies it into the box,
            // hides the list and enables the add button.
            KeyUp(product, Keys.Down);
            KeyUp(product, Keys.Return);
            Assert.Equal("Mineral water", product.Text);
            Assert.False(list.Visible);
            Assert.True(add.Enabled);
            h.Find<TextBox>("m_amount").Text = "2";
            // 2 × 1.5 gives the cost of 3 that the transaction row shows later.
            h.Find<TextBox>("m_price").Text = "1.5";
            add.PerformClick();

            product.Text = "Bus";
            // A click on the list box takes its entry for the text "Bus", so the box ends up
            // holding Bus ticket without any key press.
            FormHarness.Raise(list.LBox, "OnClick", EventArgs.Empty);
            Assert.Equal("Bus ticket", product.Text);
            h.Find<TextBox>("m_amount").Text = "1";
            h.Find<TextBox>("m_price").Text = "2";
            add.PerformClick();

            ListView buys = h.Find<ListView>("m_list_articles_for_transaction");
            Assert.Equal(2, buys.Items.Count);
            FormHarness.Select(buys, 1);
            // The second item of the buy list's context menu removes the selected row, here Bus
            // ticket at index 1.
            buys.ContextMenu.MenuItems[1].PerformClick();
            Assert.Single(buys.Items);
            Assert.Equal("Mineral water", buys.Items[0].Text);

            h.Find<TextBox>("m_description_transaction").Text = "Shop";
            h.Find<Button>("button2").PerformClick();
            // Storing the transaction empties the buy list, ready for the next transaction.
            Assert.Empty(buys.Items);

            h.ShowTab("Transactions");
            ListView transactions = h.Find<ListView>("m_list_transactions");
            // The row holds today's short date, the total of 3 formatted by
            // FormatUtils.moneyToString, and the description.
            Assert.Equal(new[] { DateTime.Now.ToShortDateString(), FormatUtils.moneyToString(3), "Shop" }, FormHarness.Row(transactions.Items[0]));
            CTransaction tr = (CTransaction)transactions.Items[0].Tag;
            // The chosen account (index 1) and person (index 0) are stored in the transaction as
            // ids 2 and 1.
            Assert.Equal(2u, tr.m_bank_id);
            Assert.Equal(1u, tr.m_person_id);

            FormHarness.Select(transactions, 0);
            FormHarness.Raise(transactions, "OnItemActivate", EventArgs.Empty);
            // Activating the row fills the info list with the product, amount, price and cost of
            // each buy.
            Assert.Equal(new[] { "Mineral water", "2", "1.5", "3" }, FormHarness.Row(h.Find<ListView>("m_list_transaction_info").Items[0]));
        }
    }

    [Fact]
    public void DeletedTransactionLeavesTheListAndTheOperations()
    {
        CMobileSaveState state = FormHarness.SampleState();
        foreach (string description in new[] { "first", "second" })
        {
            CTransaction tr = new CTransaction { m_description = description };
            tr.m_buys.Add(FormHarness.Buy(3, 1, 1));
            state.m_added_transactions.Add(tr);
        }

        using (FormHarness h = new FormHarness(state))
        {
            h.ShowTab("Transactions");
            ListView transactions = h.Find<ListView>("m_list_transactions");
            FormHarness.Select(transactions, 0);
            FormHarness.Raise(transactions, "OnItemActivate", EventArgs.Empty);
            // With the first transaction opened, the first context menu item deletes it from the
            // list and from m_added_transactions, and it also empties the info list.
            transactions.ContextMenu.MenuItems[0].PerformClick();

            Assert.Single(transactions.Items);
            Assert.Equal("second", transactions.Items[0].SubItems[2].Text);
            Assert.Equal(new[] { "second" }, h.Field<List<CTransaction>>("m_added_transactions").ConvertAll(t => t.m_description));
            Assert.Empty(h.Find<ListView>("m_list_transaction_info").Items);
        }
    }

    [Fact]
    public void AmountPriceAndCostFillEachOther()
    {
        using (FormHarness h = new FormHarness())
        {
            TextBox amount = h.Find<TextBox>("m_amount");
            TextBox price = h.Find<TextBox>("m_price");
            TextBox cost = h.Find<TextBox>("m_cost");

            amount.Text = "2";
            price.Text = "1.5";
            // Cost is amount × price: 2 × 1.5 = 3.
            Assert.Equal("3", cost.Text);

            // All three set: a new cost makes the price give way, any other change the cost.
            cost.Text = "6";
            // With all three fields set, a new cost recalculates the price, 6 / 2 = 3, and leaves
            // the amount alone.
            Assert.Equal("3", price.Text);
            Assert.Equal("2", amount.Text);
            amount.Text = "4";
            // A new amount recalculates the cost, 4 × 3 = 12, and the price stays.
            Assert.Equal("12", cost.Text);
            Assert.Equal("3", price.Text);

            // Calling _clearFormAddTransaction empties the fields, so each following case starts
            // with none set and a different pair decides the third.
            h.Call("_clearFormAddTransaction", true);
            price.Text = "2";
            cost.Text = "5";
            // When price and cost are set first, the amount becomes cost / price: 5 / 2 = 2.5.
            Assert.Equal("2.5", amount.Text);

            h.Call("_clearFormAddTransaction", true);
            amount.Text = "4";
            cost.Text = "10";
            // When amount and cost are set first, the price becomes cost / amount: 10 / 4 = 2.5.
            Assert.Equal("2.5", price.Text);
        }
    }

    [Fact]
    public void SuggestionsMatchPrefixesSortedAndFollowTheFocus()
    {
        CMobileSaveState state = FormHarness.SampleState();
        state.m_added_categories.Add(FormHarness.Category(7, 3, "Mild cheese"));
        state.m_added_categories.Add(FormHarness.Category(8, 3, "Skim milk"));

        using (FormHarness h = new FormHarness(state))
        {
            h.ShowTab("Transaction");
            AutoCompleteTextBox product = h.Find<AutoCompleteTextBox>("m_add_product");
            AutoCompleteForm list = h.SuggestionList;
            product.Focus();

            product.Text = "mi";
            // Lower-case "mi" still finds entries that start with Mi, so matching ignores case.
            // Skim milk is left out because only prefixes count, and the matches come sorted.
            Assert.Equal(new[] { "Mild cheese", "Milk", "Mineral water" }, Entries(list));
            KeyUp(product, Keys.Up);
            // Up at the first entry stays at index 0, and three Downs from there stop at the last
            // index, 2, instead of wrapping.
            Assert.Equal(0, list.LBox.SelectedIndex);
            KeyUp(product, Keys.Down);
            KeyUp(product, Keys.Down);
            KeyUp(product, Keys.Down);
            Assert.Equal(2, list.LBox.SelectedIndex);

            KeyUp(product, Keys.Return);
            Assert.NotNull(product.SelItem);
            // Text that no entry starts with hides the list, clears SelItem and disables the add
            // button.
            product.Text = "Mineral waterx";
            Assert.False(list.Visible);
            Assert.Null(product.SelItem);
            Assert.False(h.Find<Button>("m_button_add_product").Enabled);

            product.Text = "Mi";
            Assert.True(list.Visible);
            product.Text = "";
            Assert.False(list.Visible);
            // Return with an empty box and a hidden list leaves the text empty.
            KeyUp(product, Keys.Return);
            Assert.Equal("", product.Text);

            // The list stays while the focus is in the box and goes when it leaves.
            product.Text = "Mi";
            FormHarness.Pump(700);
            Assert.True(list.Visible);
            h.Find<TextBox>("m_amount").Focus();
            FormHarness.Pump(700);
            Assert.False(list.Visible);
        }
    }
}
