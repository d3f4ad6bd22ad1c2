/*
 * Holds the expense client's working data and keeps the tab pages in step with it. Three lists are
 * kept in fields: default categories from imported or received initial data, categories added on
 * the device, and transactions added on the device. Incomes live only as row tags in the income
 * list, and accounts and persons only as combo items. The constructor reads the saved state,
 * _recreateSystem rebuilds every view from those lists, and closing writes state and connection
 * settings back to the ExpensesManager folder under My Documents. Export writes the same data to
 * an XML file or sends it over TCP, where a server reply can replace the category tree and clear
 * local work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static WindowsCE.AygShell;

namespace ExpensesMobile
{
    partial class Form1
    {
        /// Specifies automatic suggestions behavior
        public static void SetAutoSuggest(Control _window, bool _enabled)
        {
            // Passes the flag by reference together with the AUTOSUGGEST feature code for the
            // control's window handle. The constructor calls this with false for the product box
            // and the three numeric boxes.
            SHSetInputContext(_window.Handle, SHIC_FEATURE.AUTOSUGGEST, ref _enabled);
        }

        /// <summary>
        /// The numeric values are the feature codes handed to SHSetInputContext, so they must keep
        /// these exact numbers. Only AUTOSUGGEST is used in this class.
        /// </summary>
        private enum SHIC_FEATURE : uint
        {
            RESTOREDEFAULT = 0,
            AUTOCORRECT = 1,
            AUTOSUGGEST = 2,
            HAVETRAILER = 3,
            CLASS = 4
        }


        /// <summary>
        /// Connection settings stored as XML under a "Configuration" root. load returns null
        /// instead of throwing, and save replaces the file's contents.
        /// </summary>
        [Serializable()]
        [System.Xml.Serialization.XmlRootAttribute("Configuration", IsNullable = false)]
        public class CConfiguration
        {
         
            public class SynchroOptions
            {
                /// <summary>
                /// Every field is public so XmlSerializer writes it. Port stays as text here and is
                /// only parsed when an exchange starts.
                /// </summary>
                public string IP = "";
                public string Port = "";
                public string User = "";
                public string Password = "";
                public bool ClearState = true;
            };
            /// <summary>
            /// Created with the object, so _saveConfiguration can assign its fields right after
            /// constructing a new CConfiguration.
            /// </summary>
            public SynchroOptions ExchangeTCPIP = new SynchroOptions();

            /// <summary>
            /// Any failure, such as a missing file, unreadable XML or a different root type, is
            /// swallowed and gives null. _loadConfiguration then leaves the controls with their
            /// InitializeComponent values, for example port "1555".
            /// </summary>
            public static CConfiguration load(string _path)
            {
                CConfiguration config = null;
                try
                {
                    System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer(typeof(CConfiguration));
                    // FileMode.Open throws when the file does not exist. The catch below turns
                    // that into a null result.
                    using (System.IO.FileStream fws = new System.IO.FileStream(_path, System.IO.FileMode.Open))
                    {
                        // The as cast yields null if the deserialized object is not a
                        // CConfiguration.
                        config = deserializer.Deserialize(fws) as CConfiguration;
                    }
                }
                catch (Exception)
                {
                }

                return config;
            }

            public void save(string _path)
            {
                // Passing false as the append flag truncates an existing file, so each save writes
                // a complete new document.
                using (System.IO.TextWriter writer = new System.IO.StreamWriter(_path, false))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CConfiguration));
                    serializer.Serialize(writer, this);
                }
            }
         };


        /// <summary>
        /// Turns the flat category list, where each entry names its parent through m_parent, into a
        /// tree. The root with id 1 is synthetic and never appears in the list; categories with
        /// parent 1 become top-level products.
        /// </summary>
        public class CTree
        {
            public class CTreeNode
            {
                /// <summary>
                /// The same numeric id is used as the dictionary key and as the Tag on the
                /// resulting TreeNode.
                /// </summary>
                public uint m_id;
                public List<CTreeNode> children = new List<CTreeNode>();
            };
            /// <summary>
            /// Starts with a bare root, so fillTreeView before makeTree shows only the "Products"
            /// node.
            /// </summary>
            public CTreeNode m_root = new CTreeNode { m_id = 1 };
            /// <summary>
            /// Maps each category id to its category so node text can be looked up. It stays null
            /// until makeTree runs.
            /// </summary>
            public Dictionary<uint, MobileExchangeSchemat.CCategory> m_dict;

            /// <summary>
            /// Works in two passes so that a child may come before its parent in the list. Example:
            /// for [{id 5, parent 7}, {id 7, parent 1}], the first pass creates nodes 5 and 7, and
            /// the second adds 5 under 7 and 7 under the root. A repeated id, including a category
            /// with id 1, makes Dictionary.Add throw ArgumentException. A parent id that matches no
            /// node makes the indexer throw KeyNotFoundException.
            /// </summary>
            public void makeTree(List<MobileExchangeSchemat.CCategory> _category_list)
            {
                m_dict = new Dictionary<uint, MobileExchangeSchemat.CCategory>();
                m_root = new CTreeNode();
                m_root.m_id = 1;

                // The root is entered first so that categories whose parent is 1 find it in the
                // second pass.
                Dictionary<uint, CTreeNode> id_to_node = new Dictionary<uint, CTreeNode>();
                id_to_node.Add(m_root.m_id, m_root);

                foreach( MobileExchangeSchemat.CCategory c in _category_list )
                {
                    CTreeNode cn = new CTreeNode();
                    cn.m_id = c.m_id;
                    m_dict.Add(c.m_id, c);
                    id_to_node.Add(cn.m_id, cn);
                }

                // Children are appended in list order, which is the order they appear in the tree
                // view.
                foreach (MobileExchangeSchemat.CCategory c in _category_list)
                {
                    id_to_node[c.m_parent].children.Add(id_to_node[c.m_id]);
                }
            }

            /// <summary>
            /// Fills the given view node from the model node and then recurses into the children.
            /// Tag receives the id as a boxed uint, which _findTreeNode unboxes with a (uint) cast.
            /// Changing the Tag type would break that lookup.
            /// </summary>
            protected void _addTreeNode(System.Windows.Forms.TreeNode _parent, CTreeNode _tn)
            {
                {
                    _parent.Tag = _tn.m_id;

                    // The root has no dictionary entry, so its text is fixed rather than looked
                    // up.
                    if (_tn.m_id == 1)
                    {
                        _parent.Text = "Products";
                    }
                    else
                    {
                        _parent.Text = m_dict[_tn.m_id].m_category_name;
                    }
                    
                    System.Windows.Forms.TreeNode new_node;
                    foreach (CTreeNode node in _tn.children)
                    {
                        new_node = new System.Windows.Forms.TreeNode();
                        // Each child's subtree is built before the child is attached to its
                        // parent, and the recursion depth equals the tree depth.
                        _addTreeNode(new_node, node);
                        _parent.Nodes.Add(new_node);
                    }                    
                }
            }

            /// <summary>
            /// Replaces everything in the view with this tree under one root node. BeginUpdate and
            /// EndUpdate hold back repainting while nodes are rebuilt.
            /// </summary>
            public void fillTreeView(System.Windows.Forms.TreeView _tv)
            {
                _tv.BeginUpdate();
                _tv.Nodes.Clear();
                System.Windows.Forms.TreeNode root = new System.Windows.Forms.TreeNode();
                _addTreeNode(root, m_root);
                _tv.Nodes.Add(root);
                _tv.EndUpdate();
            }
        };
        //--------------------------------------------------------------
        private List<MobileExchangeSchemat.CCategory> m_added_categories = new List<MobileExchangeSchemat.CCategory>();
        /// <summary>
        /// Categories taken from initial data. Categories the user creates go into
        /// m_added_categories and are the only ones listed on the Add Product tab or removable
        /// there.
        /// </summary>
        private List<MobileExchangeSchemat.CCategory> m_def_categories = new List<MobileExchangeSchemat.CCategory>();
        /// <summary>
        /// Id given to the next category created on the device. It is recomputed as the largest
        /// known id plus one whenever the lists are reloaded.
        /// </summary>
        private uint idgenerator = 0;


        /// <summary>
        /// Transactions recorded on the device, kept until an export resets them or new initial
        /// data replaces the categories.
        /// </summary>
        private List<MobileExchangeSchemat.CTransaction> m_added_transactions = new List<MobileExchangeSchemat.CTransaction>();
        /// <summary>
        /// While true, recalcAmountPriceCost returns at once. Setting Text on the amount, price or
        /// cost boxes raises TextChanged, so clearing them without this flag would trigger
        /// recalculation between assignments.
        /// </summary>
        private bool m_lock_recalc_transaction_fields = false;

        /// <summary>
        /// Carries the TCP exchange. Its EventFileReceived callback is set to
        /// _fileReceivedFromServer in the constructor.
        /// </summary>
        MobileCommonClasses.TCPFileTransfer.FileClientServer m_clientserver = new MobileCommonClasses.TCPFileTransfer.FileClientServer();

        /// <summary>
        /// InitializeComponent must run first because everything after it touches controls. State
        /// is loaded before configuration, and the receive callback is hooked last.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            SetAutoSuggest(m_add_product, false);
            SetAutoSuggest(m_amount, false);
            SetAutoSuggest(m_price, false);
            SetAutoSuggest(m_cost, false);
            // Even when no state file exists, _loadState still rebuilds the views through
            // _recreateSystem.
            _loadState(_getDefaultStateFilename());
            // Also creates the ExpensesManager directory, which _saveState and _saveConfiguration
            // rely on when the form closes.
            _loadConfiguration();
            m_clientserver.EventFileReceived = _fileReceivedFromServer;
        }

        /// <summary>
        /// The state file and config.xml share the ExpensesManager folder under My Documents.
        /// </summary>
        string _getDefaultStateFilename()
        {
            return System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
                "ExpensesManager\\expenses_state.xml");
        }

        string _getConfigurationDirectory()
        {
            return System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
                "ExpensesManager");
        }

        string _getDefaultConfigurationFilename()
        {
            return System.IO.Path.Combine(this._getConfigurationDirectory(),"config.xml");
        }

        /// <summary>
        /// Returns 0 when nothing is selected, so 0 stands for "no account" or "no person" in
        /// transactions, incomes and saved state. The cast needs every item to be a ComboBoxItem
        /// whose Tag is a boxed UInt32.
        /// </summary>
        static UInt32 getSelectedItemIdFromCombo(ComboBox _cb)
        {
            UInt32 id = 0;
            if( _cb.SelectedItem!=null )
            {
                id = (UInt32)(_cb.SelectedItem as ComboBoxItem).Tag;
            }
            return id;
        }

        UInt32 getSelectedAccount()
        {
            return getSelectedItemIdFromCombo(c_combo_bank_accounts);
        }

        UInt32 getSelectedPerson()
        {
            return getSelectedItemIdFromCombo(c_combo_persons);
        }

        void _selIdInCombo(ComboBox _cb, UInt32 _id)
        {
            // The selection is cleared first, so an id that no item carries, such as 0, leaves the
            // combo with nothing selected.
            _cb.SelectedItem = null;
            foreach (Object item in _cb.Items)
            {
                ComboBoxItem cmb_item = item as ComboBoxItem;
                if( (UInt32)cmb_item.Tag == _id )
                {
                    _cb.SelectedItem = cmb_item;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds both combos from new lists while keeping the user's choice. The selected ids
        /// are read before the items are cleared and reselected afterwards, and an id missing from
        /// the new list ends with no selection.
        /// </summary>
        void _reloadBankAccountsAndPersons( List<MobileExchangeSchemat.CBankAccount> _accounts,
                                            List<MobileExchangeSchemat.CPerson> _persons )
        {
            UInt32 account = getSelectedAccount();
            UInt32 person = getSelectedPerson();

            c_combo_persons.Items.Clear();
            c_combo_bank_accounts.Items.Clear();

            _accounts.ForEach((MobileExchangeSchemat.CBankAccount v) =>
                                            { c_combo_bank_accounts.Items.Add(new ComboBoxItem(v.DisplayName, v.BankID)); });
            _persons.ForEach((MobileExchangeSchemat.CPerson v) =>
                                            { c_combo_persons.Items.Add(new ComboBoxItem(v.DisplayName, v.PersonID)); });

            // This must follow the refill, because clearing Items drops the previous SelectedItem.
            _selIdInCombo(c_combo_bank_accounts, account);
            _selIdInCombo(c_combo_persons, person);
        }

        /// <summary>
        /// Loads initial data from a file or from the server. Categories are replaced first, then
        /// accounts and persons are reloaded with their selections kept.
        /// </summary>
        void _loadInitialData(MobileExchangeSchemat.CExpensesInitialData _ec)
        {
            _loadCategories(_ec.ExportCategories);
            _reloadBankAccountsAndPersons(_ec.m_accounts, _ec.m_persons);
        }

        /// <summary>
        /// Replaces the category set and also discards local categories and local transactions,
        /// since those may refer to ids from the old tree. A null argument leaves an empty tree
        /// showing only the "Products" root.
        /// </summary>
        void _loadCategories(MobileExchangeSchemat.CExportCategoriesInner _ec)
        {
            CTree tree = new CTree();
            m_added_categories.Clear();
            m_added_transactions.Clear();
            m_def_categories.Clear();
            if (_ec != null)
            {
                tree.makeTree(_ec.m_categories);
                // The field now refers to the same list object held by the initial data.
                m_def_categories = _ec.m_categories;
            }

            tree.fillTreeView(m_products_tree);

            // Computed after the added list was cleared, so the next local id is one above the
            // largest default id.
            idgenerator = calculateIdGenerator();

            fillTransactionsList();
            _fillListAddedProducts();
            fillProductsAutocomplete();
            // false also empties the article list of the transaction being composed.
            _clearFormAddTransaction(false);
        }

        /// <summary>
        /// Takes the maximum id over both lists and adds one. Example: default ids {2, 5, 9} and
        /// added id {12} give 12, so the result is 13. With both lists empty the result is 2.
        /// </summary>
        UInt32 calculateIdGenerator()
        {
            UInt32 gen = 1; // the root of the product tree is 1
            foreach (MobileExchangeSchemat.CCategory c in m_added_categories)
            {
                gen = Math.Max(c.m_id, gen);
            }

            foreach (MobileExchangeSchemat.CCategory c in m_def_categories)
            {
                gen = Math.Max(c.m_id, gen);
            }

            ++gen;

            return gen;
        }

        /// <summary>
        /// Clears the three lists, then takes them from the saved state if it deserializes. Any
        /// exception is swallowed and the lists stay empty, and _recreateSystem runs in every case
        /// so the views match the lists.
        /// </summary>
        void _loadState(string _filename)
        {
            m_added_categories.Clear();
            m_added_transactions.Clear();
            m_def_categories.Clear();
            try
            {
                // The lists are taken over by reference from the state object, which the form now
                // owns.
                MobileExchangeSchemat.CMobileSaveState state = MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CMobileSaveState>.load(_filename);
                if (state != null)
                {
                    m_added_categories = state.m_added_categories;
                    m_added_transactions = state.m_added_transactions;
                    m_def_categories = state.m_def_categories;

                    _reloadBankAccountsAndPersons(state.m_accounts, state.m_persons);
                    _fillIncomes(state.m_incomes);
                    // Applies the saved account and person after the reload. At startup the reload
                    // has no earlier selection to keep, so without these calls both combos would
                    // stay empty.
                    _selIdInCombo(c_combo_bank_accounts, state.SelectedAccount);
                    _selIdInCombo(c_combo_persons, state.SelectedPerson);
                }
            }
            catch
            {
            }

            this._recreateSystem();
        }

        /// <summary>
        /// The income rows are the only store of incomes. Their tags are what
        /// _addIncomesToExportObject exports and saves.
        /// </summary>
        void _fillIncomes(List<MobileExchangeSchemat.CIncome> _incomes)
        {
            c_income_list.Items.Clear();
            _incomes.ForEach((MobileExchangeSchemat.CIncome income) => { addIncomeToListBox(income); });
        }

        /// <summary>
        /// The directory is created before loading so that saving at close has a folder to write
        /// into. A missing or unreadable config leaves the fields unchanged.
        /// </summary>
        void _loadConfiguration()
        {
            System.IO.Directory.CreateDirectory(_getConfigurationDirectory());
            CConfiguration config = CConfiguration.load( _getDefaultConfigurationFilename() );
            if( config!=null )
            {
                this.m_ip_address.Text = config.ExchangeTCPIP.IP;
                this.m_edit_port_nr.Text = config.ExchangeTCPIP.Port;
                this.c_edit_person.Text = config.ExchangeTCPIP.User;
                this.c_edit_password.Text = config.ExchangeTCPIP.Password;
                this.m_checkbox_clear_operations.Checked = config.ExchangeTCPIP.ClearState;
            }
        }

        /// <summary>
        /// Rebuilds the tree, autocomplete, parent combo, transaction list and added-products list
        /// from the three fields. Default categories come first so that added categories can hang
        /// under them; makeTree resolves parents in any order.
        /// </summary>
        void _recreateSystem()
        {
            idgenerator = calculateIdGenerator();

            List<MobileExchangeSchemat.CCategory> categories = new List<MobileExchangeSchemat.CCategory>(this.m_def_categories);
            categories.AddRange(this.m_added_categories);

            CTree tree = new CTree();
            tree.makeTree(categories);
            tree.fillTreeView(m_products_tree);
            fillProductsAutocomplete();
            fillTransactionsList();
            _fillListAddedProducts();
            // true keeps the article rows of a transaction still being composed and clears only
            // the input boxes.
            _clearFormAddTransaction(true);
        }

        /// <summary>
        /// After a successful export it is called with (false, false). That drops local categories,
        /// transactions and incomes, but keeps the default categories and the accounts and persons.
        /// </summary>
        void _resetSystem(bool _reset_default_categories, bool _resetBankAccountsAndPersons)
        {
            m_added_categories.Clear();
            m_added_transactions.Clear();
            m_products_tree.Nodes.Clear();

            if (_resetBankAccountsAndPersons)
            {
                c_combo_persons.Items.Clear();
                c_combo_bank_accounts.Items.Clear();
            }

            if (_reset_default_categories == true)
            {
                m_def_categories.Clear();
            }

            // Clearing these rows deletes the incomes themselves, since nothing else holds them.
            c_income_list.Items.Clear();

            _recreateSystem();
        }

        void _clearFormAddTransaction(bool _only_fields)
        {
            if (_only_fields == false)
            {
                m_list_articles_for_transaction.Items.Clear();
            }

            // Without the lock, clearing m_amount while price and cost still hold values would
            // recompute the amount from them and write it back before the next line runs.
            m_lock_recalc_transaction_fields = true;
            m_add_product.Text = "";
            m_add_product.Tag = null;
            m_amount.Text = "";
            m_price.Text = "";
            m_cost.Text = "";
            m_description.Text = "";
            m_description_transaction.Text = "";
            m_sum_in_transaction.Text = "";
            m_lock_recalc_transaction_fields = false;
        }

        /// <summary>
        /// Returns false on any exception, including a null deserialization result, because the
        /// other overload dereferences it. On success it has replaced the categories and cleared
        /// local work.
        /// </summary>
        bool _loadInitialData(string _filename)
        {
            // Path.Combine returns the second path unchanged when it is rooted, so a full path
            // from the dialog is used as given, while a bare name is looked up in My Documents.
            string filename =
                System.IO.Path.Combine(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
                    _filename);

            try
            {
                MobileExchangeSchemat.CExpensesInitialData ec = MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CExpensesInitialData>.load(filename);
                _loadInitialData(ec);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        void _fillComboParent()
        {
        }

        /// <summary>
        /// Searches linearly, defaults first, then added categories, and returns the first match or
        /// null.
        /// </summary>
        MobileExchangeSchemat.CCategory findCategory(UInt32 _id)
        {
            foreach (MobileExchangeSchemat.CCategory cat in m_def_categories)
            {
                if (cat.m_id == _id)
                {
                    return cat;
                }
            }

            foreach (MobileExchangeSchemat.CCategory cat in m_added_categories)
            {
                if (cat.m_id == _id)
                {
                    return cat;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds both product pickers from defaults followed by added categories. Each
        /// autocomplete item carries the CCategory as its tag, which m_button_add_product_Click
        /// reads back as the category id.
        /// </summary>
        void fillProductsAutocomplete()
        {
            List<AutoCompleteTextBox.CItem> ai = new List<AutoCompleteTextBox.CItem>();
            List<MobileExchangeSchemat.CCategory> all = new List<MobileExchangeSchemat.CCategory>();
            all.AddRange(m_def_categories);
            all.AddRange(m_added_categories);
            foreach (MobileExchangeSchemat.CCategory c in all)
            {
                AutoCompleteTextBox.CItem item = new AutoCompleteTextBox.CItem();
                item.m_string = c.m_category_name;
                item.m_tag = c;
                ai.Add(item);
            }

            // Assigned before the sort below, so autocomplete items stay in list order while the
            // parent combo is sorted.
            m_add_product.AutoComplete = ai;

            // List.Sort with no comparer uses CCategory's default ordering.
            all.Sort();

            m_combobox_parent.Items.Clear();
            foreach (MobileExchangeSchemat.CCategory cat in all)
            {
                m_combobox_parent.Items.Add(cat);
            }
        }

        /// <summary>
        /// Ignored when the name is empty. Otherwise it creates a local category with the next
        /// generated id and a parent taken from the combo, or the root when nothing is chosen. It
        /// then updates the added list and the tree in place instead of rebuilding them, and
        /// refreshes the pickers last.
        /// </summary>
        private void m_add_product_button_Click(object sender, EventArgs e)
        {
            if (this.m_new_product_name.Text.Length != 0)
            {
                MobileExchangeSchemat.CCategory parent = this.m_combobox_parent.SelectedItem as MobileExchangeSchemat.CCategory;

                //создаем новый
                MobileExchangeSchemat.CCategory new_category = new MobileExchangeSchemat.CCategory();
                // 1 is the synthetic root id, so an unparented product becomes top-level.
                new_category.m_parent = parent == null ? 1 : parent.m_id;
                // Post-increment uses the current value and advances the generator, so each new
                // category gets a distinct id.
                new_category.m_id = idgenerator++;
                new_category.m_category_name = this.m_new_product_name.Text;
                new_category.m_category_description = this.m_new_product_decription.Text;
                m_added_categories.Add(new_category);

                m_combobox_parent.Items.Add(new_category);

                //добавляем в список
                ListViewItem item = new ListViewItem(new_category.m_category_name);
                item.Tag = new_category;
                item.SubItems.Add(new_category.m_category_description);
                this.m_list_added_products.Items.Add(item);

                // When no node carries the parent id, the new node goes to the top level of the
                // view.
                TreeNode node = _findTreeNode(m_products_tree.Nodes, new_category.m_parent);
                TreeNode new_node = new TreeNode();
                new_node.Tag = new_category.m_id;
                new_node.Text = new_category.m_category_name;
                // Green marks nodes created on the device. A full rebuild through CTree draws them
                // in the default colour.
                new_node.ForeColor = Color.Green;
                if (node != null)
                {
                    node.Nodes.Add(new_node);
                }
                else
                {
                    this.m_products_tree.Nodes.Add(new_node);
                }

                MessageBox.Show("Product added.");

                this.m_new_product_name.Text = "";
                this.m_new_product_decription.Text = "";
                this.m_combobox_parent.SelectedIndex = -1;

                // Clears and refills the parent combo, so the item added to the combo above is
                // replaced by the full sorted list.
                fillProductsAutocomplete();
            }
        }

        void _fillListAddedProducts()
        {
            m_list_added_products.BeginUpdate();
            m_list_added_products.Items.Clear();
            m_added_categories.ForEach((MobileExchangeSchemat.CCategory el) =>
                    {
                        ListViewItem item = new ListViewItem(el.m_category_name);
                        item.Tag = el;
                        item.SubItems.Add(el.m_category_description);
                        m_list_added_products.Items.Add(item);
                    });
            m_list_added_products.EndUpdate();
        }

        /// <summary>
        /// Depth-first search that checks each node before its subtree and returns the first node
        /// whose Tag equals the id, or null. The (uint) unbox requires every node's Tag to be a
        /// boxed uint, which CTree and m_add_product_button_Click both use.
        /// </summary>
        TreeNode _findTreeNode(TreeNodeCollection _tnc, uint _id)
        {
            foreach (TreeNode tn in _tnc)
            {
                if ((uint)tn.Tag == _id)
                {
                    return tn;
                }

                TreeNode child_node = _findTreeNode(tn.Nodes, _id);
                if (child_node != null)
                {
                    return child_node;
                }
            }

            return null;
        }

        /// <summary>
        /// Tapping the background panel gives focus to the form, taking it from whichever input box
        /// had it.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// The Add button is enabled only while the autocomplete box has a chosen item.
        /// </summary>
        private void m_add_product_TextChanged(object sender, EventArgs e)
        {
            m_button_add_product.Enabled = m_add_product.SelItem != null;
        }

        /// <summary>
        /// Parses amount and price, builds a CBuy for the chosen category and appends a row to the
        /// article list with the CBuy as its tag. Cost is shown but not stored, since it is always
        /// price times amount. A parse error or missing selection shows one message and adds
        /// nothing.
        /// </summary>
        private void m_button_add_product_Click(object sender, EventArgs e)
        {
            try
            {
                // Single.Parse uses the current culture and throws on empty or non-numeric text.
                float amount = Single.Parse(m_amount.Text);
                float price = Single.Parse(m_price.Text);
                ListViewItem item = new ListViewItem(m_add_product.SelItem.ToString());
                MobileExchangeSchemat.CTransaction.CBuy buy = new MobileExchangeSchemat.CTransaction.CBuy();
                // The autocomplete item's tag is the CCategory set by fillProductsAutocomplete,
                // and only its id is kept in the buy.
                buy.m_id = (m_add_product.SelItem.m_tag as MobileExchangeSchemat.CCategory).m_id;
                buy.m_price = price;
                buy.m_amount = amount;
                buy.m_description = m_description.Text;
                item.Tag = buy;

                item.SubItems.Add(amount.ToString());
                item.SubItems.Add(price.ToString("C2"));
                item.SubItems.Add((price * amount).ToString("C2"));

                m_list_articles_for_transaction.Items.Add(item);

                m_add_product.Text = "";
                m_button_add_product.Enabled = false;

                // Clears the input boxes but keeps the rows, then refreshes the running total.
                // Example: rows 2 × 1.5 and 1 × 4 give a sum of 7.
                _clearFormAddTransaction(true);
                calcSumForCurrentTransaction();
            }
            catch (Exception)
            {
                MessageBox.Show("Improper amount or price");
            }
        }

        /// <summary>
        /// Resets only when the checkbox is ticked, keeping default categories and the account and
        /// person combos.
        /// </summary>
        void onExportOperationsSucceeded()
        {
            if (this.m_checkbox_clear_operations.Checked == true)
            {
                _resetSystem(false, false);
            }
        }
        

        /// <summary>
        /// Sums price × amount over the CBuy tags of all rows and shows it in currency format. An
        /// empty list shows an empty label instead of zero.
        /// </summary>
        void calcSumForCurrentTransaction()
        {
            float sum = 0;
            if (m_list_articles_for_transaction.Items.Count > 0)
            {
                foreach (ListViewItem item in m_list_articles_for_transaction.Items)
                {
                    MobileExchangeSchemat.CTransaction.CBuy buy = item.Tag as MobileExchangeSchemat.CTransaction.CBuy;
                    float sum_buy = buy.m_price * buy.m_amount;
                    sum += sum_buy;
                }
                m_sum_in_transaction.Text = sum.ToString("C2");
            }
            else
            {
                m_sum_in_transaction.Text = "";
            }
        }

        /// <summary>
        /// _ix names the box the user just edited: 0 amount, 1 price, 2 cost. Empty or unparsable
        /// boxes count as 0. When all three are non-zero, one dependent value is dropped and
        /// recomputed. Example: amount 2, price 3, cost 6 and the price changed to 4 gives cost 4 ×
        /// 2 = 8. Changing the cost to 10 instead gives price 10 / 2 = 5.
        /// </summary>
        void recalcAmountPriceCost(int _ix)
        {
            if (m_lock_recalc_transaction_fields)
                return;

            TextBox[] all = new TextBox[3];
            all[0] = m_amount;
            all[1] = m_price;
            all[2] = m_cost;

            // Parse failures leave the slot at 0, so text such as "1,5" in a culture that rejects
            // it behaves like an empty box.
            float[] vals = new float[3];
            for (int ix = 0; ix < all.Length; ++ix)
            {
                vals[ix] = 0;
                if (all[ix].Text.Length != 0)
                {
                    try
                    {
                        vals[ix] = Single.Parse(all[ix].Text);
                    }
                    catch (Exception)
                    { }
                }
            }

            // An edited cost drops the price. An edited amount or price drops the cost. Then the
            // chain below rebuilds the dropped value.
            if (vals[_ix] != 0 && vals[0] != 0 && vals[1] != 0 && vals[2] != 0)
            {
                if (_ix == 2)
                {
                    vals[1] = 0;
                }
                else
                {
                    vals[2] = 0;
                }

            }

            // Only the first zero in the order amount, price, cost is filled. Division needs both
            // other values above zero, so with one value missing the zero stays and is written
            // back as "0".
            if (vals[0] == 0)
            {
                if (vals[2] > 0 && vals[1] > 0)
                {
                    vals[0] = (float)Math.Round((vals[2] / vals[1]), 4);
                }
            }
            else if (vals[1] == 0)
            {
                if (vals[2] > 0 && vals[0] > 0)
                {
                    vals[1] = (float)Math.Round((vals[2] / vals[0]), 4);
                }
            }
            else if (vals[2] == 0)
            {
                // No sign check here, so a negative price or amount gives a negative cost.
                vals[2] = vals[1] * vals[0];
            }

            // The edited box keeps the user's text. Writing the others can re-enter this method
            // through their TextChanged handlers with their own index.
            for (int ix = 0; ix < all.Length; ++ix)
            {
                if (ix != _ix)
                {
                    all[ix].Text = vals[ix].ToString();
                    all[ix].Tag = vals[ix];
                }
            }
        }

        /// <summary>
        /// The three handlers are wired in InitializeComponent, and each passes its box's slot in
        /// the array.
        /// </summary>
        private void OnAmountChanged(object sender, EventArgs e)
        {
            recalcAmountPriceCost(0);
        }

        private void m_price_TextChanged(object sender, EventArgs e)
        {
            recalcAmountPriceCost(1);
        }

        private void m_cost_TextChanged(object sender, EventArgs e)
        {
            recalcAmountPriceCost(2);
        }

        /// <summary>
        /// Copies the first selected row's values back into the input boxes so they can be
        /// adjusted. The row stays in the list, so pressing Add again appends a second row rather
        /// than changing this one.
        /// </summary>
        private void m_list_articles_for_transaction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_list_articles_for_transaction.SelectedIndices.Count != 0)
            {
                MobileExchangeSchemat.CTransaction.CBuy buy = m_list_articles_for_transaction.Items[m_list_articles_for_transaction.SelectedIndices[0]].Tag as MobileExchangeSchemat.CTransaction.CBuy;
                m_amount.Text = buy.m_amount.ToString();
                m_price.Text = buy.m_price.ToString();
                // These assignments are not locked, so each one runs recalcAmountPriceCost. The
                // values already satisfy cost = amount × price.
                m_cost.Text = (buy.m_amount * buy.m_price).ToString();
                m_description.Text = buy.m_description;
                MobileExchangeSchemat.CCategory c = findCategory(buy.m_id);
                if (c != null)
                {
                    AutoCompleteTextBox.CItem item = new AutoCompleteTextBox.CItem();
                    item.m_string = c.m_category_name;
                    item.m_tag = c;
                    // Restores the product choice only when the category still exists.
                    m_add_product.SelItem = item;
                }
            }
        }

        /// <summary>
        /// Builds a transaction from the CBuy tags of all article rows, the description, the date
        /// and the selected account and person. With no rows nothing is recorded, but the form is
        /// still cleared.
        /// </summary>
        private void ButtonAddTransaction_Click(object sender, EventArgs e)
        {
            if (m_list_articles_for_transaction.Items.Count != 0)
            {
                MobileExchangeSchemat.CTransaction tr = new MobileExchangeSchemat.CTransaction();
                foreach (ListViewItem item in m_list_articles_for_transaction.Items)
                {
                    tr.m_buys.Add(item.Tag as MobileExchangeSchemat.CTransaction.CBuy);
                }

                tr.m_description = m_description_transaction.Text;
                tr.m_time = m_transaction_time.Value;
                // 0 is stored when no account or person is selected.
                tr.m_bank_id = getSelectedAccount();
                tr.m_person_id = getSelectedPerson();

                m_added_transactions.Add(tr);
                addTransaction(tr);
            }

            // false clears the article rows as well, ready for the next transaction.
            _clearFormAddTransaction(false);
        }
       
        private void OnKeyDown_listForTransaction(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Removes every selected article row.
        /// </summary>
        private void DeleteProductFromTransaction(object sender, EventArgs e)
        {
            m_list_articles_for_transaction.BeginUpdate();

            // Rows are gathered first because removing items while walking SelectedIndices would
            // shift the remaining indices.
            List<ListViewItem> lvi_to_del = new List<ListViewItem>();

            foreach (int sel_ix in m_list_articles_for_transaction.SelectedIndices)
            {
                lvi_to_del.Add(m_list_articles_for_transaction.Items[sel_ix]);
            }

            foreach (ListViewItem item in lvi_to_del)
            {
                m_list_articles_for_transaction.Items.Remove(item);
            }

            m_list_articles_for_transaction.EndUpdate();
        }

        /// <summary>
        /// Adds a display row only. Callers keep m_added_transactions in step themselves.
        /// </summary>
        void addTransaction(MobileExchangeSchemat.CTransaction _tr)
        {
            ListViewItem item = new ListViewItem(_tr.m_time.ToShortDateString());
            item.Tag = _tr;
            item.SubItems.Add(MobileCommonClasses.FormatUtils.moneyToString(_tr.calcCost()));
            item.SubItems.Add(_tr.m_description);
            m_list_transactions.Items.Add(item);
        }

        /// <summary>
        /// Rebuilds the list in the order of m_added_transactions.
        /// </summary>
        void fillTransactionsList()
        {
            m_list_transactions.BeginUpdate();
            m_list_transactions.Items.Clear();
            m_added_transactions.ForEach((MobileExchangeSchemat.CTransaction tr) => { addTransaction(tr); });
            m_list_transactions.EndUpdate();
        }

        /// <summary>
        /// Removes the transaction from the field by reference and then removes the first row whose
        /// tag is that same object.
        /// </summary>
        private void _removeTransactionFromSystem(MobileExchangeSchemat.CTransaction _tr)
        {
            m_added_transactions.Remove(_tr);
            foreach (ListViewItem item in m_list_transactions.Items)
            {
                if (item.Tag as MobileExchangeSchemat.CTransaction == _tr)
                {
                    m_list_transactions.Items.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes every selected transaction from both the field and the list, then refreshes the
        /// detail list, which empties when no selection remains.
        /// </summary>
        private void OnDeleteTransaction(object sender, EventArgs e)
        {
            m_list_transactions.BeginUpdate();

            List<ListViewItem> lvi_to_del = new List<ListViewItem>();

            foreach (int sel_ix in m_list_transactions.SelectedIndices)
            {
                lvi_to_del.Add(m_list_transactions.Items[sel_ix]);
            }

            foreach (ListViewItem item in lvi_to_del)
            {
                _removeTransactionFromSystem(item.Tag as MobileExchangeSchemat.CTransaction);
            }

            m_list_transactions.EndUpdate();
            // Without this the detail pane would keep showing the buys of a deleted transaction.
            _refreshSelectedTransaction();
        }

        private void OnTransactionsListItemActivate(object sender, EventArgs e)
        {
            _refreshSelectedTransaction();
        }

        /// <summary>
        /// Lists the buys of the first selected transaction, with category names looked up by id.
        /// Amount, price and cost use plain number formatting here, unlike the currency format in
        /// the article list.
        /// </summary>
        void _refreshSelectedTransaction()
        {
            if (m_list_transactions.SelectedIndices.Count > 0)
            {
                MobileExchangeSchemat.CTransaction tr = m_list_transactions.Items[m_list_transactions.SelectedIndices[0]].Tag as MobileExchangeSchemat.CTransaction;
                m_list_transaction_info.BeginUpdate();
                m_list_transaction_info.Items.Clear();
                foreach (MobileExchangeSchemat.CTransaction.CBuy buy in tr.m_buys)
                {
                    ListViewItem item = new ListViewItem();
                    item.Tag = buy;
                    item.Text = findCategory(buy.m_id).m_category_name;
                    item.SubItems.Add(buy.m_amount.ToString());
                    item.SubItems.Add(buy.m_price.ToString());
                    item.SubItems.Add((buy.m_amount * buy.m_price).ToString());

                    m_list_transaction_info.Items.Add(item);
                }
                m_list_transaction_info.EndUpdate();
            }
            else
            {
                m_list_transaction_info.Items.Clear();
            }
        }

        /// <summary>
        /// Only categories added on the device are listed here, so only they can be deleted.
        /// </summary>
        private void OnDeleteProduct(object sender, EventArgs e)
        {
            if (m_list_added_products.SelectedIndices.Count > 0)
            {
                MobileExchangeSchemat.CCategory cat = m_list_added_products.Items[m_list_added_products.SelectedIndices[0]].Tag as MobileExchangeSchemat.CCategory;
                _removeCategoryFromSystem(cat, true);
            }
        }

        /// <summary>
        /// Removes a local category and repairs what referred to it. Its child nodes move up to its
        /// parent's collection, local categories under it are re-parented to its parent, buys of it
        /// are dropped from every transaction, and transactions left with no buys are removed.
        /// Example: deleting A (id 10, parent 1) moves child B (id 11) to parent 1, and a
        /// transaction that bought only A disappears.
        /// </summary>
        void _removeCategoryFromSystem(MobileExchangeSchemat.CCategory _category, bool _rebuild_autocomplete)
        {
            TreeNode node = _findTreeNode(m_products_tree.Nodes, _category.m_id);
            TreeNodeCollection parent_nodes;
            if (node.Parent != null)
            {
                parent_nodes = node.Parent.Nodes;
                node.Parent.Nodes.Remove(node);
            }
            else
            {
                parent_nodes = m_products_tree.Nodes;
                m_products_tree.Nodes.Remove(node);
            }

            // The node is already detached but still holds its children, so they are moved one at
            // a time from the front until none remain.
            while (node.Nodes.Count > 0)
            {
                TreeNode children = node.Nodes[0];
                node.Nodes.RemoveAt(0);
                parent_nodes.Add(children);
            }

            // Only direct children change parent. Deeper descendants keep theirs and move along
            // with the child.
            foreach (MobileExchangeSchemat.CCategory c in m_added_categories)
            {
                if (c.m_parent == _category.m_id)
                {
                    c.m_parent = _category.m_parent;
                }
            }

            m_added_categories.Remove(_category);

            foreach (ListViewItem item in m_list_added_products.Items)
            {
                if ((item.Tag as MobileExchangeSchemat.CCategory).m_id == _category.m_id)
                {
                    m_list_added_products.Items.Remove(item);
                    break;
                }
            }

            // Buys are matched by category id, so every buy of the deleted product goes.
            foreach (MobileExchangeSchemat.CTransaction tr in m_added_transactions)
            {
                tr.m_buys.RemoveAll(item => item.m_id == _category.m_id);
            }

            // Runs after the buys are stripped, so transactions that held only this product are
            // caught.
            removeEmptyTransactions();

            if (_rebuild_autocomplete)
            {
                fillProductsAutocomplete();
            }
            _refreshSelectedTransaction();
        }

        /// <summary>
        /// Deletes every local transaction that has no buys left, from both the field and the list.
        /// </summary>
        void removeEmptyTransactions()
        {
            List<MobileExchangeSchemat.CTransaction> trs_to_delete = new List<MobileExchangeSchemat.CTransaction>();
            foreach (MobileExchangeSchemat.CTransaction tr in m_added_transactions)
            {
                if (tr.m_buys.Count == 0)
                {
                    trs_to_delete.Add(tr);
                }
            }

            // Removal happens in a second loop because changing m_added_transactions inside a
            // foreach over it throws InvalidOperationException.
            foreach (MobileExchangeSchemat.CTransaction tr in trs_to_delete)
            {
                _removeTransactionFromSystem(tr);
            }
        }

        /// <summary>
        /// Asks for a target file, adds ".xml" when the name has no extension, and writes the
        /// export document. Any exception shows a failure message and leaves all data untouched.
        /// Only a completed write leads to the optional reset.
        /// </summary>
        private void onExportTransactions(object sender, EventArgs e)
        {
            CommonDialogsEx.OpenFileDialogEx.OpenFileDialogEx openFileDialog1 = new CommonDialogsEx.OpenFileDialogEx.OpenFileDialogEx();

            // Set filter options and filter index.
            openFileDialog1.Filter = "*.xml";
            openFileDialog1.OnlyExistingFile = false;
            openFileDialog1.SavePrompt = true;

            // Set the text of the file open dialog box.
            openFileDialog1.Text = "Save File";

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string selected_filename = openFileDialog1.FileName;
                    // HasExtension checks for any extension, so "data.txt" is kept as typed.
                    if (System.IO.Path.HasExtension(selected_filename) == false)
                    {
                        selected_filename += ".xml";
                    }
                    _saveExportOperations(selected_filename);
                    MessageBox.Show("Export Succeeded", "Information", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    // The reset runs after the success message has been dismissed.
                    onExportOperationsSucceeded();
                }
                catch
                {
                    MessageBox.Show("Export Failed!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Copies the connection fields and the clear-operations checkbox into a new configuration
        /// and writes it to config.xml after deleting the old file.
        /// </summary>
        void _saveConfiguration()
        {
            if (System.IO.File.Exists(_getDefaultConfigurationFilename()))
            {
                System.IO.File.Delete(_getDefaultConfigurationFilename());
            }


            CConfiguration config = new CConfiguration();
            config.ExchangeTCPIP.IP = this.m_ip_address.Text;
            config.ExchangeTCPIP.Port = this.m_edit_port_nr.Text;
            config.ExchangeTCPIP.User = this.c_edit_person.Text;
            config.ExchangeTCPIP.Password = this.c_edit_password.Text;
            config.ExchangeTCPIP.ClearState = this.m_checkbox_clear_operations.Checked;

            config.save(_getDefaultConfigurationFilename());
        }



        /// <summary>
        /// Fills the given object, or a new CExportOperations when null, with the current data. The
        /// category and transaction lists are assigned by reference. Accounts, persons and incomes
        /// are appended, so each call site passes a fresh object to avoid duplicates.
        /// </summary>
        MobileExchangeSchemat.CExportOperations _prepareExportObject(MobileExchangeSchemat.CExportOperations _eop)
        {
            MobileExchangeSchemat.CExportOperations eop = _eop;
            if (eop == null)
            {
                eop = new MobileExchangeSchemat.CExportOperations();
            }

            // The export object shares these lists with the form rather than holding copies.
            eop.m_added_categories = m_added_categories;
            eop.m_added_transactions = m_added_transactions;
            eop.m_def_categories = m_def_categories;
            // Accounts and persons exist only as combo items, so they are rebuilt from those items
            // here.
            _addAccountsAndPersonsToExportObject(eop);
            _addIncomesToExportObject(eop);

            return eop;
        }

        /// <summary>
        /// Appends the tag of every income row, in row order.
        /// </summary>
        void _addIncomesToExportObject(MobileExchangeSchemat.CExportOperations _eop)
        {
            foreach (ListViewItem item in this.c_income_list.Items)
            {
                _eop.m_incomes.Add((MobileExchangeSchemat.CIncome)item.Tag);
            }
        }
        
        /// <summary>
        /// Rebuilds account and person records from the combo items: the Tag gives the id and
        /// Contents gives the display name.
        /// </summary>
        void _addAccountsAndPersonsToExportObject(MobileExchangeSchemat.CExportOperations _eop)
        {
            foreach (Object bank_acc in c_combo_bank_accounts.Items)
            {
                ComboBoxItem cbitem = bank_acc as ComboBoxItem;
                _eop.m_accounts.Add(new MobileExchangeSchemat.CBankAccount{BankID=(UInt32)cbitem.Tag, DisplayName=cbitem.Contents});
            }

            foreach (Object person in c_combo_persons.Items)
            {
                ComboBoxItem cbitem = person as ComboBoxItem;
                _eop.m_persons.Add(new MobileExchangeSchemat.CPerson { PersonID = (UInt32)cbitem.Tag, DisplayName = cbitem.Contents });
            }
            
        }

        /// <summary>
        /// Shared by the file export and the TCP exchange, which passes a MemoryStream.
        /// </summary>
        void _saveExportOperations(System.IO.Stream _s)
        {
            MobileExchangeSchemat.CExportOperations eop = _prepareExportObject(null);
            MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CExportOperations>.save(eop, _s);
        }

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one.
        /// </summary>
        void _saveExportOperations(string _filename)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(_filename, System.IO.FileMode.Create))
            {
                _saveExportOperations(fs);
            }
        }

        /// <summary>
        /// это то же самое, что и ExportOperations, но с добавленной еще информацией.
        /// Сохраняется, чтобы не потерять данные после выключения програмы 
        /// </summary>
        void _saveState(string _filename)
        {
            if (System.IO.File.Exists(_filename))
            {
                System.IO.File.Delete(_filename);
            }

            using (System.IO.FileStream fs = new System.IO.FileStream(_filename, System.IO.FileMode.Create))
            {
                _saveState(fs);
            }
        }

        /// <summary>
        /// The saved state is the export document plus the selected account and person ids.
        /// _loadState reads these back at startup.
        /// </summary>
        void _saveState(System.IO.Stream _s)
        {
            MobileExchangeSchemat.CMobileSaveState state = new MobileExchangeSchemat.CMobileSaveState();

            // CMobileSaveState is passed where a CExportOperations is expected, so it is filled in
            // place as that type.
            _prepareExportObject(state);
            state.SelectedPerson = getSelectedPerson();
            state.SelectedAccount = getSelectedAccount();

            MobileExchangeSchemat.CSerializer<MobileExchangeSchemat.CMobileSaveState>.save(state, _s);
        }

        /// <summary>
        /// Lets the user pick an existing XML file and loads it as initial data. On success the
        /// category tree is replaced and local categories and transactions are cleared.
        /// </summary>
        private void OnImportInitialData(object sender, EventArgs e)
        {
            CommonDialogsEx.OpenFileDialogEx.OpenFileDialogEx openFileDialog1 = new CommonDialogsEx.OpenFileDialogEx.OpenFileDialogEx();

            // Set filter options and filter index.
            openFileDialog1.Filter = "*.xml";
            openFileDialog1.OnlyExistingFile = true;
            openFileDialog1.SavePrompt = false;

            // Set the text of the file open dialog box.
            openFileDialog1.Text = "Import Initial Data";

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The file name is run through the string overload, which joins it with My
                // Documents unless it is already a full path.
                if (_loadInitialData(openFileDialog1.FileName) == false)
                {
                    MessageBox.Show("Data import failed!");
                }
                else
                {
                    MessageBox.Show("Data imported successfully");
                }
            }
        }

        /// <summary>
        /// Saves state before configuration. Closing is never cancelled here.
        /// </summary>
        private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _saveState(_getDefaultStateFilename());
            _saveConfiguration();
        }

        private void label15_ParentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Serializes the object with an XmlSerializer for its runtime type. The stream comes back
        /// positioned at its end, and callers read it through ToArray, which copies the whole
        /// buffer whatever the position.
        /// </summary>
        public System.IO.MemoryStream serialize(object _o)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            try
            {
                System.Xml.Serialization.XmlSerializer serializer
                    = new System.Xml.Serialization.XmlSerializer(_o.GetType());
                serializer.Serialize(ms, _o);
            }
            catch (InvalidOperationException)
            {
                ms.Dispose();
            }

            return ms;
        }

        /// <summary>
        /// Rewinds before reading, so the same received stream can be tried as one type and then
        /// another. Any failure gives null.
        /// </summary>
        public object deserialize(System.IO.MemoryStream _ms, Type _tp)
        {
            System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer( _tp );

            // Needed for the second attempt in _fileReceivedFromServer, which reuses a stream the
            // first attempt already read.
            _ms.Seek(0, System.IO.SeekOrigin.Begin);
            object ret = null;

            try
            {
                ret = deserializer.Deserialize(_ms);
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// Signature used to repost a received message onto the UI thread through BeginInvoke.
        /// </summary>
        delegate void DFileReceived(System.IO.MemoryStream _ms);
        /// <summary>
        /// Holds initial data from an earlier message of the same exchange until the response
        /// message arrives. OnExchange clears it before each exchange.
        /// </summary>
        MobileExchangeSchemat.CExpensesInitialData m_received_initial_data = null;
        /// <summary>
        /// Handles one message from the server. It first tries to read a COperationResponse and
        /// otherwise reads initial data; if neither parses, the connection is closed. A successful
        /// response loads stored initial data, which replaces the tree and clears local categories
        /// and transactions, and then applies the optional reset. A failed response shows the
        /// server's reason.
        /// </summary>
        void _fileReceivedFromServer(System.IO.MemoryStream _ms)
        {
            // The callback may arrive off the UI thread. It re-posts itself with the same stream
            // and returns, and the posted call does the work.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DFileReceived(_fileReceivedFromServer), new object[] { _ms } );
                return;
            }

            MobileExchangeSchemat.COperationResponse resp;

            try
            {
                resp =
                deserialize(_ms, typeof(MobileExchangeSchemat.COperationResponse)) as
                    MobileExchangeSchemat.COperationResponse;
                // Not a response, so the message is read as initial data from the start of the
                // same stream.
                if (resp == null)
                {
                    m_received_initial_data =
                        deserialize(_ms, typeof(MobileExchangeSchemat.CExpensesInitialData)) as
                        MobileExchangeSchemat.CExpensesInitialData;

                    // A message that is neither type ends the exchange by closing the connection.
                    if (m_received_initial_data == null)
                    {
                        m_clientserver.closeConnection(1);
                    }
                }
                else
                {
                    // Initial data is loaded only on success, so the tree changes only when the
                    // server accepted the operations.
                    if (resp.m_success == true)
                    {
                        // Relies on the initial data having come in an earlier message than the
                        // response.
                        if (m_received_initial_data != null)
                        {
                            _loadInitialData(m_received_initial_data);
                            MessageBox.Show("Operations transfered. A new product tree has been received.");
                            onExportOperationsSucceeded();
                        }
                        else
                        {
                            MessageBox.Show("Operations transfered but the server didn't send any new category tree.");
                        }
                    }
                    else
                    {
                        MessageBox.Show(String.Format("Operation failed. No data transfered.\r\n Reason: {0}", resp.m_error_info));
                    }
                }
            }
            catch
            {
                m_clientserver.closeConnection(1);
            }

            // Runs after every message, including an initial-data message, so the Exchange button
            // returns before the response has arrived.
            switchExchangeCancelButtons(true);
        }

        /// <summary>
        /// Needs non-empty IP and port text. It connects, serializes the export, and sends the
        /// credentials message first and the operations message second. Replies come back later
        /// through _fileReceivedFromServer. A port that fails int.Parse, or any other exception,
        /// shows "Unhandled problem", closes the connection and restores the buttons.
        /// </summary>
        private void OnExchange(object sender, EventArgs e)
        {
            if (this.m_ip_address.Text.Length > 0 && this.m_edit_port_nr.Text.Length > 0)
            {
                try
                {
                    int port = int.Parse(this.m_edit_port_nr.Text);
                    // Clears initial data from a previous exchange so the response cannot load a
                    // stale tree.
                    m_received_initial_data = null;
                    this.c_tcp_info_label.Text = "Connecting...";
                    this.c_tcp_info_label.Visible = true;
                    // Invalidate and Update repaint the status label at once, before the following
                    // calls continue on this thread.
                    this.Invalidate();
                    this.Update();
                    if (m_clientserver.connect(this.m_ip_address.Text, port))
                    {
                        this.c_tcp_info_label.Text = "Connected. Serializing..";
                        this.Invalidate();
                        this.Update();

                        // The operations are serialized before the credentials message is sent,
                        // but they are sent after it.
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        _saveExportOperations(ms);

                        MobileExchangeSchemat.CAuthorize auth = new MobileExchangeSchemat.CAuthorize();
                        auth.m_username = this.c_edit_person.Text;
                        auth.m_password = this.c_edit_password.Text;
                        System.IO.MemoryStream auth_ms = serialize(auth);
                        // ToArray copies the whole buffer, so the stream can be disposed right
                        // after.
                        m_clientserver.sendFile(auth_ms.ToArray());
                        auth_ms.Dispose();

                        // From here the exchange continues asynchronously, and the cancel button
                        // is shown until a reply or a cancel.
                        m_clientserver.sendFile(ms.ToArray());
                        ms.Dispose();

                        this.c_tcp_info_label.Text = "Sending operations..";
                        this.Invalidate();
                        this.Update();
                        switchExchangeCancelButtons(false);
                    }
                    else
                    {
                        MessageBox.Show("Can't connect to the server.");
                        switchExchangeCancelButtons(true);
                    }
                }
                catch
                {
                    MessageBox.Show("Unhandled problem");
                    m_clientserver.closeConnection(1);
                    switchExchangeCancelButtons(true);
                }
            }
        }

        /// <summary>
        /// Both buttons sit at the same position in InitializeComponent, so exactly one is visible.
        /// The status label shows only while the cancel button does.
        /// </summary>
        void switchExchangeCancelButtons(bool _show_exchange)
        {
            c_button_exchange.Visible = _show_exchange;
            c_button_exchange_cancel.Visible = !_show_exchange;
            c_tcp_info_label.Visible = !_show_exchange;
        }

        /// <summary>
        /// Stops the transfer only if it is still running. The buttons are restored in either case.
        /// </summary>
        private void OnExchangeCancel(object sender, EventArgs e)
        {
            if (m_clientserver.isWorking())
            {
                m_clientserver.stop();
            }
            switchExchangeCancelButtons(true);
        }

        /// <summary>
        /// Selects the whole text of an amount, price or cost box shortly after it gains focus, so
        /// typing replaces the old value. The selection runs on a timer tick rather than inside the
        /// focus event itself.
        /// </summary>
        private void OnAmountEditGotFocus(object sender, EventArgs e)
        {
            TextBox snd = sender as TextBox;
            if( snd!=null )
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Enabled = true;
                // The handler disposes its own timer, so it fires once. The closure captures both
                // the box and the timer.
                timer.Tick += (Object obj, EventArgs args) => { snd.SelectAll(); timer.Dispose(); };
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void c_income_description_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Parses the amount, fills an income with the selected account and person (0 when none),
        /// date, description and value, and adds it as a list row. The row is the only place the
        /// income is kept. A parse failure shows a message and adds nothing.
        /// </summary>
        private void OnIncomeAdd(object sender, EventArgs e)
        {
            
                try
                {
                    double amount = double.Parse(this.c_income_amount.Text);

                    MobileExchangeSchemat.CIncome income = new MobileExchangeSchemat.CIncome();
                    income.m_bank_id = this.getSelectedAccount();
                    income.m_person_id = this.getSelectedPerson();
                    income.m_time = this.c_income_date.Value;
                    income.m_description = this.c_income_description.Text;
                    income.value = (float)amount;
                    // Negative amounts are always marked transparent. Example: -20 with the
                    // checkbox clear still gives true.
                    income.IsTransparent = this.c_income_transparent.Checked || amount < 0;

                    addIncomeToListBox(income);
                    }
                    catch
                    {
                        MessageBox.Show("Improper income value");
                    }
                }

        /// <summary>
        /// Shows date, formatted value and description, and keeps the CIncome in the row's Tag for
        /// export and saving.
        /// </summary>
        void addIncomeToListBox(MobileExchangeSchemat.CIncome _income)
        {
            ListViewItem item = new ListViewItem(_income.m_time.ToShortDateString());
            item.Tag = _income;
            item.SubItems.Add(MobileCommonClasses.FormatUtils.moneyToString(_income.value));
            item.SubItems.Add(_income.m_description);
            this.c_income_list.Items.Add(item);
        }

        /// <summary>
        /// Removing a row deletes the income itself, because nothing else holds it.
        /// </summary>
        private void OnDeleteIncome(object sender, EventArgs e)
        {
            this.c_income_list.BeginUpdate();

            List<ListViewItem> lvi_to_del = new List<ListViewItem>();

            // Selected rows are collected first so that removals do not shift the indices still
            // being read.
            foreach (int sel_ix in this.c_income_list.SelectedIndices)
            {
                lvi_to_del.Add(this.c_income_list.Items[sel_ix]);
            }

            foreach (ListViewItem item in lvi_to_del)
            {
                this.c_income_list.Items.Remove(item);
            }

            this.c_income_list.EndUpdate();
        }

        private void OnIncomeSelected(object sender, EventArgs e)
        {

        }

    }
}
