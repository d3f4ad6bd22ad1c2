using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using CommonDialogsEx.OpenFileDialogEx;

namespace ExpensesMobile
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_sum_in_transaction = new System.Windows.Forms.Label();
            this.m_add_product = new AutoCompleteTextBox();
            this.m_button_add_product = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.m_description = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.m_cost = new System.Windows.Forms.TextBox();
            this.m_price = new System.Windows.Forms.TextBox();
            this.m_amount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.m_list_articles_for_transaction = new System.Windows.Forms.ListView();
            this.ContextMenuTransaction = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.m_description_transaction = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.m_transaction_time = new System.Windows.Forms.DateTimePicker();
            this.button2 = new System.Windows.Forms.Button();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.m_buttonExportTransactions = new System.Windows.Forms.Button();
            this.panelup = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.c_edit_password = new System.Windows.Forms.TextBox();
            this.c_edit_person = new System.Windows.Forms.TextBox();
            this.c_tcp_info_label = new System.Windows.Forms.Label();
            this.m_ip_address = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.c_button_exchange = new System.Windows.Forms.Button();
            this.m_edit_port_nr = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.c_button_exchange_cancel = new System.Windows.Forms.Button();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.label16 = new System.Windows.Forms.Label();
            this.c_combo_persons = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.c_combo_bank_accounts = new System.Windows.Forms.ComboBox();
            this.Transaction = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.Transaction2 = new System.Windows.Forms.TabPage();
            this.Income = new System.Windows.Forms.TabPage();
            this.panel13 = new System.Windows.Forms.Panel();
            this.c_income_list = new System.Windows.Forms.ListView();
            this.ContextMenuIncomes = new System.Windows.Forms.ContextMenu();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.c_button_income_add = new System.Windows.Forms.Button();
            this.c_income_transparent = new System.Windows.Forms.CheckBox();
            this.c_income_date = new System.Windows.Forms.DateTimePicker();
            this.c_income_description = new System.Windows.Forms.TextBox();
            this.c_income_amount = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.Products = new System.Windows.Forms.TabPage();
            this.m_products_tree = new System.Windows.Forms.TreeView();
            this.AddProduct = new System.Windows.Forms.TabPage();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panel9 = new System.Windows.Forms.Panel();
            this.m_list_added_products = new System.Windows.Forms.ListView();
            this.contextMenuAddProduct = new System.Windows.Forms.ContextMenu();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.m_new_product_name = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_combobox_parent = new System.Windows.Forms.ComboBox();
            this.m_new_product_decription = new System.Windows.Forms.TextBox();
            this.m_add_product_button = new System.Windows.Forms.Button();
            this.Transactions = new System.Windows.Forms.TabPage();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_list_transaction_info = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_list_transactions = new System.Windows.Forms.ListView();
            this.ContextMenuTranactions = new System.Windows.Forms.ContextMenu();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.Synchro = new System.Windows.Forms.TabPage();
            this.m_checkbox_clear_operations = new System.Windows.Forms.CheckBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Transaction.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panelup.SuspendLayout();
            this.panel11.SuspendLayout();
            this.Transaction2.SuspendLayout();
            this.Income.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel1.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.Products.SuspendLayout();
            this.AddProduct.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.Transactions.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.Synchro.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Date";
            this.columnHeader2.Width = 60;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Cost";
            this.columnHeader3.Width = 60;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Description";
            this.columnHeader7.Width = 110;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Product";
            this.columnHeader4.Width = 60;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Amount";
            this.columnHeader8.Width = 60;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Price";
            this.columnHeader9.Width = 57;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Cost";
            this.columnHeader10.Width = 60;
            // 
            // Transaction
            // 
            this.Transaction.Controls.Add(this.panel6);
            this.Transaction.Controls.Add(this.splitter2);
            this.Transaction.Controls.Add(this.panel4);
            this.Transaction.Location = new System.Drawing.Point(0, 0);
            this.Transaction.Name = "Transaction";
            this.Transaction.Size = new System.Drawing.Size(232, 242);
            this.Transaction.Text = "Transaction";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Azure;
            this.panel6.Controls.Add(this.panel10);
            this.panel6.Controls.Add(this.m_add_product);
            this.panel6.Controls.Add(this.m_button_add_product);
            this.panel6.Controls.Add(this.label9);
            this.panel6.Controls.Add(this.m_description);
            this.panel6.Controls.Add(this.label8);
            this.panel6.Controls.Add(this.label7);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.m_cost);
            this.panel6.Controls.Add(this.m_price);
            this.panel6.Controls.Add(this.m_amount);
            this.panel6.Controls.Add(this.label5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 113);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(232, 129);
            this.panel6.Click += new System.EventHandler(this.OnClick);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panel10.Controls.Add(this.label15);
            this.panel10.Controls.Add(this.m_sum_in_transaction);
            this.panel10.Location = new System.Drawing.Point(95, 97);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(131, 32);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 8);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(39, 20);
            this.label15.Text = "Sum:";
            this.label15.ParentChanged += new System.EventHandler(this.label15_ParentChanged);
            // 
            // m_sum_in_transaction
            // 
            this.m_sum_in_transaction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.m_sum_in_transaction.Location = new System.Drawing.Point(39, 7);
            this.m_sum_in_transaction.Name = "m_sum_in_transaction";
            this.m_sum_in_transaction.Size = new System.Drawing.Size(89, 20);
            // 
            // m_add_product
            // 
            this.m_add_product.Location = new System.Drawing.Point(72, 2);
            this.m_add_product.Name = "m_add_product";
            this.m_add_product.Size = new System.Drawing.Size(154, 20);
            this.m_add_product.TabIndex = 0;
            this.m_add_product.TextChanged += new System.EventHandler(this.m_add_product_TextChanged);
            // 
            // m_button_add_product
            // 
            this.m_button_add_product.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_button_add_product.Enabled = false;
            this.m_button_add_product.Location = new System.Drawing.Point(7, 103);
            this.m_button_add_product.Name = "m_button_add_product";
            this.m_button_add_product.Size = new System.Drawing.Size(72, 20);
            this.m_button_add_product.TabIndex = 5;
            this.m_button_add_product.Text = "Add";
            this.m_button_add_product.Click += new System.EventHandler(this.m_button_add_product_Click);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(4, 68);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(85, 24);
            this.label9.Text = "Description:";
            // 
            // m_description
            // 
            this.m_description.Location = new System.Drawing.Point(90, 70);
            this.m_description.Name = "m_description";
            this.m_description.Size = new System.Drawing.Size(138, 21);
            this.m_description.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(167, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 20);
            this.label8.Text = "Cost";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(90, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 20);
            this.label7.Text = "Price";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(12, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 20);
            this.label6.Text = "Amount";
            // 
            // m_cost
            // 
            this.m_cost.Location = new System.Drawing.Point(167, 44);
            this.m_cost.Name = "m_cost";
            this.m_cost.Size = new System.Drawing.Size(62, 21);
            this.m_cost.TabIndex = 3;
            this.m_cost.TextChanged+=new EventHandler(m_cost_TextChanged);
            this.m_cost.GotFocus += new EventHandler(OnAmountEditGotFocus);

            // 
            // m_price
            // 
            this.m_price.Location = new System.Drawing.Point(89, 44);
            this.m_price.Name = "m_price";
            this.m_price.Size = new System.Drawing.Size(62, 21);
            this.m_price.TabIndex = 2;
            this.m_price.TextChanged+=new EventHandler(m_price_TextChanged);
            this.m_price.GotFocus += new EventHandler(OnAmountEditGotFocus);
            // 
            // m_amount
            // 
            this.m_amount.Location = new System.Drawing.Point(12, 44);
            this.m_amount.Name = "m_amount";
            this.m_amount.Size = new System.Drawing.Size(62, 21);
            this.m_amount.TabIndex = 1;
            this.m_amount.TextChanged += new EventHandler(OnAmountChanged);
            this.m_amount.GotFocus += new EventHandler(OnAmountEditGotFocus);

            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(7, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 20);
            this.label5.Text = "Product:";
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 110);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(232, 3);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_list_articles_for_transaction);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(232, 110);
            // 
            // m_list_articles_for_transaction
            // 
            this.m_list_articles_for_transaction.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.m_list_articles_for_transaction.Columns.Add(this.columnHeader6);
            this.m_list_articles_for_transaction.Columns.Add(this.columnHeader11);
            this.m_list_articles_for_transaction.Columns.Add(this.columnHeader12);
            this.m_list_articles_for_transaction.Columns.Add(this.columnHeader13);
            this.m_list_articles_for_transaction.ContextMenu = this.ContextMenuTransaction;
            this.m_list_articles_for_transaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list_articles_for_transaction.FullRowSelect = true;
            this.m_list_articles_for_transaction.Location = new System.Drawing.Point(0, 40);
            this.m_list_articles_for_transaction.Name = "m_list_articles_for_transaction";
            this.m_list_articles_for_transaction.Size = new System.Drawing.Size(232, 70);
            this.m_list_articles_for_transaction.TabIndex = 3;
            this.m_list_articles_for_transaction.View = System.Windows.Forms.View.Details;
            this.m_list_articles_for_transaction.SelectedIndexChanged += new System.EventHandler(this.m_list_articles_for_transaction_SelectedIndexChanged);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Product";
            this.columnHeader6.Width = 60;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Amount";
            this.columnHeader11.Width = 60;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Price";
            this.columnHeader12.Width = 57;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Cost";
            this.columnHeader13.Width = 60;
            // 
            // ContextMenuTransaction
            // 
            this.ContextMenuTransaction.MenuItems.Add(this.menuItem1);
            this.ContextMenuTransaction.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Delete";
            this.menuItem2.Click += new System.EventHandler(this.DeleteProductFromTransaction);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.m_description_transaction);
            this.panel5.Controls.Add(this.label4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 22);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(232, 18);
            // 
            // m_description_transaction
            // 
            this.m_description_transaction.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_description_transaction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_description_transaction.Location = new System.Drawing.Point(74, 0);
            this.m_description_transaction.Name = "m_description_transaction";
            this.m_description_transaction.Size = new System.Drawing.Size(158, 21);
            this.m_description_transaction.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Left;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 18);
            this.label4.Text = "Descript.:";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.m_transaction_time);
            this.panel7.Controls.Add(this.button2);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(232, 22);
            // 
            // m_transaction_time
            // 
            this.m_transaction_time.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_transaction_time.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_transaction_time.Location = new System.Drawing.Point(124, 0);
            this.m_transaction_time.Name = "m_transaction_time";
            this.m_transaction_time.Size = new System.Drawing.Size(108, 22);
            this.m_transaction_time.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.LightGreen;
            this.button2.Dock = System.Windows.Forms.DockStyle.Left;
            this.button2.Location = new System.Drawing.Point(0, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(124, 22);
            this.button2.TabIndex = 0;
            this.button2.Text = "Add Transaction";
            this.button2.Click += new System.EventHandler(this.ButtonAddTransaction_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Delete";
            this.menuItem3.Click += new System.EventHandler(this.OnDeleteTransaction);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Product Name";
            this.columnHeader1.Width = 128;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Description";
            this.columnHeader5.Width = 107;
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Delete Product";
            this.menuItem5.Click += new System.EventHandler(this.OnDeleteProduct);
            // 
            // m_buttonExportTransactions
            // 
            this.m_buttonExportTransactions.Location = new System.Drawing.Point(115, 23);
            this.m_buttonExportTransactions.Name = "m_buttonExportTransactions";
            this.m_buttonExportTransactions.Size = new System.Drawing.Size(96, 20);
            this.m_buttonExportTransactions.TabIndex = 0;
            this.m_buttonExportTransactions.Text = "Export Data";
            this.m_buttonExportTransactions.Click+=new EventHandler(onExportTransactions);
            // 
            // panelup
            // 
            this.panelup.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelup.Controls.Add(this.button1);
            this.panelup.Controls.Add(this.label10);
            this.panelup.Controls.Add(this.m_buttonExportTransactions);
            this.panelup.Location = new System.Drawing.Point(7, 7);
            this.panelup.Name = "panelup";
            this.panelup.Size = new System.Drawing.Size(226, 57);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 23);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 20);
            this.button1.TabIndex = 1;
            this.button1.Text = "Import Data";
            this.button1.Click+=new EventHandler(OnImportInitialData);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(90, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 17);
            this.label10.Text = "File";
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panel11.Controls.Add(this.label20);
            this.panel11.Controls.Add(this.label21);
            this.panel11.Controls.Add(this.c_edit_password);
            this.panel11.Controls.Add(this.c_edit_person);
            this.panel11.Controls.Add(this.c_tcp_info_label);
            this.panel11.Controls.Add(this.m_ip_address);
            this.panel11.Controls.Add(this.label13);
            this.panel11.Controls.Add(this.label12);
            this.panel11.Controls.Add(this.c_button_exchange);
            this.panel11.Controls.Add(this.m_edit_port_nr);
            this.panel11.Controls.Add(this.label11);
            this.panel11.Controls.Add(this.c_button_exchange_cancel);
            this.panel11.Location = new System.Drawing.Point(7, 66);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(226, 160);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(19, 70);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(89, 20);
            this.label20.Text = "User:";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(125, 70);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 20);
            this.label21.Text = "Password:";
            // 
            // c_edit_password
            // 
            this.c_edit_password.Location = new System.Drawing.Point(125, 93);
            this.c_edit_password.Name = "c_edit_password";
            this.c_edit_password.PasswordChar = '*';
            this.c_edit_password.Size = new System.Drawing.Size(88, 21);
            this.c_edit_password.TabIndex = 9;
            this.c_edit_password.WordWrap = false;
            // 
            // c_edit_person
            // 
            this.c_edit_person.Location = new System.Drawing.Point(20, 93);
            this.c_edit_person.Name = "c_edit_person";
            this.c_edit_person.Size = new System.Drawing.Size(88, 21);
            this.c_edit_person.TabIndex = 8;
            // 
            // c_tcp_info_label
            // 
            this.c_tcp_info_label.Location = new System.Drawing.Point(0, 114);
            this.c_tcp_info_label.Name = "c_tcp_info_label";
            this.c_tcp_info_label.Size = new System.Drawing.Size(223, 20);
            this.c_tcp_info_label.Visible = false;
            // 
            // m_ip_address
            // 
            this.m_ip_address.Location = new System.Drawing.Point(19, 39);
            this.m_ip_address.Name = "m_ip_address";
            this.m_ip_address.Size = new System.Drawing.Size(112, 21);
            this.m_ip_address.TabIndex = 0;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(19, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(40, 20);
            this.label13.Text = "IP:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(145, 18);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 20);
            this.label12.Text = "Port:";
            // 
            // c_button_exchange
            // 
            this.c_button_exchange.Location = new System.Drawing.Point(45, 138);
            this.c_button_exchange.Name = "c_button_exchange";
            this.c_button_exchange.Size = new System.Drawing.Size(140, 20);
            this.c_button_exchange.TabIndex = 4;
            this.c_button_exchange.Text = "Exchange";
            this.c_button_exchange.Click += new EventHandler(OnExchange);
            // 
            // m_edit_port_nr
            // 
            this.m_edit_port_nr.Location = new System.Drawing.Point(137, 39);
            this.m_edit_port_nr.Name = "m_edit_port_nr";
            this.m_edit_port_nr.Size = new System.Drawing.Size(76, 21);
            this.m_edit_port_nr.TabIndex = 1;
            this.m_edit_port_nr.Text = "1555";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(90, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(30, 17);
            this.label11.Text = "TCP";
            // 
            // c_button_exchange_cancel
            // 
            this.c_button_exchange_cancel.Location = new System.Drawing.Point(45, 138);
            this.c_button_exchange_cancel.Name = "c_button_exchange_cancel";
            this.c_button_exchange_cancel.Size = new System.Drawing.Size(140, 20);
            this.c_button_exchange_cancel.TabIndex = 7;
            this.c_button_exchange_cancel.Text = "Cancel Exchange";
            this.c_button_exchange_cancel.Visible = false;
            this.c_button_exchange_cancel.Click += new EventHandler(OnExchangeCancel);
            // 
            // Transaction2
            // 
            this.Transaction2.Controls.Add(this.label16);
            this.Transaction2.Controls.Add(this.c_combo_persons);
            this.Transaction2.Controls.Add(this.label14);
            this.Transaction2.Controls.Add(this.c_combo_bank_accounts);
            this.Transaction2.Location = new System.Drawing.Point(0, 0);
            this.Transaction2.Name = "Transaction2";
            this.Transaction2.Size = new System.Drawing.Size(232, 242);
            this.Transaction2.Text = "Transaction 2";
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label16.Location = new System.Drawing.Point(23, 62);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(179, 20);
            this.label16.Text = "Person";
            // 
            // c_combo_persons
            // 
            this.c_combo_persons.Location = new System.Drawing.Point(23, 85);
            this.c_combo_persons.Name = "c_combo_persons";
            this.c_combo_persons.Size = new System.Drawing.Size(179, 22);
            this.c_combo_persons.TabIndex = 4;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label14.Location = new System.Drawing.Point(23, 11);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(179, 20);
            this.label14.Text = "Bank Account";
            // 
            // c_combo_bank_accounts
            // 
            this.c_combo_bank_accounts.Location = new System.Drawing.Point(23, 34);
            this.c_combo_bank_accounts.Name = "c_combo_bank_accounts";
            this.c_combo_bank_accounts.Size = new System.Drawing.Size(179, 22);
            this.c_combo_bank_accounts.TabIndex = 0;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Date";
            this.columnHeader14.Width = 60;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Amount";
            this.columnHeader15.Width = 60;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Description";
            this.columnHeader16.Width = 115;
            // 
            // Income
            // 
            this.Income.Controls.Add(this.panel13);
            this.Income.Controls.Add(this.splitter4);
            this.Income.Controls.Add(this.panel12);
            this.Income.Location = new System.Drawing.Point(0, 0);
            this.Income.Name = "TabIncome";
            this.Income.Size = new System.Drawing.Size(240, 245);
            this.Income.Text = "Income";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.c_income_list);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(240, 106);
            // 
            // c_income_list
            // 
            this.c_income_list.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.c_income_list.Columns.Add(this.columnHeader14);
            this.c_income_list.Columns.Add(this.columnHeader15);
            this.c_income_list.Columns.Add(this.columnHeader16);
            this.c_income_list.ContextMenu = this.ContextMenuIncomes;
            this.c_income_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_income_list.FullRowSelect = true;
            this.c_income_list.Location = new System.Drawing.Point(0, 0);
            this.c_income_list.Name = "c_income_list";
            this.c_income_list.Size = new System.Drawing.Size(240, 106);
            this.c_income_list.TabIndex = 4;
            this.c_income_list.View = System.Windows.Forms.View.Details;
            this.c_income_list.SelectedIndexChanged += new System.EventHandler(this.OnIncomeSelected);
            // 
            // ContextMenuIncomes
            // 
            this.ContextMenuIncomes.MenuItems.Add(this.menuItem6);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Delete";
            this.menuItem6.Click += new System.EventHandler(this.OnDeleteIncome);
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter4.Location = new System.Drawing.Point(0, 106);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(240, 3);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.c_button_income_add);
            this.panel12.Controls.Add(this.c_income_transparent);
            this.panel12.Controls.Add(this.label19);
            this.panel12.Controls.Add(this.c_income_date);
            this.panel12.Controls.Add(this.label17);
            this.panel12.Controls.Add(this.c_income_description);
            this.panel12.Controls.Add(this.label18);
            this.panel12.Controls.Add(this.c_income_amount);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel12.Location = new System.Drawing.Point(0, 109);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(240, 136);
            // 
            // c_button_income_add
            // 
            this.c_button_income_add.Location = new System.Drawing.Point(83, 113);
            this.c_button_income_add.Name = "c_button_income_add";
            this.c_button_income_add.Size = new System.Drawing.Size(72, 20);
            this.c_button_income_add.TabIndex = 14;
            this.c_button_income_add.Text = "Add";
            this.c_button_income_add.Click += new EventHandler(OnIncomeAdd);
            // 
            // c_income_transparent
            // 
            this.c_income_transparent.Location = new System.Drawing.Point(8, 89);
            this.c_income_transparent.Name = "c_income_transparent";
            this.c_income_transparent.Size = new System.Drawing.Size(224, 20);
            this.c_income_transparent.TabIndex = 13;
            this.c_income_transparent.Text = "Don\'t include to incomes";
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label19.Location = new System.Drawing.Point(8, 9);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(61, 20);
            this.label19.Text = "Date";
            // 
            // c_income_date
            // 
            this.c_income_date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.c_income_date.Location = new System.Drawing.Point(94, 7);
            this.c_income_date.Name = "c_income_date";
            this.c_income_date.Size = new System.Drawing.Size(116, 22);
            this.c_income_date.TabIndex = 10;
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label17.Location = new System.Drawing.Point(7, 63);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(85, 20);
            this.label17.Text = "Description:";
            // 
            // c_income_description
            // 
            this.c_income_description.Location = new System.Drawing.Point(94, 62);
            this.c_income_description.Name = "c_income_description";
            this.c_income_description.Size = new System.Drawing.Size(138, 21);
            this.c_income_description.TabIndex = 8;
            this.c_income_description.TextChanged += new System.EventHandler(this.c_income_description_TextChanged);
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label18.Location = new System.Drawing.Point(8, 36);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(61, 20);
            this.label18.Text = "Amount";
            // 
            // c_income_amount
            // 
            this.c_income_amount.Location = new System.Drawing.Point(94, 35);
            this.c_income_amount.Name = "c_income_amount";
            this.c_income_amount.Size = new System.Drawing.Size(62, 21);
            this.c_income_amount.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TabControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 268);
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.Products);
            this.TabControl.Controls.Add(this.AddProduct);
            this.TabControl.Controls.Add(this.Transactions);
            this.TabControl.Controls.Add(this.Transaction);
            this.TabControl.Controls.Add(this.Transaction2);
            this.TabControl.Controls.Add(this.Income);
            this.TabControl.Controls.Add(this.Synchro);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(240, 268);
            this.TabControl.TabIndex = 0;
            // 
            // Products
            // 
            this.Products.Controls.Add(this.m_products_tree);
            this.Products.Location = new System.Drawing.Point(0, 0);
            this.Products.Name = "Products";
            this.Products.Size = new System.Drawing.Size(240, 245);
            this.Products.Text = "Products";
            // 
            // m_products_tree
            // 
            this.m_products_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_products_tree.Location = new System.Drawing.Point(0, 0);
            this.m_products_tree.Name = "m_products_tree";
            this.m_products_tree.Size = new System.Drawing.Size(240, 245);
            this.m_products_tree.TabIndex = 0;
            // 
            // AddProduct
            // 
            this.AddProduct.Controls.Add(this.splitter3);
            this.AddProduct.Controls.Add(this.panel9);
            this.AddProduct.Controls.Add(this.panel8);
            this.AddProduct.Location = new System.Drawing.Point(0, 0);
            this.AddProduct.Name = "AddProduct";
            this.AddProduct.Size = new System.Drawing.Size(232, 242);
            this.AddProduct.Text = "Add Product";
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 113);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(232, 3);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.m_list_added_products);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 113);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(232, 129);
            // 
            // m_list_added_products
            // 
            this.m_list_added_products.Columns.Add(this.columnHeader1);
            this.m_list_added_products.Columns.Add(this.columnHeader5);
            this.m_list_added_products.ContextMenu = this.contextMenuAddProduct;
            this.m_list_added_products.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list_added_products.FullRowSelect = true;
            this.m_list_added_products.Location = new System.Drawing.Point(0, 0);
            this.m_list_added_products.Name = "m_list_added_products";
            this.m_list_added_products.Size = new System.Drawing.Size(232, 129);
            this.m_list_added_products.TabIndex = 3;
            this.m_list_added_products.View = System.Windows.Forms.View.Details;
            // 
            // contextMenuAddProduct
            // 
            this.contextMenuAddProduct.MenuItems.Add(this.menuItem5);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label3);
            this.panel8.Controls.Add(this.m_new_product_name);
            this.panel8.Controls.Add(this.label2);
            this.panel8.Controls.Add(this.label1);
            this.panel8.Controls.Add(this.m_combobox_parent);
            this.panel8.Controls.Add(this.m_new_product_decription);
            this.panel8.Controls.Add(this.m_add_product_button);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(232, 113);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(7, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 20);
            this.label3.Text = "Desc:";
            // 
            // m_new_product_name
            // 
            this.m_new_product_name.Location = new System.Drawing.Point(65, 30);
            this.m_new_product_name.Name = "m_new_product_name";
            this.m_new_product_name.Size = new System.Drawing.Size(168, 21);
            this.m_new_product_name.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(7, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 20);
            this.label2.Text = "Name:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 20);
            this.label1.Text = "Parent";
            // 
            // m_combobox_parent
            // 
            this.m_combobox_parent.Location = new System.Drawing.Point(65, 2);
            this.m_combobox_parent.Name = "m_combobox_parent";
            this.m_combobox_parent.Size = new System.Drawing.Size(168, 22);
            this.m_combobox_parent.TabIndex = 0;
            // 
            // m_new_product_decription
            // 
            this.m_new_product_decription.Location = new System.Drawing.Point(65, 57);
            this.m_new_product_decription.Name = "m_new_product_decription";
            this.m_new_product_decription.Size = new System.Drawing.Size(168, 21);
            this.m_new_product_decription.TabIndex = 7;
            // 
            // m_add_product_button
            // 
            this.m_add_product_button.Location = new System.Drawing.Point(93, 84);
            this.m_add_product_button.Name = "m_add_product_button";
            this.m_add_product_button.Size = new System.Drawing.Size(72, 20);
            this.m_add_product_button.TabIndex = 8;
            this.m_add_product_button.Text = "Add";
            this.m_add_product_button.Click += new System.EventHandler(this.m_add_product_button_Click);
            // 
            // Transactions
            // 
            this.Transactions.Controls.Add(this.splitter1);
            this.Transactions.Controls.Add(this.panel3);
            this.Transactions.Controls.Add(this.panel2);
            this.Transactions.Location = new System.Drawing.Point(0, 0);
            this.Transactions.Name = "Transactions";
            this.Transactions.Size = new System.Drawing.Size(232, 242);
            this.Transactions.Text = "Transactions";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 113);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(232, 3);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Coral;
            this.panel3.Controls.Add(this.m_list_transaction_info);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 113);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(232, 129);
            // 
            // m_list_transaction_info
            // 
            this.m_list_transaction_info.Columns.Add(this.columnHeader4);
            this.m_list_transaction_info.Columns.Add(this.columnHeader8);
            this.m_list_transaction_info.Columns.Add(this.columnHeader9);
            this.m_list_transaction_info.Columns.Add(this.columnHeader10);
            this.m_list_transaction_info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list_transaction_info.FullRowSelect = true;
            this.m_list_transaction_info.Location = new System.Drawing.Point(0, 0);
            this.m_list_transaction_info.Name = "m_list_transaction_info";
            this.m_list_transaction_info.Size = new System.Drawing.Size(232, 129);
            this.m_list_transaction_info.TabIndex = 2;
            this.m_list_transaction_info.View = System.Windows.Forms.View.Details;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_list_transactions);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 113);
            // 
            // m_list_transactions
            // 
            this.m_list_transactions.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.m_list_transactions.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.m_list_transactions.Columns.Add(this.columnHeader2);
            this.m_list_transactions.Columns.Add(this.columnHeader3);
            this.m_list_transactions.Columns.Add(this.columnHeader7);
            this.m_list_transactions.ContextMenu = this.ContextMenuTranactions;
            this.m_list_transactions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list_transactions.FullRowSelect = true;
            this.m_list_transactions.Location = new System.Drawing.Point(0, 0);
            this.m_list_transactions.Name = "m_list_transactions";
            this.m_list_transactions.Size = new System.Drawing.Size(232, 113);
            this.m_list_transactions.TabIndex = 1;
            this.m_list_transactions.View = System.Windows.Forms.View.Details;
            this.m_list_transactions.ItemActivate+=new EventHandler(OnTransactionsListItemActivate);
            // 
            // ContextMenuTranactions
            // 
            this.ContextMenuTranactions.MenuItems.Add(this.menuItem3);
            // 
            // Synchro
            // 
            this.Synchro.Controls.Add(this.m_checkbox_clear_operations);
            this.Synchro.Controls.Add(this.panel11);
            this.Synchro.Controls.Add(this.panelup);
            this.Synchro.Location = new System.Drawing.Point(0, 0);
            this.Synchro.Name = "Synchro";
            this.Synchro.Size = new System.Drawing.Size(240, 245);
            this.Synchro.Text = "Synchro";
            // 
            // m_checkbox_clear_operations
            // 
            this.m_checkbox_clear_operations.Location = new System.Drawing.Point(7, 226);
            this.m_checkbox_clear_operations.Name = "m_checkbox_clear_operations";
            this.m_checkbox_clear_operations.Size = new System.Drawing.Size(226, 20);
            this.m_checkbox_clear_operations.TabIndex = 4;
            this.m_checkbox_clear_operations.Text = "Clear operations when successful";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Expenses Manager Client";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
            this.Transaction.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panelup.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.Transaction2.ResumeLayout(false);
            this.Income.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.Products.ResumeLayout(false);
            this.AddProduct.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.Transactions.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.Synchro.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage Products;
        private System.Windows.Forms.TabPage AddProduct;
        private System.Windows.Forms.TreeView m_products_tree;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_combobox_parent;
        private System.Windows.Forms.TabPage Transactions;
        private System.Windows.Forms.TabPage Synchro;
        private System.Windows.Forms.Button m_add_product_button;
        private System.Windows.Forms.TextBox m_new_product_decription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_new_product_name;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView m_list_transactions;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListView m_list_transaction_info;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ContextMenu ContextMenuTransaction;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.TabPage Transaction;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.TextBox m_description;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox m_cost;
        private System.Windows.Forms.TextBox m_price;
        private System.Windows.Forms.TextBox m_amount;
        private System.Windows.Forms.Label label5;
        private AutoCompleteTextBox m_add_product;
        private System.Windows.Forms.Button m_button_add_product;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ListView m_list_articles_for_transaction;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.TextBox m_description_transaction;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DateTimePicker m_transaction_time;
        private System.Windows.Forms.ContextMenu ContextMenuTranactions;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.ListView m_list_added_products;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ContextMenu contextMenuAddProduct;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button m_buttonExportTransactions;
        private System.Windows.Forms.Panel panelup;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.CheckBox m_checkbox_clear_operations;
        private System.Windows.Forms.TextBox m_edit_port_nr;
        private System.Windows.Forms.TextBox m_ip_address;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label m_sum_in_transaction;
        private System.Windows.Forms.Label c_tcp_info_label;
        private System.Windows.Forms.Button c_button_exchange;
        private System.Windows.Forms.Button c_button_exchange_cancel;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.TabPage Transaction2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox c_combo_persons;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox c_combo_bank_accounts;
        private System.Windows.Forms.TabPage Income;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.ListView c_income_list;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.Button c_button_income_add;
        private System.Windows.Forms.CheckBox c_income_transparent;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.DateTimePicker c_income_date;
        private System.Windows.Forms.TextBox c_income_description;
        private System.Windows.Forms.TextBox c_income_amount;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ContextMenu ContextMenuIncomes;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.TextBox c_edit_password;
        private System.Windows.Forms.TextBox c_edit_person;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
    }

}
