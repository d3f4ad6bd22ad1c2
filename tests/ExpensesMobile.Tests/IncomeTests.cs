/*
 * Adds incomes on the Income tab and deletes them. A text that is not a number is refused with a
 * message box and adds nothing. Each added row shows the date, the formatted amount and the
 * description. A negative amount makes the income transparent.
 */
using System;
using System.Windows.Forms;
using MobileCommonClasses;
using MobileExchangeSchemat;
using Xunit;

public class IncomeTests
{
    [Fact]
    public void IncomeIsAddedRefusedWhenNotANumberAndDeleted()
    {
        using (FormHarness h = new FormHarness(FormHarness.SampleState()))
        {
            h.ShowTab("TabIncome");
            TextBox amount = h.Find<TextBox>("c_income_amount");
            TextBox description = h.Find<TextBox>("c_income_description");
            Button add = h.Find<Button>("c_button_income_add");
            ListView incomes = h.Find<ListView>("c_income_list");

            amount.Text = "abc";
            // Run returns the texts of the message boxes closed while the click ran. Here there is
            // exactly one, and the list stays empty.
            Assert.Equal(new[] { "Improper income value" }, MessageBoxCloser.Run(add.PerformClick));
            Assert.Empty(incomes.Items);

            amount.Text = "1200";
            description.Text = "Salary";
            add.PerformClick();
            amount.Text = "-50";
            description.Text = "Refund";
            add.PerformClick();

            // The test expects today's date in the first column.
            Assert.Equal(new[] { DateTime.Now.ToShortDateString(), FormatUtils.moneyToString(1200), "Salary" }, FormHarness.Row(incomes.Items[0]));
            // A positive amount with the transparent box unchecked stays non-transparent.
            Assert.False(((CIncome)incomes.Items[0].Tag).IsTransparent);
            // A negative income is transparent even when the box is not checked.
            Assert.True(((CIncome)incomes.Items[1].Tag).IsTransparent);

            FormHarness.Select(incomes, 0);
            // The first context-menu entry deletes the selected row, leaving only Refund.
            incomes.ContextMenu.MenuItems[0].PerformClick();
            Assert.Single(incomes.Items);
            Assert.Equal("Refund", incomes.Items[0].SubItems[2].Text);
        }
    }
}
