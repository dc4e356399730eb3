namespace xLab
{
    public partial class cSysMaint
    {
        private void InitializeComponentPart3()
        {
            this.rb_HeaderUpperRight.Size = new System.Drawing.Size(120, 17);
            this.rb_HeaderUpperRight.TabIndex = 69;
            this.rb_HeaderUpperRight.Text = "Header Upper Right";
            this.rb_HeaderUpperRight.UseVisualStyleBackColor = true;

            this.rb_HeaderCenter.AutoSize = true;
            this.rb_HeaderCenter.Checked = true;
            this.rb_HeaderCenter.Location = new System.Drawing.Point(13, 41);
            this.rb_HeaderCenter.Name = "rb_HeaderCenter";
            this.rb_HeaderCenter.Size = new System.Drawing.Size(94, 17);
            this.rb_HeaderCenter.TabIndex = 68;
            this.rb_HeaderCenter.TabStop = true;
            this.rb_HeaderCenter.Text = "Center Header";
            this.rb_HeaderCenter.UseVisualStyleBackColor = true;

            this.rb_HeaderUpperLeft.AutoSize = true;
            this.rb_HeaderUpperLeft.Location = new System.Drawing.Point(13, 18);
            this.rb_HeaderUpperLeft.Name = "rb_HeaderUpperLeft";
            this.rb_HeaderUpperLeft.Size = new System.Drawing.Size(113, 17);
            this.rb_HeaderUpperLeft.TabIndex = 67;
            this.rb_HeaderUpperLeft.Text = "Header Upper Left";
            this.rb_HeaderUpperLeft.UseVisualStyleBackColor = true;

            this.groupBox2.Controls.Add(this.rb_LogoUpperRight);
            this.groupBox2.Controls.Add(this.rb_LogoUpperLeft);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.tb_LogoImport);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.ckb_UseLogo);
            this.groupBox2.Location = new System.Drawing.Point(16, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(537, 94);
            this.groupBox2.TabIndex = 66;
            this.groupBox2.TabStop = false;

            this.rb_LogoUpperRight.AutoSize = true;
            this.rb_LogoUpperRight.Location = new System.Drawing.Point(245, 10);
            this.rb_LogoUpperRight.Name = "rb_LogoUpperRight";
            this.rb_LogoUpperRight.Size = new System.Drawing.Size(109, 17);
            this.rb_LogoUpperRight.TabIndex = 67;
            this.rb_LogoUpperRight.Text = "Logo Upper Right";
            this.rb_LogoUpperRight.UseVisualStyleBackColor = true;

            this.rb_LogoUpperLeft.AutoSize = true;
            this.rb_LogoUpperLeft.Checked = true;
            this.rb_LogoUpperLeft.Location = new System.Drawing.Point(135, 10);
            this.rb_LogoUpperLeft.Name = "rb_LogoUpperLeft";
            this.rb_LogoUpperLeft.Size = new System.Drawing.Size(102, 17);
            this.rb_LogoUpperLeft.TabIndex = 66;
            this.rb_LogoUpperLeft.TabStop = true;
            this.rb_LogoUpperLeft.Text = "Logo Upper Left";
            this.rb_LogoUpperLeft.UseVisualStyleBackColor = true;

            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(3, 44);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(63, 13);
            this.label17.TabIndex = 65;
            this.label17.Text = "Import Logo";

            this.tb_LogoImport.Location = new System.Drawing.Point(3, 60);
            this.tb_LogoImport.Name = "tb_LogoImport";
            this.tb_LogoImport.Size = new System.Drawing.Size(431, 20);
            this.tb_LogoImport.TabIndex = 64;

            this.button1.Location = new System.Drawing.Point(451, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(69, 21);
            this.button1.TabIndex = 63;
            this.button1.Text = "Browse";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.BrowseLogo_Click);

            this.ckb_UseLogo.AutoSize = true;
            this.ckb_UseLogo.Location = new System.Drawing.Point(13, 10);
            this.ckb_UseLogo.Name = "ckb_UseLogo";
            this.ckb_UseLogo.Size = new System.Drawing.Size(72, 17);
            this.ckb_UseLogo.TabIndex = 0;
            this.ckb_UseLogo.Text = "Use Logo";
            this.ckb_UseLogo.UseVisualStyleBackColor = true;
            // ==================================================================
            // tab_Results
            // ==================================================================

            this.tab_Results.Controls.Add(this.groupBox47);
            this.tab_Results.Controls.Add(this.groupBox46);
            this.tab_Results.Controls.Add(this.gb_Results);
            this.tab_Results.Location = new System.Drawing.Point(4, 22);
            this.tab_Results.Name = "tab_Results";
            this.tab_Results.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Results.Size = new System.Drawing.Size(955, 538);
            this.tab_Results.TabIndex = 2;
            this.tab_Results.Text = "Results";
            this.tab_Results.UseVisualStyleBackColor = true;

            //
            // groupBox47 (Numeric Result Ranges)
            //
            this.groupBox47.Controls.Add(this.groupBox51);
            this.groupBox47.Controls.Add(this.groupBox50);
            this.groupBox47.Controls.Add(this.groupBox49);
            this.groupBox47.Controls.Add(this.groupBox48);
            this.groupBox47.Location = new System.Drawing.Point(750, 28);
            this.groupBox47.Name = "groupBox47";
            this.groupBox47.Size = new System.Drawing.Size(199, 407);
            this.groupBox47.TabIndex = 9;
            this.groupBox47.TabStop = false;
            this.groupBox47.Text = "Numeric Result Ranges";

            // groupBox51 (Critical High)
            this.groupBox51.Controls.Add(this.rb_CriticalHighGE);
            this.groupBox51.Controls.Add(this.rb_CriticalHighGT);
            this.groupBox51.Location = new System.Drawing.Point(11, 307);
            this.groupBox51.Name = "groupBox51";
            this.groupBox51.Size = new System.Drawing.Size(155, 80);
            this.groupBox51.TabIndex = 3;
            this.groupBox51.TabStop = false;
            this.groupBox51.Text = "Critical High";

            this.rb_CriticalHighGE.AutoSize = true;
            this.rb_CriticalHighGE.Location = new System.Drawing.Point(6, 42);
            this.rb_CriticalHighGE.Name = "rb_CriticalHighGE";
            this.rb_CriticalHighGE.Size = new System.Drawing.Size(67, 17);
            this.rb_CriticalHighGE.TabIndex = 1;
            this.rb_CriticalHighGE.TabStop = true;
            this.rb_CriticalHighGE.Text = ">= Value";
            this.rb_CriticalHighGE.UseVisualStyleBackColor = true;

            this.rb_CriticalHighGT.AutoSize = true;
            this.rb_CriticalHighGT.Location = new System.Drawing.Point(6, 19);
            this.rb_CriticalHighGT.Name = "rb_CriticalHighGT";
            this.rb_CriticalHighGT.Size = new System.Drawing.Size(61, 17);
            this.rb_CriticalHighGT.TabIndex = 0;
            this.rb_CriticalHighGT.TabStop = true;
            this.rb_CriticalHighGT.Text = "> Value";
            this.rb_CriticalHighGT.UseVisualStyleBackColor = true;

            // groupBox50 (High)
            this.groupBox50.Controls.Add(this.rb_HighGE);
            this.groupBox50.Controls.Add(this.rb_HighGT);
            this.groupBox50.Location = new System.Drawing.Point(11, 206);
            this.groupBox50.Name = "groupBox50";
            this.groupBox50.Size = new System.Drawing.Size(155, 78);
            this.groupBox50.TabIndex = 2;
            this.groupBox50.TabStop = false;
            this.groupBox50.Text = "High";

            this.rb_HighGE.AutoSize = true;
            this.rb_HighGE.Location = new System.Drawing.Point(5, 42);
            this.rb_HighGE.Name = "rb_HighGE";
            this.rb_HighGE.Size = new System.Drawing.Size(67, 17);
            this.rb_HighGE.TabIndex = 1;
            this.rb_HighGE.TabStop = true;
            this.rb_HighGE.Text = ">= Value";
            this.rb_HighGE.UseVisualStyleBackColor = true;

            this.rb_HighGT.AutoSize = true;
            this.rb_HighGT.Location = new System.Drawing.Point(6, 19);
            this.rb_HighGT.Name = "rb_HighGT";
            this.rb_HighGT.Size = new System.Drawing.Size(61, 17);
            this.rb_HighGT.TabIndex = 0;
            this.rb_HighGT.TabStop = true;
            this.rb_HighGT.Text = "> Value";
            this.rb_HighGT.UseVisualStyleBackColor = true;

            // groupBox49 (Low)
            this.groupBox49.Controls.Add(this.rb_LowLE);
            this.groupBox49.Controls.Add(this.rb_LowLT);
            this.groupBox49.Location = new System.Drawing.Point(10, 120);
            this.groupBox49.Name = "groupBox49";
            this.groupBox49.Size = new System.Drawing.Size(157, 73);
            this.groupBox49.TabIndex = 1;
            this.groupBox49.TabStop = false;
            this.groupBox49.Text = "Low";

            this.rb_LowLE.AutoSize = true;
            this.rb_LowLE.Location = new System.Drawing.Point(6, 40);
            this.rb_LowLE.Name = "rb_LowLE";
            this.rb_LowLE.Size = new System.Drawing.Size(67, 17);
            this.rb_LowLE.TabIndex = 1;
            this.rb_LowLE.TabStop = true;
            this.rb_LowLE.Text = "<= Value";
            this.rb_LowLE.UseVisualStyleBackColor = true;

            this.rb_LowLT.AutoSize = true;
            this.rb_LowLT.Location = new System.Drawing.Point(5, 17);
            this.rb_LowLT.Name = "rb_LowLT";
            this.rb_LowLT.Size = new System.Drawing.Size(61, 17);
            this.rb_LowLT.TabIndex = 0;
            this.rb_LowLT.TabStop = true;
            this.rb_LowLT.Text = "< Value";
            this.rb_LowLT.UseVisualStyleBackColor = true;

            // groupBox48 (Critical Low)
            this.groupBox48.Controls.Add(this.rb_CriticalLowLE);
            this.groupBox48.Controls.Add(this.rb_CriticalLowLT);
            this.groupBox48.Location = new System.Drawing.Point(9, 29);
            this.groupBox48.Name = "groupBox48";
            this.groupBox48.Size = new System.Drawing.Size(159, 73);
            this.groupBox48.TabIndex = 0;
            this.groupBox48.TabStop = false;
            this.groupBox48.Text = "Critical Low";

            this.rb_CriticalLowLE.AutoSize = true;
            this.rb_CriticalLowLE.Location = new System.Drawing.Point(6, 42);
            this.rb_CriticalLowLE.Name = "rb_CriticalLowLE";
            this.rb_CriticalLowLE.Size = new System.Drawing.Size(67, 17);
            this.rb_CriticalLowLE.TabIndex = 1;
            this.rb_CriticalLowLE.TabStop = true;
            this.rb_CriticalLowLE.Text = "<= Value";
            this.rb_CriticalLowLE.UseVisualStyleBackColor = true;

            this.rb_CriticalLowLT.AutoSize = true;
            this.rb_CriticalLowLT.Location = new System.Drawing.Point(6, 19);
            this.rb_CriticalLowLT.Name = "rb_CriticalLowLT";
            this.rb_CriticalLowLT.Size = new System.Drawing.Size(61, 17);
            this.rb_CriticalLowLT.TabIndex = 0;
            this.rb_CriticalLowLT.TabStop = true;
            this.rb_CriticalLowLT.Text = "< Value";
            this.rb_CriticalLowLT.UseVisualStyleBackColor = true;

            //
            // groupBox46 (Font and Size)
            //
            this.groupBox46.Controls.Add(this.label85);
            this.groupBox46.Controls.Add(this.cb_CommentFont);
            this.groupBox46.Controls.Add(this.cb_ResultFont);
            this.groupBox46.Controls.Add(this.cb_TestFont);
            this.groupBox46.Controls.Add(this.label84);
            this.groupBox46.Controls.Add(this.label83);
            this.groupBox46.Controls.Add(this.cb_CommentFontSize);
            this.groupBox46.Controls.Add(this.label82);
            this.groupBox46.Controls.Add(this.label81);
            this.groupBox46.Controls.Add(this.cb_ResultFontSize);
            this.groupBox46.Controls.Add(this.cb_TestFontSize);
            this.groupBox46.Location = new System.Drawing.Point(24, 346);
            this.groupBox46.Name = "groupBox46";
            this.groupBox46.Size = new System.Drawing.Size(440, 162);
            this.groupBox46.TabIndex = 4;
            this.groupBox46.TabStop = false;
            this.groupBox46.Text = "Font and Size";

            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(151, 16);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(55, 13);
            this.label85.TabIndex = 10;
            this.label85.Text = "Font Type";

            this.cb_CommentFont.FormattingEnabled = true;
            this.cb_CommentFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_CommentFont.Location = new System.Drawing.Point(133, 89);
            this.cb_CommentFont.Name = "cb_CommentFont";
            this.cb_CommentFont.Size = new System.Drawing.Size(172, 21);
            this.cb_CommentFont.TabIndex = 9;

            this.cb_ResultFont.FormattingEnabled = true;
            this.cb_ResultFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_ResultFont.Location = new System.Drawing.Point(133, 62);
            this.cb_ResultFont.Name = "cb_ResultFont";
            this.cb_ResultFont.Size = new System.Drawing.Size(172, 21);
            this.cb_ResultFont.TabIndex = 8;

            this.cb_TestFont.FormattingEnabled = true;
            this.cb_TestFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_TestFont.Location = new System.Drawing.Point(133, 34);
            this.cb_TestFont.Name = "cb_TestFont";
            this.cb_TestFont.Size = new System.Drawing.Size(172, 21);
            this.cb_TestFont.TabIndex = 7;

            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(329, 16);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(51, 13);
            this.label84.TabIndex = 6;
            this.label84.Text = "Font Size";

            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(70, 92);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(51, 13);
            this.label83.TabIndex = 5;
            this.label83.Text = "Comment";

            this.cb_CommentFontSize.FormattingEnabled = true;
            this.cb_CommentFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_CommentFontSize.Location = new System.Drawing.Point(330, 89);
            this.cb_CommentFontSize.Name = "cb_CommentFontSize";
            this.cb_CommentFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_CommentFontSize.TabIndex = 4;

            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(61, 65);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(60, 13);
            this.label82.TabIndex = 3;
            this.label82.Text = "Result Line";

            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(70, 37);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(51, 13);
            this.label81.TabIndex = 2;
            this.label81.Text = "Test Line";

            this.cb_ResultFontSize.FormattingEnabled = true;
            this.cb_ResultFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_ResultFontSize.Location = new System.Drawing.Point(330, 62);
            this.cb_ResultFontSize.Name = "cb_ResultFontSize";
            this.cb_ResultFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_ResultFontSize.TabIndex = 1;

            this.cb_TestFontSize.FormattingEnabled = true;
            this.cb_TestFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_TestFontSize.Location = new System.Drawing.Point(330, 34);
            this.cb_TestFontSize.Name = "cb_TestFontSize";
            this.cb_TestFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_TestFontSize.TabIndex = 0;

            //
            // gb_Results (Results)
            //
            this.gb_Results.Controls.Add(this.groupBox9);
            this.gb_Results.Controls.Add(this.groupBox4);
            this.gb_Results.Controls.Add(this.ckb_TestSampleType);
            this.gb_Results.Controls.Add(this.groupBox1);
            this.gb_Results.Controls.Add(this.ckb_Shading);
            this.gb_Results.Controls.Add(this.ckb_VerifiedDT);
            this.gb_Results.Controls.Add(this.rb_None);
            this.gb_Results.Controls.Add(this.rb_Test);
            this.gb_Results.Controls.Add(this.rb_All);
            this.gb_Results.Location = new System.Drawing.Point(21, 28);
            this.gb_Results.Name = "gb_Results";
            this.gb_Results.Size = new System.Drawing.Size(712, 303);
            this.gb_Results.TabIndex = 3;
            this.gb_Results.TabStop = false;
            this.gb_Results.Text = "Results (Applies to Standard Sample Report Only)";

            // gb_Results inner stuff
            this.groupBox9.Controls.Add(this.ckb_ScreenBold);
            this.groupBox9.Controls.Add(this.checkBox2);
            this.groupBox9.Controls.Add(this.ckb_ScreenRed);
            this.groupBox9.Location = new System.Drawing.Point(543, 65);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(161, 232);
            this.groupBox9.TabIndex = 8;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Drug Screen";

            this.ckb_ScreenBold.AutoSize = true;
            this.ckb_ScreenBold.Location = new System.Drawing.Point(16, 27);
            this.ckb_ScreenBold.Name = "ckb_ScreenBold";
            this.ckb_ScreenBold.Size = new System.Drawing.Size(96, 17);
            this.ckb_ScreenBold.TabIndex = 2;
            this.ckb_ScreenBold.Text = "Bold 'Positives'";
            this.ckb_ScreenBold.UseVisualStyleBackColor = true;

            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(16, 73);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(123, 17);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "Include result values";
            this.checkBox2.UseVisualStyleBackColor = true;

            this.ckb_ScreenRed.AutoSize = true;
            this.ckb_ScreenRed.Location = new System.Drawing.Point(16, 50);
            this.ckb_ScreenRed.Name = "ckb_ScreenRed";
            this.ckb_ScreenRed.Size = new System.Drawing.Size(138, 17);
            this.ckb_ScreenRed.TabIndex = 0;
            this.ckb_ScreenRed.Text = "Ouput 'Positives' in Red";
            this.ckb_ScreenRed.UseVisualStyleBackColor = true;

            this.groupBox4.Controls.Add(this.groupBox6);
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Location = new System.Drawing.Point(251, 65);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(286, 232);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Result and Flags Emphisis";

            this.groupBox6.Controls.Add(this.rb_AbnormalNoColor);
            this.groupBox6.Controls.Add(this.rb_AbnormalYellow);
            this.groupBox6.Controls.Add(this.rb_AbnormalRed);
            this.groupBox6.Controls.Add(this.groupBox8);
            this.groupBox6.Controls.Add(this.ckb_AbnormalItalic);
            this.groupBox6.Controls.Add(this.ckb_AbnormalBold);
            this.groupBox6.Location = new System.Drawing.Point(139, 19);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(141, 201);
            this.groupBox6.TabIndex = 11;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Abnormals";

            this.rb_AbnormalNoColor.AutoSize = true;
            this.rb_AbnormalNoColor.Location = new System.Drawing.Point(17, 92);
            this.rb_AbnormalNoColor.Name = "rb_AbnormalNoColor";
            this.rb_AbnormalNoColor.Size = new System.Drawing.Size(66, 17);
            this.rb_AbnormalNoColor.TabIndex = 16;
            this.rb_AbnormalNoColor.TabStop = true;
            this.rb_AbnormalNoColor.Text = "No Color";
            this.rb_AbnormalNoColor.UseVisualStyleBackColor = true;

            this.rb_AbnormalYellow.AutoSize = true;
            this.rb_AbnormalYellow.Location = new System.Drawing.Point(17, 70);
            this.rb_AbnormalYellow.Name = "rb_AbnormalYellow";
            this.rb_AbnormalYellow.Size = new System.Drawing.Size(56, 17);
            this.rb_AbnormalYellow.TabIndex = 15;
            this.rb_AbnormalYellow.TabStop = true;
            this.rb_AbnormalYellow.Text = "Yellow";
            this.rb_AbnormalYellow.UseVisualStyleBackColor = true;

            this.rb_AbnormalRed.AutoSize = true;
            this.rb_AbnormalRed.Location = new System.Drawing.Point(17, 47);
            this.rb_AbnormalRed.Name = "rb_AbnormalRed";
            this.rb_AbnormalRed.Size = new System.Drawing.Size(45, 17);
            this.rb_AbnormalRed.TabIndex = 14;
            this.rb_AbnormalRed.TabStop = true;
            this.rb_AbnormalRed.Text = "Red";
            this.rb_AbnormalRed.UseVisualStyleBackColor = true;

            this.groupBox8.Controls.Add(this.rb_AbnormalBoth);
            this.groupBox8.Controls.Add(this.rb_AbnormalResultOnly);
            this.groupBox8.Controls.Add(this.rb_AbnormalFlagOnly);
            this.groupBox8.Location = new System.Drawing.Point(6, 119);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(107, 71);
            this.groupBox8.TabIndex = 13;
            this.groupBox8.TabStop = false;

            this.rb_AbnormalBoth.AutoSize = true;
            this.rb_AbnormalBoth.Location = new System.Drawing.Point(11, 47);
            this.rb_AbnormalBoth.Name = "rb_AbnormalBoth";
            this.rb_AbnormalBoth.Size = new System.Drawing.Size(47, 17);
            this.rb_AbnormalBoth.TabIndex = 12;
            this.rb_AbnormalBoth.TabStop = true;
            this.rb_AbnormalBoth.Text = "Both";
            this.rb_AbnormalBoth.UseVisualStyleBackColor = true;

            this.rb_AbnormalResultOnly.AutoSize = true;
            this.rb_AbnormalResultOnly.Location = new System.Drawing.Point(11, 27);
            this.rb_AbnormalResultOnly.Name = "rb_AbnormalResultOnly";
            this.rb_AbnormalResultOnly.Size = new System.Drawing.Size(79, 17);
            this.rb_AbnormalResultOnly.TabIndex = 11;
            this.rb_AbnormalResultOnly.TabStop = true;
            this.rb_AbnormalResultOnly.Text = "Result Only";
            this.rb_AbnormalResultOnly.UseVisualStyleBackColor = true;

            this.rb_AbnormalFlagOnly.AutoSize = true;
            this.rb_AbnormalFlagOnly.Location = new System.Drawing.Point(11, 8);
            this.rb_AbnormalFlagOnly.Name = "rb_AbnormalFlagOnly";
            this.rb_AbnormalFlagOnly.Size = new System.Drawing.Size(69, 17);
            this.rb_AbnormalFlagOnly.TabIndex = 10;
            this.rb_AbnormalFlagOnly.TabStop = true;
            this.rb_AbnormalFlagOnly.Text = "Flag Only";
            this.rb_AbnormalFlagOnly.UseVisualStyleBackColor = true;

            this.ckb_AbnormalItalic.AutoSize = true;
            this.ckb_AbnormalItalic.Location = new System.Drawing.Point(82, 24);
            this.ckb_AbnormalItalic.Name = "ckb_AbnormalItalic";
            this.ckb_AbnormalItalic.Size = new System.Drawing.Size(48, 17);
            this.ckb_AbnormalItalic.TabIndex = 7;
            this.ckb_AbnormalItalic.Text = "Italic";
            this.ckb_AbnormalItalic.UseVisualStyleBackColor = true;

            this.ckb_AbnormalBold.AutoSize = true;
            this.ckb_AbnormalBold.Location = new System.Drawing.Point(17, 24);
            this.ckb_AbnormalBold.Name = "ckb_AbnormalBold";
            this.ckb_AbnormalBold.Size = new System.Drawing.Size(47, 17);
            this.ckb_AbnormalBold.TabIndex = 6;
            this.ckb_AbnormalBold.Text = "Bold";
            this.ckb_AbnormalBold.UseVisualStyleBackColor = true;

            this.groupBox5.Controls.Add(this.rb_CriticalNoColor);
            this.groupBox5.Controls.Add(this.rb_CriticalYellow);
            this.groupBox5.Controls.Add(this.rb_CriticalRed);
            this.groupBox5.Controls.Add(this.groupBox7);
            this.groupBox5.Controls.Add(this.ckb_CriticalItalic);
            this.groupBox5.Controls.Add(this.ckb_CriticalBold);
            this.groupBox5.Location = new System.Drawing.Point(6, 19);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(127, 201);
            this.groupBox5.TabIndex = 10;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Criticals";

            this.rb_CriticalNoColor.AutoSize = true;
            this.rb_CriticalNoColor.Location = new System.Drawing.Point(6, 92);
            this.rb_CriticalNoColor.Name = "rb_CriticalNoColor";
            this.rb_CriticalNoColor.Size = new System.Drawing.Size(66, 17);
            this.rb_CriticalNoColor.TabIndex = 11;
            this.rb_CriticalNoColor.TabStop = true;
            this.rb_CriticalNoColor.Text = "No Color";
            this.rb_CriticalNoColor.UseVisualStyleBackColor = true;

            this.rb_CriticalYellow.AutoSize = true;
            this.rb_CriticalYellow.Location = new System.Drawing.Point(6, 70);
            this.rb_CriticalYellow.Name = "rb_CriticalYellow";
            this.rb_CriticalYellow.Size = new System.Drawing.Size(56, 17);
            this.rb_CriticalYellow.TabIndex = 10;
            this.rb_CriticalYellow.TabStop = true;
            this.rb_CriticalYellow.Text = "Yellow";
            this.rb_CriticalYellow.UseVisualStyleBackColor = true;

            this.rb_CriticalRed.AutoSize = true;
            this.rb_CriticalRed.Location = new System.Drawing.Point(6, 47);
            this.rb_CriticalRed.Name = "rb_CriticalRed";
            this.rb_CriticalRed.Size = new System.Drawing.Size(45, 17);
            this.rb_CriticalRed.TabIndex = 9;
            this.rb_CriticalRed.TabStop = true;
            this.rb_CriticalRed.Text = "Red";
            this.rb_CriticalRed.UseVisualStyleBackColor = true;

            this.groupBox7.Controls.Add(this.rb_CriticalBoth);
            this.groupBox7.Controls.Add(this.rb_CriticalResultOnly);
            this.groupBox7.Controls.Add(this.rb_CriticalFlagOnly);
            this.groupBox7.Location = new System.Drawing.Point(6, 115);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(109, 76);
            this.groupBox7.TabIndex = 8;
            this.groupBox7.TabStop = false;

            this.rb_CriticalBoth.AutoSize = true;
            this.rb_CriticalBoth.Location = new System.Drawing.Point(12, 51);
            this.rb_CriticalBoth.Name = "rb_CriticalBoth";
            this.rb_CriticalBoth.Size = new System.Drawing.Size(47, 17);
            this.rb_CriticalBoth.TabIndex = 7;
            this.rb_CriticalBoth.TabStop = true;
            this.rb_CriticalBoth.Text = "Both";
            this.rb_CriticalBoth.UseVisualStyleBackColor = true;

            this.rb_CriticalResultOnly.AutoSize = true;
            this.rb_CriticalResultOnly.Location = new System.Drawing.Point(12, 31);
            this.rb_CriticalResultOnly.Name = "rb_CriticalResultOnly";
            this.rb_CriticalResultOnly.Size = new System.Drawing.Size(79, 17);
            this.rb_CriticalResultOnly.TabIndex = 6;
            this.rb_CriticalResultOnly.TabStop = true;
            this.rb_CriticalResultOnly.Text = "Result Only";
            this.rb_CriticalResultOnly.UseVisualStyleBackColor = true;

            this.rb_CriticalFlagOnly.AutoSize = true;
            this.rb_CriticalFlagOnly.Location = new System.Drawing.Point(12, 11);
            this.rb_CriticalFlagOnly.Name = "rb_CriticalFlagOnly";
            this.rb_CriticalFlagOnly.Size = new System.Drawing.Size(69, 17);
            this.rb_CriticalFlagOnly.TabIndex = 5;
            this.rb_CriticalFlagOnly.TabStop = true;
            this.rb_CriticalFlagOnly.Text = "Flag Only";
            this.rb_CriticalFlagOnly.UseVisualStyleBackColor = true;

            this.ckb_CriticalItalic.AutoSize = true;
            this.ckb_CriticalItalic.Location = new System.Drawing.Point(67, 20);
            this.ckb_CriticalItalic.Name = "ckb_CriticalItalic";
            this.ckb_CriticalItalic.Size = new System.Drawing.Size(48, 17);
            this.ckb_CriticalItalic.TabIndex = 2;
            this.ckb_CriticalItalic.Text = "Italic";
            this.ckb_CriticalItalic.UseVisualStyleBackColor = true;

            this.ckb_CriticalBold.AutoSize = true;
            this.ckb_CriticalBold.Location = new System.Drawing.Point(6, 20);
            this.ckb_CriticalBold.Name = "ckb_CriticalBold";
            this.ckb_CriticalBold.Size = new System.Drawing.Size(47, 17);
            this.ckb_CriticalBold.TabIndex = 1;
            this.ckb_CriticalBold.Text = "Bold";
            this.ckb_CriticalBold.UseVisualStyleBackColor = true;

            this.ckb_TestSampleType.AutoSize = true;
            this.ckb_TestSampleType.Location = new System.Drawing.Point(22, 115);
            this.ckb_TestSampleType.Name = "ckb_TestSampleType";
            this.ckb_TestSampleType.Size = new System.Drawing.Size(158, 17);
            this.ckb_TestSampleType.TabIndex = 6;
            this.ckb_TestSampleType.Text = "Print Sample Type with Test";
            this.ckb_TestSampleType.UseVisualStyleBackColor = true;

            this.groupBox1.Controls.Add(this.rb_intcomResultValue);
            this.groupBox1.Controls.Add(this.rb_intcomResult);
            this.groupBox1.Controls.Add(this.rb_intcomTest);
            this.groupBox1.Location = new System.Drawing.Point(22, 180);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(198, 106);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Print interpertative comments under";

            this.rb_intcomResultValue.AutoSize = true;
            this.rb_intcomResultValue.Checked = true;
            this.rb_intcomResultValue.Location = new System.Drawing.Point(17, 64);
            this.rb_intcomResultValue.Name = "rb_intcomResultValue";
            this.rb_intcomResultValue.Size = new System.Drawing.Size(85, 17);
            this.rb_intcomResultValue.TabIndex = 2;
            this.rb_intcomResultValue.TabStop = true;
            this.rb_intcomResultValue.Text = "Result Value";
            this.rb_intcomResultValue.UseVisualStyleBackColor = true;

            this.rb_intcomResult.AutoSize = true;
            this.rb_intcomResult.Location = new System.Drawing.Point(17, 41);
            this.rb_intcomResult.Name = "rb_intcomResult";
            this.rb_intcomResult.Size = new System.Drawing.Size(86, 17);
            this.rb_intcomResult.TabIndex = 1;
            this.rb_intcomResult.Text = "Result Name";
            this.rb_intcomResult.UseVisualStyleBackColor = true;

            this.rb_intcomTest.AutoSize = true;
            this.rb_intcomTest.Location = new System.Drawing.Point(17, 19);
            this.rb_intcomTest.Name = "rb_intcomTest";
            this.rb_intcomTest.Size = new System.Drawing.Size(46, 17);
            this.rb_intcomTest.TabIndex = 0;
            this.rb_intcomTest.Text = "Test";
            this.rb_intcomTest.UseVisualStyleBackColor = true;

            this.ckb_Shading.AutoSize = true;
            this.ckb_Shading.Location = new System.Drawing.Point(22, 161);
            this.ckb_Shading.Name = "ckb_Shading";
            this.ckb_Shading.Size = new System.Drawing.Size(110, 17);
            this.ckb_Shading.TabIndex = 4;
            this.ckb_Shading.Text = "Use Line Shading";
            this.ckb_Shading.UseVisualStyleBackColor = true;

            this.ckb_VerifiedDT.AutoSize = true;
            this.ckb_VerifiedDT.Location = new System.Drawing.Point(22, 138);
            this.ckb_VerifiedDT.Name = "ckb_VerifiedDT";
            this.ckb_VerifiedDT.Size = new System.Drawing.Size(185, 17);
            this.ckb_VerifiedDT.TabIndex = 3;
            this.ckb_VerifiedDT.Text = "Print Verified Date/Time with Test";
            this.ckb_VerifiedDT.UseVisualStyleBackColor = true;

            this.rb_None.AutoSize = true;
            this.rb_None.Location = new System.Drawing.Point(22, 65);
            this.rb_None.Name = "rb_None";
            this.rb_None.Size = new System.Drawing.Size(162, 17);
            this.rb_None.TabIndex = 2;
            this.rb_None.TabStop = true;
            this.rb_None.Text = "Do Not Print Accepting Tech";
            this.rb_None.UseVisualStyleBackColor = true;

            this.rb_Test.AutoSize = true;
            this.rb_Test.Location = new System.Drawing.Point(22, 42);
            this.rb_Test.Name = "rb_Test";
            this.rb_Test.Size = new System.Drawing.Size(464, 17);
            this.rb_Test.TabIndex = 1;
            this.rb_Test.TabStop = true;
            this.rb_Test.Text = "Print Accepting Tech with Test only (only applies when all results accepted by the same tech)";
            this.rb_Test.UseVisualStyleBackColor = true;

            this.rb_All.AutoSize = true;
            this.rb_All.Location = new System.Drawing.Point(22, 19);
            this.rb_All.Name = "rb_All";
            this.rb_All.Size = new System.Drawing.Size(198, 17);
            this.rb_All.TabIndex = 0;
            this.rb_All.TabStop = true;
            this.rb_All.Text = "Print Accepting Tech with all Results";
            this.rb_All.UseVisualStyleBackColor = true;

            //
            // tab_Footers (Header/Footer Text)
            //
            this.tab_Footers.Controls.Add(this.gb_SignatureFooter);
            this.tab_Footers.Controls.Add(this.gb_ThresholdFooter);
            this.tab_Footers.Controls.Add(this.gb_BaseFooter);
            this.tab_Footers.Location = new System.Drawing.Point(4, 22);
            this.tab_Footers.Name = "tab_Footers";
            this.tab_Footers.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Footers.Size = new System.Drawing.Size(955, 538);
            this.tab_Footers.TabIndex = 3;
            this.tab_Footers.Text = "Header/Footer Text";
            this.tab_Footers.UseVisualStyleBackColor = true;

            // gb_SignatureFooter (Signature Footer) - Header Footer 3
            this.gb_SignatureFooter.Controls.Add(this.label106);
            this.gb_SignatureFooter.Controls.Add(this.cb_HF3Font);
            this.gb_SignatureFooter.Controls.Add(this.label107);
            this.gb_SignatureFooter.Controls.Add(this.cb_HF3FontSize);
            this.gb_SignatureFooter.Controls.Add(this.tb_SignatureFooter);
            this.gb_SignatureFooter.Location = new System.Drawing.Point(6, 366);
            this.gb_SignatureFooter.Name = "gb_SignatureFooter";
            this.gb_SignatureFooter.Size = new System.Drawing.Size(926, 155);
            this.gb_SignatureFooter.TabIndex = 4;
            this.gb_SignatureFooter.TabStop = false;
            this.gb_SignatureFooter.Text = "Header Footer 3";

            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(314, 113);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(51, 13);
            this.label106.TabIndex = 15;
            this.label106.Text = "Font Size";

            this.cb_HF3Font.FormattingEnabled = true;
            this.cb_HF3Font.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_HF3Font.Location = new System.Drawing.Point(86, 108);
            this.cb_HF3Font.Name = "cb_HF3Font";
            this.cb_HF3Font.Size = new System.Drawing.Size(172, 21);
            this.cb_HF3Font.TabIndex = 14;

            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(52, 113);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(28, 13);
            this.label107.TabIndex = 13;
            this.label107.Text = "Font";

            this.cb_HF3FontSize.FormattingEnabled = true;
            this.cb_HF3FontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.cb_HF3FontSize.Location = new System.Drawing.Point(371, 108);
            this.cb_HF3FontSize.Name = "cb_HF3FontSize";
            this.cb_HF3FontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_HF3FontSize.TabIndex = 12;

            this.tb_SignatureFooter.Location = new System.Drawing.Point(9, 19);
            this.tb_SignatureFooter.Multiline = true;
            this.tb_SignatureFooter.Name = "tb_SignatureFooter";
            this.tb_SignatureFooter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_SignatureFooter.Size = new System.Drawing.Size(891, 83);
            this.tb_SignatureFooter.TabIndex = 0;

            // gb_ThresholdFooter (Threshold Footer) - Header Footer 2
            this.gb_ThresholdFooter.Controls.Add(this.label104);
            this.gb_ThresholdFooter.Controls.Add(this.cb_HF2Font);
            this.gb_ThresholdFooter.Controls.Add(this.label105);
            this.gb_ThresholdFooter.Controls.Add(this.cb_HF2FontSize);
            this.gb_ThresholdFooter.Controls.Add(this.tb_ThresholdFooter);
            this.gb_ThresholdFooter.Location = new System.Drawing.Point(6, 187);
            this.gb_ThresholdFooter.Name = "gb_ThresholdFooter";
            this.gb_ThresholdFooter.Size = new System.Drawing.Size(926, 158);
            this.gb_ThresholdFooter.TabIndex = 2;
            this.gb_ThresholdFooter.TabStop = false;
            this.gb_ThresholdFooter.Text = "Header Footer 2";

            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(314, 117);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(51, 13);
            this.label104.TabIndex = 15;
            this.label104.Text = "Font Size";

            this.cb_HF2Font.FormattingEnabled = true;
            this.cb_HF2Font.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_HF2Font.Location = new System.Drawing.Point(86, 112);
            this.cb_HF2Font.Name = "cb_HF2Font";
            this.cb_HF2Font.Size = new System.Drawing.Size(172, 21);
            this.cb_HF2Font.TabIndex = 14;

            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(52, 117);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(28, 13);
            this.label105.TabIndex = 13;
            this.label105.Text = "Font";

            this.cb_HF2FontSize.FormattingEnabled = true;
            this.cb_HF2FontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.cb_HF2FontSize.Location = new System.Drawing.Point(371, 112);
            this.cb_HF2FontSize.Name = "cb_HF2FontSize";
            this.cb_HF2FontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_HF2FontSize.TabIndex = 12;

            this.tb_ThresholdFooter.Location = new System.Drawing.Point(9, 19);
            this.tb_ThresholdFooter.Multiline = true;
            this.tb_ThresholdFooter.Name = "tb_ThresholdFooter";
            this.tb_ThresholdFooter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_ThresholdFooter.Size = new System.Drawing.Size(890, 83);
            this.tb_ThresholdFooter.TabIndex = 0;

            // gb_BaseFooter (Base Footer) - Header Footer 1
            this.gb_BaseFooter.Controls.Add(this.label103);
            this.gb_BaseFooter.Controls.Add(this.cb_HF1Font);
            this.gb_BaseFooter.Controls.Add(this.label102);
            this.gb_BaseFooter.Controls.Add(this.cb_HF1FontSize);
            this.gb_BaseFooter.Controls.Add(this.tb_BaseFooter);
            this.gb_BaseFooter.Location = new System.Drawing.Point(7, 10);
            this.gb_BaseFooter.Name = "gb_BaseFooter";
            this.gb_BaseFooter.Size = new System.Drawing.Size(926, 158);
            this.gb_BaseFooter.TabIndex = 1;
            this.gb_BaseFooter.TabStop = false;
            this.gb_BaseFooter.Text = "Header Footer 1";

            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(313, 113);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(51, 13);
            this.label103.TabIndex = 11;
            this.label103.Text = "Font Size";

            this.cb_HF1Font.FormattingEnabled = true;
            this.cb_HF1Font.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_HF1Font.Location = new System.Drawing.Point(85, 108);
            this.cb_HF1Font.Name = "cb_HF1Font";
            this.cb_HF1Font.Size = new System.Drawing.Size(172, 21);
            this.cb_HF1Font.TabIndex = 10;

            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(51, 113);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(28, 13);
            this.label102.TabIndex = 9;
            this.label102.Text = "Font";

            this.cb_HF1FontSize.FormattingEnabled = true;
            this.cb_HF1FontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.cb_HF1FontSize.Location = new System.Drawing.Point(370, 108);
            this.cb_HF1FontSize.Name = "cb_HF1FontSize";
            this.cb_HF1FontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_HF1FontSize.TabIndex = 8;

            this.tb_BaseFooter.Location = new System.Drawing.Point(9, 19);
            this.tb_BaseFooter.Multiline = true;
            this.tb_BaseFooter.Name = "tb_BaseFooter";
            this.tb_BaseFooter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_BaseFooter.Size = new System.Drawing.Size(890, 83);
            this.tb_BaseFooter.TabIndex = 0;
            // ==================================================================
            // tab_PMSummary
            // ==================================================================

            this.tab_PMSummary.Controls.Add(this.gb_SpecimenValidity);
            this.tab_PMSummary.Controls.Add(this.gb_Header);
            this.tab_PMSummary.Controls.Add(this.gb_NotReported);
            this.tab_PMSummary.Controls.Add(this.gb_Present);
            this.tab_PMSummary.Controls.Add(this.gb_NotConsistent);
            this.tab_PMSummary.Controls.Add(this.gb_Consistent);
            this.tab_PMSummary.Controls.Add(this.gb_Prescribed);
            this.tab_PMSummary.Location = new System.Drawing.Point(4, 22);
            this.tab_PMSummary.Name = "tab_PMSummary";
            this.tab_PMSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tab_PMSummary.Size = new System.Drawing.Size(955, 538);
            this.tab_PMSummary.TabIndex = 4;
            this.tab_PMSummary.Text = "PM Summary";
            this.tab_PMSummary.UseVisualStyleBackColor = true;

            // gb_SpecimenValidity
            this.gb_SpecimenValidity.Controls.Add(this.label50);
            this.gb_SpecimenValidity.Controls.Add(this.btn_SpecimenValidityForeground);
            this.gb_SpecimenValidity.Controls.Add(this.btn_SpecimenValidityBackground);
            this.gb_SpecimenValidity.Controls.Add(this.tb_SpecimenValidity);
            this.gb_SpecimenValidity.Controls.Add(this.label55);
            this.gb_SpecimenValidity.Location = new System.Drawing.Point(2, 465);
            this.gb_SpecimenValidity.Name = "gb_SpecimenValidity";
            this.gb_SpecimenValidity.Size = new System.Drawing.Size(942, 70);
            this.gb_SpecimenValidity.TabIndex = 6;
            this.gb_SpecimenValidity.TabStop = false;
            this.gb_SpecimenValidity.Text = "Specimen Validity";

            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(8, 50);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(36, 13);
            this.label50.TabIndex = 12;
            this.label50.Text = "Colors";

            this.btn_SpecimenValidityForeground.Location = new System.Drawing.Point(150, 45);
            this.btn_SpecimenValidityForeground.Name = "btn_SpecimenValidityForeground";
            this.btn_SpecimenValidityForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_SpecimenValidityForeground.TabIndex = 11;
            this.btn_SpecimenValidityForeground.Text = "Foreground";
            this.btn_SpecimenValidityForeground.UseVisualStyleBackColor = true;
            this.btn_SpecimenValidityForeground.Click += new System.EventHandler(this.btn_SpecimenValidityForeground_Click);

            this.btn_SpecimenValidityBackground.Location = new System.Drawing.Point(50, 45);
            this.btn_SpecimenValidityBackground.Name = "btn_SpecimenValidityBackground";
            this.btn_SpecimenValidityBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_SpecimenValidityBackground.TabIndex = 10;
            this.btn_SpecimenValidityBackground.Tag = "prescribed";
            this.btn_SpecimenValidityBackground.Text = "Background";
            this.btn_SpecimenValidityBackground.UseVisualStyleBackColor = true;
            this.btn_SpecimenValidityBackground.Click += new System.EventHandler(this.btn_SpecimenValidityBackground_Click);

            this.tb_SpecimenValidity.Location = new System.Drawing.Point(50, 19);
            this.tb_SpecimenValidity.Name = "tb_SpecimenValidity";
            this.tb_SpecimenValidity.Size = new System.Drawing.Size(885, 20);
            this.tb_SpecimenValidity.TabIndex = 9;
            this.tb_SpecimenValidity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(16, 22);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(28, 13);
            this.label55.TabIndex = 8;
            this.label55.Text = "Text";

            // gb_Header
            this.gb_Header.Controls.Add(this.label48);
            this.gb_Header.Controls.Add(this.label47);
            this.gb_Header.Controls.Add(this.tb_SampleInformation);
            this.gb_Header.Controls.Add(this.tb_RequesterInformation);
            this.gb_Header.Controls.Add(this.tb_PatientInformation);
            this.gb_Header.Controls.Add(this.label42);
            this.gb_Header.Controls.Add(this.label40);
            this.gb_Header.Controls.Add(this.btn_HeaderForeground);
            this.gb_Header.Controls.Add(this.btn_HeaderBackground);
            this.gb_Header.Location = new System.Drawing.Point(3, 7);
            this.gb_Header.Name = "gb_Header";
            this.gb_Header.Size = new System.Drawing.Size(943, 86);
            this.gb_Header.TabIndex = 5;
            this.gb_Header.TabStop = false;
            this.gb_Header.Text = "Header";

            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(52, 65);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(97, 13);
            this.label48.TabIndex = 16;
            this.label48.Text = "Sample Information";

            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(38, 39);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(111, 13);
            this.label47.TabIndex = 15;
            this.label47.Text = "Requester Information";

            this.tb_SampleInformation.Location = new System.Drawing.Point(160, 62);
            this.tb_SampleInformation.Name = "tb_SampleInformation";
            this.tb_SampleInformation.Size = new System.Drawing.Size(305, 20);
            this.tb_SampleInformation.TabIndex = 14;

            this.tb_RequesterInformation.Location = new System.Drawing.Point(160, 36);
            this.tb_RequesterInformation.Name = "tb_RequesterInformation";
            this.tb_RequesterInformation.Size = new System.Drawing.Size(305, 20);
            this.tb_RequesterInformation.TabIndex = 13;

            this.tb_PatientInformation.Location = new System.Drawing.Point(160, 10);
            this.tb_PatientInformation.Name = "tb_PatientInformation";
            this.tb_PatientInformation.Size = new System.Drawing.Size(305, 20);
            this.tb_PatientInformation.TabIndex = 12;

            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(54, 13);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(95, 13);
            this.label42.TabIndex = 11;
            this.label42.Text = "Patient Information";

            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(514, 44);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(36, 13);
            this.label40.TabIndex = 10;
            this.label40.Text = "Colors";

            this.btn_HeaderForeground.Location = new System.Drawing.Point(656, 39);
            this.btn_HeaderForeground.Name = "btn_HeaderForeground";
            this.btn_HeaderForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_HeaderForeground.TabIndex = 9;
            this.btn_HeaderForeground.Text = "Foreground";
            this.btn_HeaderForeground.UseVisualStyleBackColor = true;
            this.btn_HeaderForeground.Click += new System.EventHandler(this.btn_HeaderForeground_Click);

            this.btn_HeaderBackground.Location = new System.Drawing.Point(556, 39);
            this.btn_HeaderBackground.Name = "btn_HeaderBackground";
            this.btn_HeaderBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_HeaderBackground.TabIndex = 8;
            this.btn_HeaderBackground.Text = "Background";
            this.btn_HeaderBackground.UseVisualStyleBackColor = true;
            this.btn_HeaderBackground.Click += new System.EventHandler(this.btn_HeaderBackground_Click);

            // gb_NotReported
            this.gb_NotReported.Controls.Add(this.label30);
            this.gb_NotReported.Controls.Add(this.btn_NotReportedForeground);
            this.gb_NotReported.Controls.Add(this.btn_NotReportedBackground);
            this.gb_NotReported.Controls.Add(this.tb_NotReorted);
            this.gb_NotReported.Controls.Add(this.label39);
            this.gb_NotReported.Location = new System.Drawing.Point(3, 388);
            this.gb_NotReported.Name = "gb_NotReported";
            this.gb_NotReported.Size = new System.Drawing.Size(943, 71);
            this.gb_NotReported.TabIndex = 4;
            this.gb_NotReported.TabStop = false;
            this.gb_NotReported.Text = "Not Reported";

            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 50);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(36, 13);
            this.label30.TabIndex = 12;
            this.label30.Text = "Colors";

            this.btn_NotReportedForeground.Location = new System.Drawing.Point(150, 45);
            this.btn_NotReportedForeground.Name = "btn_NotReportedForeground";
            this.btn_NotReportedForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_NotReportedForeground.TabIndex = 11;
            this.btn_NotReportedForeground.Text = "Foreground";
            this.btn_NotReportedForeground.UseVisualStyleBackColor = true;
            this.btn_NotReportedForeground.Click += new System.EventHandler(this.btn_NotReportedForeground_Click);

            this.btn_NotReportedBackground.Location = new System.Drawing.Point(50, 45);
            this.btn_NotReportedBackground.Name = "btn_NotReportedBackground";
            this.btn_NotReportedBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_NotReportedBackground.TabIndex = 10;
            this.btn_NotReportedBackground.Tag = "notreported";
            this.btn_NotReportedBackground.Text = "Background";
            this.btn_NotReportedBackground.UseVisualStyleBackColor = true;
            this.btn_NotReportedBackground.Click += new System.EventHandler(this.btn_NotReportedBackground_Click);

            this.tb_NotReorted.Location = new System.Drawing.Point(50, 19);
            this.tb_NotReorted.Name = "tb_NotReorted";
            this.tb_NotReorted.Size = new System.Drawing.Size(885, 20);
            this.tb_NotReorted.TabIndex = 9;
            this.tb_NotReorted.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(16, 22);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(28, 13);
            this.label39.TabIndex = 8;
            this.label39.Text = "Text";

            // gb_Present
            this.gb_Present.Controls.Add(this.label26);
            this.gb_Present.Controls.Add(this.btn_PresentForeground);
            this.gb_Present.Controls.Add(this.btn_PresentBackground);
            this.gb_Present.Controls.Add(this.tb_Present);
            this.gb_Present.Controls.Add(this.label29);
            this.gb_Present.Location = new System.Drawing.Point(3, 318);
            this.gb_Present.Name = "gb_Present";
            this.gb_Present.Size = new System.Drawing.Size(943, 70);
            this.gb_Present.TabIndex = 3;
            this.gb_Present.TabStop = false;
            this.gb_Present.Text = "Present";

            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 50);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(36, 13);
            this.label26.TabIndex = 12;
            this.label26.Text = "Colors";

            this.btn_PresentForeground.Location = new System.Drawing.Point(150, 45);
            this.btn_PresentForeground.Name = "btn_PresentForeground";
            this.btn_PresentForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_PresentForeground.TabIndex = 11;
            this.btn_PresentForeground.Text = "Foreground";
            this.btn_PresentForeground.UseVisualStyleBackColor = true;
            this.btn_PresentForeground.Click += new System.EventHandler(this.btn_PresentForeground_Click);

            this.btn_PresentBackground.Location = new System.Drawing.Point(50, 45);
            this.btn_PresentBackground.Name = "btn_PresentBackground";
            this.btn_PresentBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_PresentBackground.TabIndex = 10;
            this.btn_PresentBackground.Tag = "present";
            this.btn_PresentBackground.Text = "Background";
            this.btn_PresentBackground.UseVisualStyleBackColor = true;
            this.btn_PresentBackground.Click += new System.EventHandler(this.btn_PresentBackground_Click);

            this.tb_Present.Location = new System.Drawing.Point(50, 19);
            this.tb_Present.Name = "tb_Present";
            this.tb_Present.Size = new System.Drawing.Size(885, 20);
            this.tb_Present.TabIndex = 9;
            this.tb_Present.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(16, 22);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(28, 13);
            this.label29.TabIndex = 8;
            this.label29.Text = "Text";

            // gb_NotConsistent
            this.gb_NotConsistent.Controls.Add(this.label20);
            this.gb_NotConsistent.Controls.Add(this.btn_NotConsistentForeground);
            this.gb_NotConsistent.Controls.Add(this.btn_NotConsistentBackground);
            this.gb_NotConsistent.Controls.Add(this.tb_NotConsistent);
            this.gb_NotConsistent.Controls.Add(this.label21);
            this.gb_NotConsistent.Location = new System.Drawing.Point(3, 243);
            this.gb_NotConsistent.Name = "gb_NotConsistent";
            this.gb_NotConsistent.Size = new System.Drawing.Size(943, 75);
            this.gb_NotConsistent.TabIndex = 2;
            this.gb_NotConsistent.TabStop = false;
            this.gb_NotConsistent.Text = "Not Consistent";

            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 54);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(36, 13);
            this.label20.TabIndex = 12;
            this.label20.Text = "Colors";

            this.btn_NotConsistentForeground.Location = new System.Drawing.Point(150, 49);
            this.btn_NotConsistentForeground.Name = "btn_NotConsistentForeground";
            this.btn_NotConsistentForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_NotConsistentForeground.TabIndex = 11;
            this.btn_NotConsistentForeground.Text = "Foreground";
            this.btn_NotConsistentForeground.UseVisualStyleBackColor = true;
            this.btn_NotConsistentForeground.Click += new System.EventHandler(this.btn_NotConsistentForeground_Click);

            this.btn_NotConsistentBackground.Location = new System.Drawing.Point(50, 49);
            this.btn_NotConsistentBackground.Name = "btn_NotConsistentBackground";
            this.btn_NotConsistentBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_NotConsistentBackground.TabIndex = 10;
            this.btn_NotConsistentBackground.Tag = "notconsistent";
            this.btn_NotConsistentBackground.Text = "Background";
            this.btn_NotConsistentBackground.UseVisualStyleBackColor = true;
            this.btn_NotConsistentBackground.Click += new System.EventHandler(this.btn_NotConsistentBackground_Click);

            this.tb_NotConsistent.Location = new System.Drawing.Point(50, 23);
            this.tb_NotConsistent.Name = "tb_NotConsistent";
            this.tb_NotConsistent.Size = new System.Drawing.Size(885, 20);
            this.tb_NotConsistent.TabIndex = 9;
            this.tb_NotConsistent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(16, 26);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(28, 13);
            this.label21.TabIndex = 8;
            this.label21.Text = "Text";

            // gb_Consistent
            this.gb_Consistent.Controls.Add(this.label22);
            this.gb_Consistent.Controls.Add(this.btn_ConsistentForeground);
            this.gb_Consistent.Controls.Add(this.btn_ConsistentBackground);
            this.gb_Consistent.Controls.Add(this.tb_Consistent);
            this.gb_Consistent.Controls.Add(this.label24);
            this.gb_Consistent.Location = new System.Drawing.Point(2, 171);
            this.gb_Consistent.Name = "gb_Consistent";
            this.gb_Consistent.Size = new System.Drawing.Size(943, 72);
            this.gb_Consistent.TabIndex = 1;
            this.gb_Consistent.TabStop = false;
            this.gb_Consistent.Text = "Consistent";

            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 50);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(36, 13);
            this.label22.TabIndex = 12;
            this.label22.Text = "Colors";

            this.btn_ConsistentForeground.Location = new System.Drawing.Point(150, 45);
            this.btn_ConsistentForeground.Name = "btn_ConsistentForeground";
            this.btn_ConsistentForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_ConsistentForeground.TabIndex = 11;
            this.btn_ConsistentForeground.Text = "Foreground";
            this.btn_ConsistentForeground.UseVisualStyleBackColor = true;
            this.btn_ConsistentForeground.Click += new System.EventHandler(this.btn_ConsistentForeground_Click);

            this.btn_ConsistentBackground.Location = new System.Drawing.Point(50, 45);
            this.btn_ConsistentBackground.Name = "btn_ConsistentBackground";
            this.btn_ConsistentBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_ConsistentBackground.TabIndex = 10;
            this.btn_ConsistentBackground.Tag = "consistent";
            this.btn_ConsistentBackground.Text = "Background";
            this.btn_ConsistentBackground.UseVisualStyleBackColor = true;
            this.btn_ConsistentBackground.Click += new System.EventHandler(this.btn_ConsistentBackground_Click);

            this.tb_Consistent.Location = new System.Drawing.Point(50, 19);
            this.tb_Consistent.Name = "tb_Consistent";
            this.tb_Consistent.Size = new System.Drawing.Size(885, 20);
            this.tb_Consistent.TabIndex = 9;
            this.tb_Consistent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(16, 22);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(28, 13);
            this.label24.TabIndex = 8;
            this.label24.Text = "Text";

            // gb_Prescribed
            this.gb_Prescribed.Controls.Add(this.label18);
            this.gb_Prescribed.Controls.Add(this.btn_PrescribedForeground);
            this.gb_Prescribed.Controls.Add(this.btn_PrescribedBackground);
            this.gb_Prescribed.Controls.Add(this.tb_Prescribed);
            this.gb_Prescribed.Controls.Add(this.label19);
            this.gb_Prescribed.Location = new System.Drawing.Point(3, 94);
            this.gb_Prescribed.Name = "gb_Prescribed";
            this.gb_Prescribed.Size = new System.Drawing.Size(943, 76);
            this.gb_Prescribed.TabIndex = 0;
            this.gb_Prescribed.TabStop = false;
            this.gb_Prescribed.Text = "Prescribed";

            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(10, 55);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 13);
            this.label18.TabIndex = 7;
            this.label18.Text = "Colors";

            this.btn_PrescribedForeground.Location = new System.Drawing.Point(152, 50);
            this.btn_PrescribedForeground.Name = "btn_PrescribedForeground";
            this.btn_PrescribedForeground.Size = new System.Drawing.Size(75, 23);
            this.btn_PrescribedForeground.TabIndex = 5;
            this.btn_PrescribedForeground.Text = "Foreground";
            this.btn_PrescribedForeground.UseVisualStyleBackColor = true;
            this.btn_PrescribedForeground.Click += new System.EventHandler(this.btn_PrescribedForeground_Click);

            this.btn_PrescribedBackground.Location = new System.Drawing.Point(52, 50);
            this.btn_PrescribedBackground.Name = "btn_PrescribedBackground";
            this.btn_PrescribedBackground.Size = new System.Drawing.Size(75, 23);
            this.btn_PrescribedBackground.TabIndex = 4;
            this.btn_PrescribedBackground.Tag = "prescribed";
            this.btn_PrescribedBackground.Text = "Background";
            this.btn_PrescribedBackground.UseVisualStyleBackColor = true;
            this.btn_PrescribedBackground.Click += new System.EventHandler(this.btn_PrescribedBackground_Click);

            this.tb_Prescribed.Location = new System.Drawing.Point(52, 24);
            this.tb_Prescribed.Name = "tb_Prescribed";
            this.tb_Prescribed.Size = new System.Drawing.Size(885, 20);
            this.tb_Prescribed.TabIndex = 3;
            this.tb_Prescribed.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(18, 27);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(28, 13);
            this.label19.TabIndex = 1;
            this.label19.Text = "Text";
            // ==================================================================
            // tab_PMScreen
            // ==================================================================

            this.tab_PMScreen.Controls.Add(this.groupBox40);
            this.tab_PMScreen.Controls.Add(this.groupBox36);
            this.tab_PMScreen.Controls.Add(this.groupBox35);
            this.tab_PMScreen.Controls.Add(this.groupBox34);
            this.tab_PMScreen.Location = new System.Drawing.Point(4, 22);
            this.tab_PMScreen.Name = "tab_PMScreen";
            this.tab_PMScreen.Padding = new System.Windows.Forms.Padding(3);
            this.tab_PMScreen.Size = new System.Drawing.Size(955, 538);
            this.tab_PMScreen.TabIndex = 5;
            this.tab_PMScreen.Text = "Screen";
            this.tab_PMScreen.UseVisualStyleBackColor = true;

            // groupBox40 (Detail Report Result Types)
            this.groupBox40.Controls.Add(this.tb_ConfirmationType);
            this.groupBox40.Controls.Add(this.label77);
            this.groupBox40.Controls.Add(this.tb_ScreenType);
            this.groupBox40.Controls.Add(this.label76);
            this.groupBox40.Location = new System.Drawing.Point(7, 264);
            this.groupBox40.Name = "groupBox40";
            this.groupBox40.Size = new System.Drawing.Size(940, 107);
            this.groupBox40.TabIndex = 9;
            this.groupBox40.TabStop = false;
            this.groupBox40.Text = "Detail Report Result Types";

            this.tb_ConfirmationType.Location = new System.Drawing.Point(222, 54);
            this.tb_ConfirmationType.Name = "tb_ConfirmationType";
            this.tb_ConfirmationType.Size = new System.Drawing.Size(100, 20);
            this.tb_ConfirmationType.TabIndex = 3;

            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(17, 57);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(199, 13);
            this.label77.TabIndex = 2;
            this.label77.Text = "For Confirmation result type use the Text:";

            this.tb_ScreenType.Location = new System.Drawing.Point(222, 28);
            this.tb_ScreenType.MaxLength = 12;
            this.tb_ScreenType.Name = "tb_ScreenType";
            this.tb_ScreenType.Size = new System.Drawing.Size(100, 20);
            this.tb_ScreenType.TabIndex = 1;
        }
    }
}
