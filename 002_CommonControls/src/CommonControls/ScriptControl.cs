using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using xLab.Common;

namespace CommonControls
{
    /// <summary>
    /// Editor of a calculation or rule script: the words of keywordHighlight are shown in blue,
    /// a right click offers the snippets, methods and keywords to insert (a '^' in a snippet
    /// marks where the cursor goes), Validate hands the script to the screen's validateFunction
    /// and shows the feedback its popupFunction makes of the result, Help opens HelpPath.
    /// </summary>
    public class ScriptControl : UserControl
    {
        public delegate void ValidateFunctionHandler(string script, out vFunctionArgs args);
        public delegate void ValidationPopUpHandler(vFunctionArgs args, out Feedback feedback);

        /// <summary>The message a screen makes of a validation, with its colours.</summary>
        public class Feedback
        {
            public string msg { get; set; }
            public Color backcolor { get; set; }
            public Color forecolor { get; set; }
        }

        public event EventHandler ScriptTextChanged;
        public event ValidateFunctionHandler validateFunction;
        public event ValidationPopUpHandler popupFunction;

        public string HelpPath { get; set; }
        /// <summary>The feedback in a message box (true) or in the line under the script.</summary>
        public bool ResultPopUp { get; set; } = true;
        public string[] keywords { get; set; }
        public string[] methods { get; set; }
        public string[] snippets { get; set; }
        public string[] declarationSnippets { get; set; }
        public string keywordHighlight { get; set; }

        private readonly RichTextBox rtb_Script = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true, Font = new Font(FontFamily.GenericMonospace, 10F) };
        private readonly Label lbl_Feedback = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button btn_Validate = new Button { Text = "Validate", Dock = DockStyle.Right };
        private readonly Button btn_Help = new Button { Text = "Help", Dock = DockStyle.Right };
        private bool m_Painting;

        public ScriptControl()
        {
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            bottom.Controls.Add(lbl_Feedback);
            bottom.Controls.Add(btn_Validate);
            bottom.Controls.Add(btn_Help);
            Controls.Add(rtb_Script);
            Controls.Add(bottom);
            rtb_Script.ContextMenuStrip = new ContextMenuStrip();
            rtb_Script.ContextMenuStrip.Opening += (s, e) => fillInsertMenu();
            rtb_Script.TextChanged += rtb_Script_TextChanged;
            btn_Validate.Click += btn_Validate_Click;
            btn_Help.Click += (s, e) => { if (!string.IsNullOrEmpty(HelpPath)) Process.Start(HelpPath); };
        }

        /// <summary>Sets the editor up for the lists given; rules wrap their long lines, calculations do not.</summary>
        public void initializeControl(bool wordWrap)
        {
            rtb_Script.WordWrap = wordWrap;
            btn_Help.Visible = !string.IsNullOrEmpty(HelpPath);
            highlight();
        }

        public void Clear()
        {
            rtb_Script.Clear();
            lbl_Feedback.Text = string.Empty;
            lbl_Feedback.BackColor = BackColor;
        }

        public void Fill(string script)
        {
            rtb_Script.Text = script ?? string.Empty;
        }

        public string Retrieve()
        {
            return rtb_Script.Text;
        }

        private void rtb_Script_TextChanged(object sender, EventArgs e)
        {
            if (m_Painting) return;
            highlight();
            ScriptTextChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Colours the whole words of keywordHighlight (a list like "if|Sex|Age") blue.</summary>
        private void highlight()
        {
            m_Painting = true;
            int start = rtb_Script.SelectionStart, length = rtb_Script.SelectionLength;
            rtb_Script.SelectAll();
            rtb_Script.SelectionColor = ForeColor;
            if (!string.IsNullOrEmpty(keywordHighlight))
            {
                foreach (Match m in Regex.Matches(rtb_Script.Text, @"\b(" + keywordHighlight + @")\b"))
                {
                    rtb_Script.Select(m.Index, m.Length);
                    rtb_Script.SelectionColor = Color.Blue;
                }
            }
            rtb_Script.Select(start, length);
            m_Painting = false;
        }

        private void fillInsertMenu()
        {
            ContextMenuStrip menu = rtb_Script.ContextMenuStrip;
            menu.Items.Clear();
            foreach (string item in new[] { snippets, declarationSnippets, methods, keywords }.Where(l => l != null).SelectMany(l => l).Distinct())
                menu.Items.Add(item, null, (s, e) => insert(item));
        }

        private void insert(string snippet)
        {
            int caret = snippet.IndexOf('^');
            int at = rtb_Script.SelectionStart;
            rtb_Script.SelectedText = snippet.Replace("^", string.Empty);
            rtb_Script.SelectionStart = at + (caret < 0 ? snippet.Length : caret);
            rtb_Script.SelectionLength = 0;
        }

        private void btn_Validate_Click(object sender, EventArgs e)
        {
            if (validateFunction == null) return;
            vFunctionArgs args;
            validateFunction(rtb_Script.Text, out args);
            Feedback feedback = null;
            if (popupFunction != null)
                popupFunction(args, out feedback);
            if (feedback == null) return;
            if (ResultPopUp)
                MessageBox.Show(feedback.msg, "Validation");
            lbl_Feedback.Text = feedback.msg;
            lbl_Feedback.BackColor = feedback.backcolor;
            lbl_Feedback.ForeColor = feedback.forecolor;
        }
    }
}
