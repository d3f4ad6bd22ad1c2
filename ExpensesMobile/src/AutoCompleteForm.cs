using System;
using System.Windows.Forms;

namespace ExpensesMobile
{
    /// <summary>
    /// Borderless top-level form holding the suggestion list of AutoCompleteTextBox, which shows,
    /// places, sizes and hides it; EventSelected is raised when an entry is clicked.
    /// </summary>
    public class AutoCompleteForm : Form
    {
        public delegate void FSelected();
        public event FSelected EventSelected;

        private ListBox m_list_box;

        public ListBox LBox
        {
            get { return m_list_box; }
        }

        public AutoCompleteForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_list_box = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // m_list_box
            // 
            // No border, so the list never scrolls inside the 17 pixels an entry it is given.
            this.m_list_box.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_list_box.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list_box.Name = "m_list_box";
            this.m_list_box.Click += new System.EventHandler(this.OnListClick);
            // 
            // AutoCompleteForm
            // 
            this.Controls.Add(this.m_list_box);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AutoCompleteForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private void OnListClick(object sender, EventArgs e)
        {
            if (EventSelected != null)
            {
                EventSelected();
            }
        }
    }
}
