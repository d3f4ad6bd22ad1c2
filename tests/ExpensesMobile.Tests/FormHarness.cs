using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExpensesMobile;
using MobileExchangeSchemat;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Creates Form1 as Program.Main does, under the temporary HOME of tests.runsettings (its
/// ~/ExpensesManager holding the given state, or none), and reaches its controls by name and its
/// private steps by reflection.
/// </summary>
class FormHarness : IDisposable
{
    const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    public Form1 Form;

    public static string StateDirectory
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ExpensesManager"); }
    }

    public static string SampleData
    {
        get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample_data.xml"); }
    }

    /// <summary>
    /// The sample data (Food 2: Milk 3, Mineral water 4; Transport 5: Bus ticket 6; accounts and
    /// persons 1 and 2) as a save state.
    /// </summary>
    public static CMobileSaveState SampleState()
    {
        CExpensesInitialData data = CSerializer<CExpensesInitialData>.load(SampleData);
        CMobileSaveState state = new CMobileSaveState();
        state.m_def_categories = data.ExportCategories.m_categories;
        state.m_accounts = data.m_accounts;
        state.m_persons = data.m_persons;
        return state;
    }

    public static int FreePort()
    {
        System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static CCategory Category(uint _id, uint _parent, string _name)
    {
        return new CCategory { m_id = _id, m_parent = _parent, m_category_name = _name };
    }

    public static CTransaction.CBuy Buy(uint _id, float _amount, float _price)
    {
        return new CTransaction.CBuy { m_id = _id, m_amount = _amount, m_price = _price };
    }

    public FormHarness() : this(null, true)
    {
    }

    public FormHarness(CMobileSaveState _state, bool _clear_state = true)
    {
        if (_clear_state)
        {
            if (Directory.Exists(StateDirectory))
            {
                Directory.Delete(StateDirectory, true);
            }
            if (_state != null)
            {
                Directory.CreateDirectory(StateDirectory);
                CSerializer<CMobileSaveState>.save(_state, Path.Combine(StateDirectory, "expenses_state.xml"));
            }
        }
        Form = new Form1();
        Form.Show();
        Application.DoEvents();
    }

    public T Find<T>(string _name) where T : Control
    {
        return (T)Form.Controls.Find(_name, true)[0];
    }

    /// <summary>
    /// The product box's suggestion list, the AutoCompleteForm it creates.
    /// </summary>
    public AutoCompleteForm SuggestionList
    {
        get { return (AutoCompleteForm)typeof(AutoCompleteTextBox).GetField("m_lb", ANY).GetValue(Find<AutoCompleteTextBox>("m_add_product")); }
    }

    public void ShowTab(string _name)
    {
        Find<TabControl>("TabControl").SelectedTab = Find<TabPage>(_name);
        Application.DoEvents();
    }

    public T Field<T>(string _name)
    {
        return (T)typeof(Form1).GetField(_name, ANY).GetValue(Form);
    }

    public object Call(string _method, params object[] _args)
    {
        foreach (MethodInfo m in typeof(Form1).GetMethods(ANY))
        {
            ParameterInfo[] p = m.GetParameters();
            if (m.Name == _method && p.Length == _args.Length
                && (_args.Length == 0 || p[0].ParameterType.IsInstanceOfType(_args[0])))
            {
                return m.Invoke(Form, _args);
            }
        }
        throw new MissingMethodException(_method);
    }

    /// <summary>
    /// Raises a protected On... event method of a control, as its window would.
    /// </summary>
    public static void Raise(Control _control, string _method, EventArgs _args)
    {
        _control.GetType().GetMethod(_method, ANY, null, new[] { _args.GetType() }, null).Invoke(_control, new object[] { _args });
    }

    public static void Select(ListView _list, int _index)
    {
        _list.SelectedIndices.Clear();
        _list.Items[_index].Selected = true;
    }

    public static string[] Row(ListViewItem _item)
    {
        string[] ret = new string[_item.SubItems.Count];
        for (int i = 0; i < ret.Length; ++i)
        {
            ret[i] = _item.SubItems[i].Text;
        }
        return ret;
    }

    public static List<string> Names(TreeNodeCollection _nodes)
    {
        List<string> ret = new List<string>();
        foreach (TreeNode node in _nodes)
        {
            ret.Add(node.Text);
        }
        return ret;
    }

    /// <summary>
    /// Pumps the form's messages for _ms milliseconds, or until _until holds.
    /// </summary>
    public static void Pump(int _ms, Func<bool> _until = null)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < _ms && (_until == null || !_until()))
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    /// <summary>
    /// The product box's timer, which hides the suggestion list when the focus leaves.
    /// </summary>
    public Timer SuggestionTimer
    {
        get { return (Timer)typeof(AutoCompleteTextBox).GetField("timer1", ANY).GetValue(Find<AutoCompleteTextBox>("m_add_product")); }
    }

    /// <summary>
    /// Closes the form as its window's close box does.
    /// </summary>
    public void Close()
    {
        Form.Close();
        Application.DoEvents();
    }

    public void Dispose()
    {
        if (!Form.IsDisposed)
        {
            Close();
        }
    }
}

/// <summary>
/// While alive, closes each message box that opens and keeps its text, and answers a file dialog
/// with FileAnswer as a user would: the name typed, then Open or Save.
/// </summary>
class MessageBoxCloser : IDisposable
{
    public List<string> Texts = new List<string>();
    public string FileAnswer;
    private Timer m_timer = new Timer();

    public MessageBoxCloser()
    {
        m_timer.Interval = 50;
        m_timer.Tick += (object sender, EventArgs e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Texts.Add((string)text.GetValue(form));
                    form.Close();
                    break;
                }
                if (form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm" && FileAnswer != null)
                {
                    List<Control> boxes = new List<Control>();
                    foreach (Control c in form.Controls)
                    {
                        if (c.GetType() == typeof(ComboBox))
                        {
                            boxes.Add(c);
                        }
                    }
                    boxes[1].Text = FileAnswer;
                    FileAnswer = null;
                    foreach (Control c in form.Controls)
                    {
                        if (c is Button && (c.Text == "Open" || c.Text == "Save"))
                        {
                            ((Button)c).PerformClick();
                        }
                    }
                    break;
                }
            }
        };
        m_timer.Start();
    }

    public static List<string> Run(Action _action, string _file_answer = null)
    {
        using (MessageBoxCloser closer = new MessageBoxCloser())
        {
            closer.FileAnswer = _file_answer;
            _action();
            return closer.Texts;
        }
    }

    public void Dispose()
    {
        m_timer.Dispose();
    }
}
