/*
 * A WinForms user control for editing one conditional rule. The left side is a segment and field
 * with an optional start/end range, then comes a comparison operator. The right side is either a
 * literal value or another segment/field/range. Then and Else commands complete the rule. The
 * constructor fills both segment combos from the hl7segments table and the Then/Else lists from
 * RulesConst.COMMANDLIST. The type and length combos show or hide the matching inputs through the
 * set* helpers. A shared initialize flag silences some handlers while selections are changed in
 * code. The host reads the inputs through the public properties and reacts to three events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;

namespace CommonLib {
    public class gb_if : UserControl {
        xLogger logger = xLogger.Instance;
        /// <summary>
        /// Both tables hold the hl7segments rows, and dtIfSeg is a copy. Two separate data sources
        /// let each segment combo keep its own selection, since combos bound to one DataTable would
        /// share a currency position.
        /// </summary>
        DataTable dtIsSeg = new DataTable();
        DataTable dtIfSeg = new DataTable();
        /// <summary>
        /// The host sets validation messages through this provider, and clearGBErrors removes them.
        /// </summary>
        public ErrorProvider ErrorHandle { get { return err; } }
        /// <summary>
        /// Set while the constructor or Cbo_KeyPress changes selections in code. The Then/Else
        /// drop-down handlers and cb_Is_Len_SelectedIndexChanged return early while it is true, but
        /// cb_If_Len_SelectedIndexChanged does not check it.
        /// </summary>
        bool initialize;

        string _ruleGUID;
        /// <summary>
        /// Only read by the button click handler, which copies it into the event args.
        /// </summary>
        public string ruleGUID { get { return _ruleGUID; } set { _ruleGUID = value; } }
        string _ctrlID;
        public string ctrlID { get { return _ctrlID; } set { _ctrlID = value; } }

        /// <summary>
        /// If
        /// </summary>
        public ComboBox ifSeg { get { return cb_If_Seg; } }
        public TextBox iffield { get { return tb_If_Field; } }
        public ComboBox ifLen { get { return cb_If_Len; } }
        public TextBox ifStart { get { return tb_If_Start; } }
        public TextBox ifEnd { get { return tb_If_End; } }
        /// <summary>
        /// isOperator returns cb_If_Is and isType returns cb_If_Than, so the property names differ
        /// from the field names.
        /// </summary>
        public ComboBox isOperator { get { return cb_If_Is; } }
        public ComboBox isType { get { return cb_If_Than; } }
        public TextBox isValue { get { return tb_Is_Value; } }
        public ComboBox isSegment { get { return cb_Is_Seg; } }
        public ComboBox isLen { get { return cb_Is_Len; } }
        public TextBox isField { get { return tb_Is_Field; } }
        public TextBox isStart { get { return tb_Is_Start; } }
        public TextBox isEnd { get { return tb_Is_End; } }
        public ComboBox trueRule { get { return cb_ThenRule; } }
        public ComboBox falseRule { get { return cb_ElseRule; } }
        public Button button { get { return btn_If_AddUpdateRemove; } }

        /// <summary>
        /// btn false hides the action button, title becomes the group caption, and id is stored as
        /// ctrlID. If the database query fails, the error is logged and both segment combos stay
        /// empty, but construction continues.
        /// </summary>
        public gb_if(bool btn, string title, string id) {
            InitializeComponent();
            ctrlID = id;
            if(btn == false) {
                btn_If_AddUpdateRemove.Visible = false;
            }
            gb_Local.Text = title;
            // Index 0 is "All". Its unguarded handler runs here and hides the If start/end inputs.
            cb_If_Len.SelectedIndex = 0;
            cb_If_Than.SelectedIndex = -1;
            initialize = true;
            
            // initialize is true, so the handler returns early here. The setIsStartEnd(false) call
            // below hides the inputs instead.
            cb_Is_Len.SelectedIndex = 0;

            MySQLHelper xEH = null;
            try {
                xEH = new MySQLHelper();
                string qry = "Select * From hl7segments";

                dtIsSeg = xEH.dtQuery(qry);
                dtIfSeg = dtIsSeg.Copy();

                cb_Is_Seg.DataSource = dtIsSeg;
                cb_Is_Seg.DisplayMember = "segment";
                cb_Is_Seg.SelectedIndex = -1;

                cb_If_Seg.DataSource = dtIfSeg;
                cb_If_Seg.DisplayMember = "segment";
                cb_If_Seg.SelectedIndex = -1;
            } catch(Exception ex) {
                logger.logEvnt(xLogger.ErrorType.Crash, "gb_move", ex.Message.ToString());
            } finally {
                // Runs whether or not the query succeeded, so the connection is released on both
                // paths.
                if(xEH != null) xEH.Disconnect();
            }

            // "If" is left out, so a Then or Else branch cannot be another If.
            foreach (string cmd in RulesConst.COMMANDLIST) {
                if(cmd != "If") { cb_ThenRule.Items.Add(cmd); cb_ElseRule.Items.Add(cmd); }
            }
            cb_ThenRule.SelectedIndex = -1; cb_ElseRule.SelectedIndex = -1;

            // Every right-hand input starts hidden until cb_If_Than has a selection.
            setIsValue(false);
            setIsSeg(false);
            setIsStartEnd(false);
            initialize = false;
        }
        private void setIfStartEnd(bool isvisable) {
            lbl_If_Start.Visible = isvisable;
            lbl_If_End.Visible = isvisable;
            tb_If_Start.Visible = isvisable;
            tb_If_End.Visible = isvisable;
        }
        private void setIsValue(bool isvisable) {
            lbl_Is_Value.Visible = isvisable;
            tb_Is_Value.Visible = isvisable;
        }
        private void setIsStartEnd(bool isvisable) {
            lbl_Is_Start.Visible = isvisable;
            lbl_Is_End.Visible = isvisable;
            tb_Is_Start.Visible = isvisable;
            tb_Is_End.Visible = isvisable;
        }
        private void setIsSeg(bool isvisable) {
            lbl_Is_Seg.Visible = isvisable;
            lbl_Is_Field.Visible = isvisable;
            cb_Is_Seg.Visible = isvisable;
            tb_Is_Field.Visible = isvisable;
            lbl_Is_Len.Visible = isvisable;
            cb_Is_Len.Visible = isvisable;
        }
        
        // Event Handlers
        public event EventHandler<UCEventArgs> btn_If_Click;
        /// <summary>
        /// The button is passed on as sender, with args holding the control Name, ruleGUID and
        /// ctrlID.
        /// </summary>
        private void btn_If_AddUpdateRemove_Click(object sender, EventArgs e) {
            UCEventArgs ue = new UCEventArgs();
            ue.name = Name;
            ue.ruleGuid = ruleGUID;
            ue.id = ctrlID;
            if (btn_If_Click != null) btn_If_Click(sender, ue);
        }

        // Event for set the Then Index
        public event EventHandler Then_IndexChanged;
        public event EventHandler Else_IndexChanged;
        /// <summary>
        /// Uses DropDownClosed, so the event is raised only when the list closes with an item
        /// selected.
        /// </summary>
        private void cb_ThenRule_DropDownClosed(object sender, EventArgs e) {
            if (initialize || cb_ThenRule.SelectedIndex == -1) return;
            if(Then_IndexChanged != null) Then_IndexChanged(sender, e);
        }
        private void cb_ElseRule_DropDownClosed(object sender, EventArgs e) {
            if (initialize || cb_ElseRule.SelectedIndex == -1) return;
            if (Else_IndexChanged != null) Else_IndexChanged(sender, e);
        }

        // IF item event handlers
        private void cb_If_Than_SelectedIndexChanged(object sender, EventArgs e) {
            // Any item other than "Value" (that is, "Segment") shows segment, field and length. It
            // leaves start/end visibility as it was, because cb_Is_Len drives those.
            if (cb_If_Than.SelectedIndex == -1) { setIsValue(false); setIsSeg(false); setIsStartEnd(false); return; }
            
            if (cb_If_Than.SelectedItem.ToString() == "Value") {
                setIsSeg(false);
                setIsStartEnd(false);
                setIsValue(true);
            } else { 
                setIsValue(false);
                setIsSeg(true);
            }
        }
        /// <summary>
        /// "Part" shows the If start/end boxes and "All" hides them.
        /// </summary>
        private void cb_If_Len_SelectedIndexChanged(object sender, EventArgs e) {
            if (cb_If_Len.SelectedItem.ToString() == "All") {
                setIfStartEnd(false);
            } else {
                setIfStartEnd(true);
            }
        }

        private void cb_Is_Len_SelectedIndexChanged(object sender, EventArgs e) {
            if (initialize == true) return;
            if (cb_Is_Len.SelectedItem.ToString() == "All") {
                setIsStartEnd(false);
            } else {
                setIsStartEnd(true);
            }
        }

        /// <summary>
        /// Only direct children of gb_Local are checked, using an exact type match, so labels, the
        /// button and subclassed controls keep their messages.
        /// </summary>
        public void clearGBErrors() {
            foreach (Control c in gb_Local.Controls) {
                if (c.GetType() == typeof(TextBox)) {
                    TextBox tb = (TextBox)c;
                    err.SetError(c, "");
                } else if (c.GetType() == typeof(ComboBox)) {
                    ComboBox cb = (ComboBox)c;
                    err.SetError(cb, "");
                }
            }
        }

        #region aUTOcOMPLETE
        /// <summary>
        /// Prefix autocomplete shared by the combos. For example, typing 'N' into an empty cb_If_Is
        /// gives "N". FindString then matches "NE - Not Equal" at index 1, and the caret goes after
        /// "N" with the rest selected. For backspace (8), a caret at 0 or 1 clears the text.
        /// Otherwise the last character is dropped, or the text before SelectionStart-1 is kept
        /// when there is a selection.
        /// </summary>
        private void Cbo_KeyPress(object sender, KeyPressEventArgs e) {
            ComboBox snd = (ComboBox)sender;
            // The list is opened on every key press so the matches are visible.
            snd.DroppedDown = true;

            string initialText = "";
            if (e.KeyChar == 8) {
                if (snd.SelectionStart <= 1) {
                    snd.Text = "";
                    return;
                }
                if (snd.SelectionLength == 0)
                    initialText = snd.Text.Substring(0, snd.Text.Length - 1);
                else
                    initialText = snd.Text.Substring(0, snd.SelectionStart - 1);
            } else {
                if (snd.SelectionLength == 0)
                    initialText = snd.Text + e.KeyChar;
                else
                    initialText = snd.Text.Substring(0, snd.SelectionStart) + e.KeyChar;
            }

            int t = -1;
            t = snd.FindString(initialText);
            if (t != -1) {
                snd.SelectedText = "";
                // Guards the programmatic selection. The Is-length handler is run once the guard is cleared.
                initialize = true;
                snd.SelectedIndex = t;
                snd.SelectionStart = initialText.Length;
                snd.SelectionLength = snd.Text.Length;
                // The key is consumed because the text has already been set from the matched item.
                e.Handled = true;
                initialize = false;
                if (snd == cb_Is_Len) cb_Is_Len_SelectedIndexChanged(snd, EventArgs.Empty);
            } else {
                // An unmatched key is discarded, so typed text always stays a prefix of some item.
                e.Handled = true;
            }
        }
        #endregion
        #region Designer
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. tb_Is_Value and cb_Is_Seg share one location, as do lbl_Is_Value and
        /// lbl_Is_Seg, so the visibility helpers decide which of them shows.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gb_Local = new System.Windows.Forms.GroupBox();
            this.lbl_Is_End = new System.Windows.Forms.Label();
            this.btn_If_AddUpdateRemove = new System.Windows.Forms.Button();
            this.lbl_Is_Start = new System.Windows.Forms.Label();
            this.lbl_Is_Len = new System.Windows.Forms.Label();
            this.lbl_Is_Value = new System.Windows.Forms.Label();
            this.lbl_Is_Field = new System.Windows.Forms.Label();
            this.cb_ElseRule = new System.Windows.Forms.ComboBox();
            this.lbl_Is_Seg = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.tb_Is_End = new System.Windows.Forms.TextBox();
            this.cb_ThenRule = new System.Windows.Forms.ComboBox();
            this.tb_Is_Start = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cb_Is_Len = new System.Windows.Forms.ComboBox();
            this.tb_Is_Value = new System.Windows.Forms.TextBox();
            this.tb_Is_Field = new System.Windows.Forms.TextBox();
            this.cb_Is_Seg = new System.Windows.Forms.ComboBox();
            this.cb_If_Than = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cb_If_Is = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.lbl_If_End = new System.Windows.Forms.Label();
            this.lbl_If_Start = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tb_If_End = new System.Windows.Forms.TextBox();
            this.tb_If_Start = new System.Windows.Forms.TextBox();
            this.cb_If_Len = new System.Windows.Forms.ComboBox();
            this.tb_If_Field = new System.Windows.Forms.TextBox();
            this.cb_If_Seg = new System.Windows.Forms.ComboBox();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gb_Local.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_Local
            // 
            this.gb_Local.Controls.Add(this.lbl_Is_End);
            this.gb_Local.Controls.Add(this.btn_If_AddUpdateRemove);
            this.gb_Local.Controls.Add(this.lbl_Is_Start);
            this.gb_Local.Controls.Add(this.lbl_Is_Len);
            this.gb_Local.Controls.Add(this.lbl_Is_Value);
            this.gb_Local.Controls.Add(this.lbl_Is_Field);
            this.gb_Local.Controls.Add(this.cb_ElseRule);
            this.gb_Local.Controls.Add(this.lbl_Is_Seg);
            this.gb_Local.Controls.Add(this.label27);
            this.gb_Local.Controls.Add(this.tb_Is_End);
            this.gb_Local.Controls.Add(this.cb_ThenRule);
            this.gb_Local.Controls.Add(this.tb_Is_Start);
            this.gb_Local.Controls.Add(this.label18);
            this.gb_Local.Controls.Add(this.cb_Is_Len);
            this.gb_Local.Controls.Add(this.tb_Is_Value);
            this.gb_Local.Controls.Add(this.tb_Is_Field);
            this.gb_Local.Controls.Add(this.cb_Is_Seg);
            this.gb_Local.Controls.Add(this.cb_If_Than);
            this.gb_Local.Controls.Add(this.label20);
            this.gb_Local.Controls.Add(this.cb_If_Is);
            this.gb_Local.Controls.Add(this.label19);
            this.gb_Local.Controls.Add(this.lbl_If_End);
            this.gb_Local.Controls.Add(this.lbl_If_Start);
            this.gb_Local.Controls.Add(this.label12);
            this.gb_Local.Controls.Add(this.label13);
            this.gb_Local.Controls.Add(this.label17);
            this.gb_Local.Controls.Add(this.tb_If_End);
            this.gb_Local.Controls.Add(this.tb_If_Start);
            this.gb_Local.Controls.Add(this.cb_If_Len);
            this.gb_Local.Controls.Add(this.tb_If_Field);
            this.gb_Local.Controls.Add(this.cb_If_Seg);
            this.gb_Local.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Local.Location = new System.Drawing.Point(4, 3);
            this.gb_Local.Name = "gb_Local";
            this.gb_Local.Size = new System.Drawing.Size(926, 175);
            this.gb_Local.TabIndex = 5;
            this.gb_Local.TabStop = false;
            this.gb_Local.Text = "If Rule";
            // 
            // lbl_Is_End
            // 
            this.lbl_Is_End.AutoSize = true;
            this.lbl_Is_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Is_End.Location = new System.Drawing.Point(703, 65);
            this.lbl_Is_End.Name = "lbl_Is_End";
            this.lbl_Is_End.Size = new System.Drawing.Size(26, 13);
            this.lbl_Is_End.TabIndex = 41;
            this.lbl_Is_End.Text = "End";
            // 
            // btn_If_AddUpdateRemove
            // 
            this.btn_If_AddUpdateRemove.Location = new System.Drawing.Point(829, 15);
            this.btn_If_AddUpdateRemove.Name = "btn_If_AddUpdateRemove";
            this.btn_If_AddUpdateRemove.Size = new System.Drawing.Size(75, 23);
            this.btn_If_AddUpdateRemove.TabIndex = 48;
            this.btn_If_AddUpdateRemove.Text = "Add";
            this.btn_If_AddUpdateRemove.UseVisualStyleBackColor = true;
            this.btn_If_AddUpdateRemove.Click += new System.EventHandler(this.btn_If_AddUpdateRemove_Click);
            // 
            // lbl_Is_Start
            // 
            this.lbl_Is_Start.AutoSize = true;
            this.lbl_Is_Start.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Is_Start.Location = new System.Drawing.Point(617, 65);
            this.lbl_Is_Start.Name = "lbl_Is_Start";
            this.lbl_Is_Start.Size = new System.Drawing.Size(29, 13);
            this.lbl_Is_Start.TabIndex = 40;
            this.lbl_Is_Start.Text = "Start";
            // 
            // lbl_Is_Len
            // 
            this.lbl_Is_Len.AutoSize = true;
            this.lbl_Is_Len.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Is_Len.Location = new System.Drawing.Point(490, 65);
            this.lbl_Is_Len.Name = "lbl_Is_Len";
            this.lbl_Is_Len.Size = new System.Drawing.Size(40, 13);
            this.lbl_Is_Len.TabIndex = 39;
            this.lbl_Is_Len.Text = "Length";
            // 
            // lbl_Is_Value
            // 
            this.lbl_Is_Value.AutoSize = true;
            this.lbl_Is_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Is_Value.Location = new System.Drawing.Point(265, 65);
            this.lbl_Is_Value.Name = "lbl_Is_Value";
            this.lbl_Is_Value.Size = new System.Drawing.Size(34, 13);
            this.lbl_Is_Value.TabIndex = 46;
            this.lbl_Is_Value.Text = "Value";
            // 
            // lbl_Is_Field
            // 
            this.lbl_Is_Field.AutoSize = true;
            this.lbl_Is_Field.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Is_Field.Location = new System.Drawing.Point(349, 65);
            this.lbl_Is_Field.Name = "lbl_Is_Field";
            this.lbl_Is_Field.Size = new System.Drawing.Size(29, 13);
            this.lbl_Is_Field.TabIndex = 38;
            this.lbl_Is_Field.Text = "Field";
            // 
            // cb_ElseRule
            // 
            this.cb_ElseRule.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_ElseRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_ElseRule.FormattingEnabled = true;
            this.cb_ElseRule.Location = new System.Drawing.Point(50, 148);
            this.cb_ElseRule.Name = "cb_ElseRule";
            this.cb_ElseRule.Size = new System.Drawing.Size(121, 21);
            this.cb_ElseRule.TabIndex = 45;
            this.cb_ElseRule.DropDownClosed += new System.EventHandler(this.cb_ElseRule_DropDownClosed);
            this.cb_ElseRule.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // lbl_Is_Seg
            // 
            this.lbl_Is_Seg.AutoSize = true;
            this.lbl_Is_Seg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Is_Seg.Location = new System.Drawing.Point(265, 65);
            this.lbl_Is_Seg.Name = "lbl_Is_Seg";
            this.lbl_Is_Seg.Size = new System.Drawing.Size(49, 13);
            this.lbl_Is_Seg.TabIndex = 37;
            this.lbl_Is_Seg.Text = "Segment";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(7, 151);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 13);
            this.label27.TabIndex = 44;
            this.label27.Text = "ELSE";
            // 
            // tb_Is_End
            // 
            this.tb_Is_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Is_End.Location = new System.Drawing.Point(694, 82);
            this.tb_Is_End.Name = "tb_Is_End";
            this.tb_Is_End.Size = new System.Drawing.Size(86, 20);
            this.tb_Is_End.TabIndex = 36;
            this.tb_Is_End.Visible = false;
            // 
            // cb_ThenRule
            // 
            this.cb_ThenRule.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_ThenRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_ThenRule.FormattingEnabled = true;
            this.cb_ThenRule.Location = new System.Drawing.Point(50, 121);
            this.cb_ThenRule.Name = "cb_ThenRule";
            this.cb_ThenRule.Size = new System.Drawing.Size(121, 21);
            this.cb_ThenRule.TabIndex = 43;
            this.cb_ThenRule.DropDownClosed += new System.EventHandler(this.cb_ThenRule_DropDownClosed);
            this.cb_ThenRule.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // tb_Is_Start
            // 
            this.tb_Is_Start.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Is_Start.Location = new System.Drawing.Point(608, 81);
            this.tb_Is_Start.Name = "tb_Is_Start";
            this.tb_Is_Start.Size = new System.Drawing.Size(80, 20);
            this.tb_Is_Start.TabIndex = 35;
            this.tb_Is_Start.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(7, 124);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(41, 13);
            this.label18.TabIndex = 42;
            this.label18.Text = "THEN";
            // 
            // cb_Is_Len
            // 
            this.cb_Is_Len.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_Is_Len.FormattingEnabled = true;
            this.cb_Is_Len.Items.AddRange(new object[] {
            "All",
            "Part"});
            this.cb_Is_Len.Location = new System.Drawing.Point(481, 81);
            this.cb_Is_Len.Name = "cb_Is_Len";
            this.cb_Is_Len.Size = new System.Drawing.Size(121, 21);
            this.cb_Is_Len.TabIndex = 34;
            this.cb_Is_Len.Tag = "default";
            this.cb_Is_Len.SelectedIndexChanged += new System.EventHandler(this.cb_Is_Len_SelectedIndexChanged);
            this.cb_Is_Len.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // tb_Is_Value
            // 
            this.tb_Is_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Is_Value.Location = new System.Drawing.Point(262, 81);
            this.tb_Is_Value.Name = "tb_Is_Value";
            this.tb_Is_Value.Size = new System.Drawing.Size(100, 20);
            this.tb_Is_Value.TabIndex = 31;
            // 
            // tb_Is_Field
            // 
            this.tb_Is_Field.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Is_Field.Location = new System.Drawing.Point(352, 81);
            this.tb_Is_Field.Name = "tb_Is_Field";
            this.tb_Is_Field.Size = new System.Drawing.Size(123, 20);
            this.tb_Is_Field.TabIndex = 33;
            // 
            // cb_Is_Seg
            // 
            this.cb_Is_Seg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_Is_Seg.FormattingEnabled = true;
            this.cb_Is_Seg.Location = new System.Drawing.Point(262, 81);
            this.cb_Is_Seg.Name = "cb_Is_Seg";
            this.cb_Is_Seg.Size = new System.Drawing.Size(84, 21);
            this.cb_Is_Seg.TabIndex = 32;
            this.cb_Is_Seg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // cb_If_Than
            // 
            this.cb_If_Than.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_If_Than.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_If_Than.FormattingEnabled = true;
            this.cb_If_Than.Items.AddRange(new object[] {
            "Value",
            "Segment"});
            this.cb_If_Than.Location = new System.Drawing.Point(172, 80);
            this.cb_If_Than.Name = "cb_If_Than";
            this.cb_If_Than.Size = new System.Drawing.Size(82, 21);
            this.cb_If_Than.TabIndex = 30;
            this.cb_If_Than.SelectedIndexChanged += new System.EventHandler(this.cb_If_Than_SelectedIndexChanged);
            this.cb_If_Than.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 36);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(18, 13);
            this.label20.TabIndex = 28;
            this.label20.Text = "IF";
            // 
            // cb_If_Is
            // 
            this.cb_If_Is.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_If_Is.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_If_Is.FormattingEnabled = true;
            this.cb_If_Is.Items.AddRange(new object[] {
            "EQ - Equals",
            "NE - Not Equal",
            "LT - Less Than",
            "GT - Greater Than",
            "LE - Less Than or Equal",
            "GE - Greater Then or Wqual",
            "NE - Not Equal"});
            this.cb_If_Is.Location = new System.Drawing.Point(32, 80);
            this.cb_If_Is.Name = "cb_If_Is";
            this.cb_If_Is.Size = new System.Drawing.Size(121, 21);
            this.cb_If_Is.TabIndex = 27;
            this.cb_If_Is.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(5, 83);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(19, 13);
            this.label19.TabIndex = 26;
            this.label19.Text = "IS";
            // 
            // lbl_If_End
            // 
            this.lbl_If_End.AutoSize = true;
            this.lbl_If_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_If_End.Location = new System.Drawing.Point(457, 16);
            this.lbl_If_End.Name = "lbl_If_End";
            this.lbl_If_End.Size = new System.Drawing.Size(26, 13);
            this.lbl_If_End.TabIndex = 24;
            this.lbl_If_End.Text = "End";
            // 
            // lbl_If_Start
            // 
            this.lbl_If_Start.AutoSize = true;
            this.lbl_If_Start.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_If_Start.Location = new System.Drawing.Point(371, 16);
            this.lbl_If_Start.Name = "lbl_If_Start";
            this.lbl_If_Start.Size = new System.Drawing.Size(29, 13);
            this.lbl_If_Start.TabIndex = 23;
            this.lbl_If_Start.Text = "Start";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(244, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "Length";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(115, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 13);
            this.label13.TabIndex = 21;
            this.label13.Text = "Field";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(31, 15);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(49, 13);
            this.label17.TabIndex = 20;
            this.label17.Text = "Segment";
            // 
            // tb_If_End
            // 
            this.tb_If_End.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_If_End.Location = new System.Drawing.Point(460, 33);
            this.tb_If_End.Name = "tb_If_End";
            this.tb_If_End.Size = new System.Drawing.Size(86, 20);
            this.tb_If_End.TabIndex = 19;
            this.tb_If_End.Visible = false;
            // 
            // tb_If_Start
            // 
            this.tb_If_Start.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_If_Start.Location = new System.Drawing.Point(374, 33);
            this.tb_If_Start.Name = "tb_If_Start";
            this.tb_If_Start.Size = new System.Drawing.Size(80, 20);
            this.tb_If_Start.TabIndex = 18;
            this.tb_If_Start.Visible = false;
            // 
            // cb_If_Len
            // 
            this.cb_If_Len.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_If_Len.FormattingEnabled = true;
            this.cb_If_Len.Items.AddRange(new object[] {
            "All",
            "Part"});
            this.cb_If_Len.Location = new System.Drawing.Point(247, 32);
            this.cb_If_Len.Name = "cb_If_Len";
            this.cb_If_Len.Size = new System.Drawing.Size(121, 21);
            this.cb_If_Len.TabIndex = 17;
            this.cb_If_Len.Tag = "default";
            this.cb_If_Len.SelectedIndexChanged += new System.EventHandler(this.cb_If_Len_SelectedIndexChanged);
            this.cb_If_Len.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // tb_If_Field
            // 
            this.tb_If_Field.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_If_Field.Location = new System.Drawing.Point(118, 32);
            this.tb_If_Field.Name = "tb_If_Field";
            this.tb_If_Field.Size = new System.Drawing.Size(123, 20);
            this.tb_If_Field.TabIndex = 16;
            // 
            // cb_If_Seg
            // 
            this.cb_If_Seg.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_If_Seg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_If_Seg.FormattingEnabled = true;
            this.cb_If_Seg.Location = new System.Drawing.Point(28, 31);
            this.cb_If_Seg.Name = "cb_If_Seg";
            this.cb_If_Seg.Size = new System.Drawing.Size(84, 21);
            this.cb_If_Seg.TabIndex = 15;
            this.cb_If_Seg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gb_if
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Local);
            this.Name = "gb_if";
            this.Size = new System.Drawing.Size(935, 186);
            this.gb_Local.ResumeLayout(false);
            this.gb_Local.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Every input sits inside gb_Local, which clearGBErrors walks.
        /// </summary>
        private GroupBox gb_Local;
        private Button btn_If_AddUpdateRemove;
        private Label lbl_Is_End;
        private Label lbl_Is_Start;
        private Label lbl_Is_Len;
        private Label lbl_Is_Field;
        private Label lbl_Is_Seg;
        private TextBox tb_Is_End;
        private TextBox tb_Is_Start;
        private ComboBox cb_Is_Len;
        private TextBox tb_Is_Field;
        private ComboBox cb_Is_Seg;
        private Label lbl_Is_Value;
        private ComboBox cb_ElseRule;
        private Label label27;
        private ComboBox cb_ThenRule;
        private Label label18;
        private TextBox tb_Is_Value;
        private ComboBox cb_If_Than;
        private Label label20;
        private ComboBox cb_If_Is;
        private Label label19;
        private Label lbl_If_End;
        private Label lbl_If_Start;
        private Label label12;
        private Label label13;
        private Label label17;
        private TextBox tb_If_End;
        private TextBox tb_If_Start;
        private ComboBox cb_If_Len;
        private TextBox tb_If_Field;
        private ComboBox cb_If_Seg;
        /// <summary>
        /// Created with the components container, so Dispose releases it.
        /// </summary>
        private ErrorProvider err;
        #endregion
    }
}
