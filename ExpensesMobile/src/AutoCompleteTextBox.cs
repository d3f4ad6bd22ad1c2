/*
 * A text box that filters a list of candidate strings as the user types and shows the matches in a
 * separate popup form placed above or below itself on screen. Each text change collects the
 * entries that start with the text, ignoring case, sorts them and fills the popup's list box. Up
 * and Down move the popup selection, and Return or the popup's selection event copies the chosen
 * entry into the text and records it as SelItem. The popup is hidden when nothing matches, and
 * also on losing focus or on a 300 ms timer tick whenever focus lies outside both the box and the
 * popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using static WindowsCE.CoreDll;


namespace ExpensesMobile
{
    public class AutoCompleteTextBox : TextBox
    {
        #region data
        /// <summary>
        /// Candidate entry; sorting orders entries by m_string through string.CompareTo.
        /// </summary>
        public class CItem : IComparable
        {
            public override string ToString()
            {
                return m_string;
            }
            public string m_string;
            public object m_tag;

            public int CompareTo(object obj)
            {
                return m_string.CompareTo(((CItem)obj).m_string);
            }
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private InputPanel m_input_panel;

        /// <summary>
        /// Must be set before any non-empty text change, because fillListBox iterates it.
        /// </summary>
        public List<CItem> AutoComplete
        {
            get { return m_auto_complete; }
            set { m_auto_complete = value; }
        }
        /// <summary>
        /// Setting writes Text, which fires OnTextChanged; if the new text has no prefix matches,
        /// that handler resets m_sel_item to null again.
        /// </summary>
        public CItem SelItem
        {
            get { return m_sel_item; }
            set
            {
                m_sel_item = value;
                this.Text = value.m_string;

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                m_lb.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.m_input_panel = new InputPanel(components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

            this.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AutoCompleteTextBox_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AutoCompleteTextBox_KeyUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AutoCompleteTextBox_KeyPress);
            this.LostFocus += new System.EventHandler(this.AutoCompleteTextBox_LostFocus);
            this.ResumeLayout(false);

        }

        protected List<CItem> m_auto_complete;
             
        /// <summary>
        /// Popup form owning the list box LBox; it is created together with this control.
        /// </summary>
        protected AutoCompleteForm m_lb = new AutoCompleteForm();
        /// <summary>
        /// True only while the popup is being made visible and focus is taken back, so LostFocus
        /// does not hide it during that step.
        /// </summary>
        protected bool m_lock_focus_proc;
        protected CItem m_sel_item=null;

        /// <summary>
        /// Shows and then hides the popup, so it starts out created but invisible.
        /// </summary>
        public AutoCompleteTextBox()
        {
            this.Parent = null;

            InitializeComponent();

            m_lb.EventSelected += new AutoCompleteForm.FSelected(AutoCompleteSelected);
            m_lb.Show();
            m_lb.Visible = false;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected void AutoCompleteSelected()
        {
            _fillFromAutoComplete();
        }

        /// <summary>
        /// Empty text or text with no matches clears the selection, empties the list and hides the
        /// popup.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (Text.Length != 0)
            {
                if (fillListBox(Text))
                {
                    positionAutocompleteList();
                    return;
                }
            }
            m_sel_item =null;
            m_lb.LBox.Items.Clear();
            m_lb.Visible = false;
        }

        /// <summary>
        /// Returns whether anything matched; for example, pattern "ca" keeps "Cab" and "card" but
        /// not "scan". BeginUpdate/EndUpdate wrap the refill so the list box redraws once.
        /// </summary>
        private bool fillListBox(string _pattern)
        {
            m_lb.LBox.BeginUpdate();
            m_lb.LBox.Items.Clear();

            List<CItem> lst = new List<CItem>();

            foreach (CItem item in m_auto_complete)
            {
                if (item.m_string.StartsWith(_pattern, StringComparison.CurrentCultureIgnoreCase))
                {
                    lst.Add(item);
                }
            }
            lst.Sort();
            foreach (CItem item in lst)
            {
                m_lb.LBox.Items.Add(item);
            }
            m_lb.LBox.EndUpdate();
            return lst.Count != 0;
        }

        /// <summary>
        /// Runs only while the box is within the working area, which shrinks by the input panel
        /// height when that panel is enabled. The popup goes on the side with more room and is
        /// capped at 17 px per item. Example: working area 26–294, box 200–220, 5 items: 74 px
        /// below and 174 above, so it goes above with height min(174, 80) = 80 at Y 120.
        /// </summary>
        private void positionAutocompleteList()
        {
            Point p = this.Parent.PointToScreen(this.Location);
            Rectangle box = new Rectangle(p.X, p.Y, this.Size.Width, this.Size.Height);
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;

            if (wa.IntersectsWith(box))
            {
                if (m_input_panel.Enabled)
                {
                    wa.Height -= m_input_panel.Bounds.Height;
                }

                int space_below = wa.Bottom - box.Bottom;
                // Clamps each space to the working area height.
                space_below = Math.Min(wa.Height, space_below);
                int space_above = box.Top - wa.Top;
                space_above = Math.Min(wa.Height, space_above);

                Rectangle r;
                if (space_below >= space_above)
                {
                    r = new Rectangle(box.Left, box.Bottom,
                        box.Width, Math.Max(1, space_below));
                }
                else
                {
                    space_above = Math.Max(1, space_above);
                    // Above the box the height is first limited to 16 px per item, so the popup
                    // sits right against the box's top edge.
                    space_above = Math.Min(space_above, m_lb.LBox.Items.Count * 16);
                    r = new Rectangle(box.Left, box.Top - space_above,
                        box.Width, space_above);
                }

                r.Size = new Size(r.Size.Width, Math.Min(r.Size.Height, m_lb.LBox.Items.Count * 17));
                // Shifts the rectangle back inside the working area on any side it crosses.
                if (r.Left < wa.Left)
                    r.X = wa.Left;
                if (r.Top < wa.Top)
                    r.Y = wa.Top;
                if (r.Right > wa.Right)
                    r.X -= r.Right - wa.Right;
                if (r.Bottom > wa.Bottom)
                    r.Y -= r.Bottom - wa.Bottom;

                
                m_lb.Location = r.Location;
                m_lb.Size = r.Size;

                if (!m_lb.Visible)
                {
                    m_lock_focus_proc = true;
                    m_lb.Visible = true;
                    this.Focus();
                    m_lock_focus_proc = false;
                }
                // Preselects the first match, so Return accepts it without arrow keys.
                if (m_lb.LBox.Items.Count != 0)
                {
                    m_lb.LBox.SelectedIndex = 0;
                }
            }
            else
                m_lb.Visible = false;
        }

        /// <summary>
        /// True if the handle or any ancestor reached through GetParent is in the list; a zero
        /// handle gives false.
        /// </summary>
        protected bool isChild(List<IntPtr> _lst, IntPtr _handle)
        {
            if (_handle == IntPtr.Zero)
                return false;
            do
            {
                foreach (IntPtr hh in _lst)
                {
                    if (hh == _handle)
                    {
                        return true;
                    }
                }
                _handle = GetParent(_handle);
            } while (_handle != IntPtr.Zero);
            return false;
        }

        private bool isFocusInAutoComplete()
        {
            IntPtr f = GetFocus();
            List<IntPtr> lh = new List<IntPtr>();
            lh.Add(m_lb.Handle);
            lh.Add(this.Handle);
            return isChild(lh, f);
        }

        private void AutoCompleteTextBox_LostFocus(object sender, EventArgs e)
        {
            if (!isFocusInAutoComplete() && !m_lock_focus_proc)
                m_lb.Visible = false;
        }

        /// <summary>
        /// Leaves the key unhandled so the text box still processes it.
        /// </summary>
        private void AutoCompleteTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = false;
        }

        private void AutoCompleteTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Up and Down clamp at the ends: Up at index 0 stays at 0, and Down on the last item stays
        /// there.
        /// </summary>
        private void AutoCompleteTextBox_KeyUp(object sender, KeyEventArgs e)
        {

            if (m_lb.LBox.Items.Count != 0)
            {
                if (e.KeyCode == Keys.Up)
                {
                    m_lb.LBox.SelectedIndex = Math.Max(0, m_lb.LBox.SelectedIndex - 1);
                }
                if (e.KeyCode == Keys.Down)
                {
                    m_lb.LBox.SelectedIndex = Math.Min(m_lb.LBox.Items.Count - 1, m_lb.LBox.SelectedIndex + 1);
                }

                if (e.KeyCode == Keys.Return)
                {
                    _fillFromAutoComplete();
                }
            }
           

        }

        /// <summary>
        /// Calling the base OnTextChanged raises TextChanged again, so the filter reruns for the
        /// copied text before the popup is hidden.
        /// </summary>
        protected void _fillFromAutoComplete()
        {
            m_sel_item = m_lb.LBox.SelectedItem as CItem;
            Text = m_sel_item.ToString();
           OnTextChanged(new EventArgs());
           m_lb.Visible = false;
        }

        /// <summary>
        /// Fires every 300 ms and hides the popup once focus has moved outside both windows.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (!isFocusInAutoComplete())
            {
                if (m_lb.Visible)
                    m_lb.Visible = false;
            }
        }


    }
}
