using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExpensesMobile;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Creates Form1 as Program.Main does, under the temporary HOME of tests.runsettings, and reaches
/// its controls by name and its private steps by reflection.
/// </summary>
class FormHarness : IDisposable
{
    public Form1 Form;

    public static string StateDirectory
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ExpensesManager"); }
    }

    public FormHarness(bool _clear_state = true)
    {
        if (_clear_state && Directory.Exists(StateDirectory))
        {
            Directory.Delete(StateDirectory, true);
        }
        Form = new Form1();
        Form.Show();
        Application.DoEvents();
    }

    public T Find<T>(string _name) where T : Control
    {
        return (T)Form.Controls.Find(_name, true)[0];
    }

    public object Call(string _method, params object[] _args)
    {
        foreach (MethodInfo m in typeof(Form1).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            if (m.Name == _method && m.GetParameters().Length == _args.Length
                && (_args.Length == 0 || _args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(_args[0])))
            {
                return m.Invoke(Form, _args);
            }
        }
        throw new MissingMethodException(_method);
    }

    /// <summary>
    /// Runs _action; each message box it opens is closed and its text returned, joined by '|'.
    /// </summary>
    public static string CloseMessageBoxes(Action _action)
    {
        string texts = "";
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += (object sender, EventArgs e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    texts += (texts.Length == 0 ? "" : "|") + text.GetValue(form);
                    form.Close();
                    break;
                }
            }
        };
        timer.Start();
        try
        {
            _action();
        }
        finally
        {
            timer.Dispose();
        }
        return texts;
    }

    public void Dispose()
    {
        Form.Dispose();
        Application.DoEvents();
    }
}
