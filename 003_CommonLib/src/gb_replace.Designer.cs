namespace CommonLib
{
    partial class gb_replace
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Replace_AddUpdateRemove = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tb_replace_Value = new System.Windows.Forms.TextBox();
            this.tb_replace_Field = new System.Windows.Forms.TextBox();
            this.cb_replace_Seg = new System.Windows.Forms.ComboBox();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btn_Replace_AddUpdateRemove);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.tb_replace_Value);
            this.groupBox1.Controls.Add(this.tb_replace_Field);
            this.groupBox1.Controls.Add(this.cb_replace_Seg);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(551, 71);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(267, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "With";
            // 
            // btn_Replace_AddUpdateRemove
            // 
            this.btn_Replace_AddUpdateRemove.Location = new System.Drawing.Point(453, 35);
            this.btn_Replace_AddUpdateRemove.Name = "btn_Replace_AddUpdateRemove";
            this.btn_Replace_AddUpdateRemove.Size = new System.Drawing.Size(75, 23);
            this.btn_Replace_AddUpdateRemove.TabIndex = 6;
            this.btn_Replace_AddUpdateRemove.Text = "Add";
            this.btn_Replace_AddUpdateRemove.UseVisualStyleBackColor = true;
            this.btn_Replace_AddUpdateRemove.Click += new System.EventHandler(this.btn_Replace_AddUpdateRemove_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(308, 17);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(39, 13);
            this.label16.TabIndex = 5;
            this.label16.Text = "Value";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(117, 15);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 13);
            this.label15.TabIndex = 4;
            this.label15.Text = "Field";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(12, 17);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 13);
            this.label14.TabIndex = 3;
            this.label14.Text = "Segment";
            // 
            // tb_replace_Value
            // 
            this.tb_replace_Value.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_replace_Value.Location = new System.Drawing.Point(311, 36);
            this.tb_replace_Value.Name = "tb_replace_Value";
            this.tb_replace_Value.Size = new System.Drawing.Size(100, 21);
            this.tb_replace_Value.TabIndex = 2;
            // 
            // tb_replace_Field
            // 
            this.tb_replace_Field.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_replace_Field.Location = new System.Drawing.Point(120, 36);
            this.tb_replace_Field.Name = "tb_replace_Field";
            this.tb_replace_Field.Size = new System.Drawing.Size(123, 21);
            this.tb_replace_Field.TabIndex = 1;
            // 
            // cb_replace_Seg
            // 
            this.cb_replace_Seg.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_replace_Seg.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_replace_Seg.FormattingEnabled = true;
            this.cb_replace_Seg.Location = new System.Drawing.Point(15, 37);
            this.cb_replace_Seg.Name = "cb_replace_Seg";
            this.cb_replace_Seg.Size = new System.Drawing.Size(84, 21);
            this.cb_replace_Seg.TabIndex = 0;
            this.cb_replace_Seg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cbo_KeyPress);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gb_replace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "gb_replace";
            this.Size = new System.Drawing.Size(561, 79);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_Replace_AddUpdateRemove;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tb_replace_Value;
        private System.Windows.Forms.TextBox tb_replace_Field;
        private System.Windows.Forms.ComboBox cb_replace_Seg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider err;
    }
}
