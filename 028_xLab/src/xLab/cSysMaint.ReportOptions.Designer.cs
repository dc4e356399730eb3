namespace xLab
{
    partial class cSysMaint
    {
        #region Component Designer generated code

        private void InitializeComponentPart2()
        {
            // 
            // fg_Clients
            // 
            this.fg_Clients.Location = new System.Drawing.Point(22, 67);
            this.fg_Clients.Name = "fg_Clients";
            this.fg_Clients.Rows.DefaultSize = 19;
            this.fg_Clients.Size = new System.Drawing.Size(469, 389);
            this.fg_Clients.TabIndex = 0;
            // 
            // tab_ReportOptions
            // 
            this.tab_ReportOptions.Controls.Add(this.tabControlReport);
            this.tab_ReportOptions.Location = new System.Drawing.Point(4, 22);
            this.tab_ReportOptions.Name = "tab_ReportOptions";
            this.tab_ReportOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ReportOptions.Size = new System.Drawing.Size(975, 576);
            this.tab_ReportOptions.TabIndex = 5;
            this.tab_ReportOptions.Text = "Report Options";
            this.tab_ReportOptions.UseVisualStyleBackColor = true;
            // 
            // tabControlReport
            // 
            this.tabControlReport.Controls.Add(this.ntb_DrugScreen);
            this.tabControlReport.Controls.Add(this.tab_Header);
            this.tabControlReport.Controls.Add(this.tab_Results);
            this.tabControlReport.Controls.Add(this.tab_Footers);
            this.tabControlReport.Controls.Add(this.tab_PMSummary);
            this.tabControlReport.Controls.Add(this.tab_PMScreen);
            this.tabControlReport.Controls.Add(this.tab_Sample);
            this.tabControlReport.Location = new System.Drawing.Point(6, 6);
            this.tabControlReport.Name = "tabControlReport";
            this.tabControlReport.SelectedIndex = 0;
            this.tabControlReport.Size = new System.Drawing.Size(963, 564);
            this.tabControlReport.TabIndex = 0;
            // 
            // ntb_DrugScreen
            // 
            this.ntb_DrugScreen.Controls.Add(this.gb_PainManagement);
            this.ntb_DrugScreen.Location = new System.Drawing.Point(4, 22);
            this.ntb_DrugScreen.Name = "ntb_DrugScreen";
            this.ntb_DrugScreen.Padding = new System.Windows.Forms.Padding(3);
            this.ntb_DrugScreen.Size = new System.Drawing.Size(955, 538);
            this.ntb_DrugScreen.TabIndex = 0;
            this.ntb_DrugScreen.Text = "Report Type";
            this.ntb_DrugScreen.UseVisualStyleBackColor = true;
            // 
            // gb_PainManagement
            // 
            this.gb_PainManagement.Controls.Add(this.groupBox54);
            this.gb_PainManagement.Controls.Add(this.gb_PMcum);
            this.gb_PainManagement.Controls.Add(this.gb_PMsummary);
            this.gb_PainManagement.Controls.Add(this.groupBox13);
            this.gb_PainManagement.Controls.Add(this.groupBox3);
            this.gb_PainManagement.Controls.Add(this.rb_PM_LegacySample);
            this.gb_PainManagement.Controls.Add(this.lbl_PM_LegacyView);
            this.gb_PainManagement.Controls.Add(this.rb_PM_LegacyScreen);
            this.gb_PainManagement.Controls.Add(this.lbl_PM_LegacyScreenView);
            this.gb_PainManagement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_PainManagement.Location = new System.Drawing.Point(6, 14);
            this.gb_PainManagement.Name = "gb_PainManagement";
            this.gb_PainManagement.Size = new System.Drawing.Size(923, 521);
            this.gb_PainManagement.TabIndex = 8;
            this.gb_PainManagement.TabStop = false;
            this.gb_PainManagement.Text = "Pain Managment Reports";
            // 
            // groupBox54
            // 
            this.groupBox54.Controls.Add(this.label95);
            this.groupBox54.Controls.Add(this.rb_NoTrend);
            this.groupBox54.Controls.Add(this.rb_Last7);
            this.groupBox54.Controls.Add(this.rb_Last5);
            this.groupBox54.Controls.Add(this.label92);
            this.groupBox54.Controls.Add(this.ntb_PatientCumulative);
            this.groupBox54.Location = new System.Drawing.Point(657, 22);
            this.groupBox54.Name = "groupBox54";
            this.groupBox54.Size = new System.Drawing.Size(260, 120);
            this.groupBox54.TabIndex = 19;
            this.groupBox54.TabStop = false;
            this.groupBox54.Text = "Patient Cumulative (Trend)";
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label95.ForeColor = System.Drawing.Color.MediumBlue;
            this.label95.Location = new System.Drawing.Point(174, 23);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(79, 13);
            this.label95.TabIndex = 26;
            this.label95.Tag = "TrendReport.pdf";
            this.label95.Text = "View Sample";
            this.label95.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // rb_NoTrend
            // 
            this.rb_NoTrend.AutoSize = true;
            this.rb_NoTrend.Checked = true;
            this.rb_NoTrend.Location = new System.Drawing.Point(15, 67);
            this.rb_NoTrend.Name = "rb_NoTrend";
            this.rb_NoTrend.Size = new System.Drawing.Size(107, 17);
            this.rb_NoTrend.TabIndex = 25;
            this.rb_NoTrend.TabStop = true;
            this.rb_NoTrend.Text = "No Cumulative";
            this.rb_NoTrend.UseVisualStyleBackColor = true;
            // 
            // rb_Last7
            // 
            this.rb_Last7.AutoSize = true;
            this.rb_Last7.Location = new System.Drawing.Point(15, 44);
            this.rb_Last7.Name = "rb_Last7";
            this.rb_Last7.Size = new System.Drawing.Size(111, 17);
            this.rb_Last7.TabIndex = 24;
            this.rb_Last7.Text = "Last 7 Samples";
            this.rb_Last7.UseVisualStyleBackColor = true;
            // 
            // rb_Last5
            // 
            this.rb_Last5.AutoSize = true;
            this.rb_Last5.Location = new System.Drawing.Point(14, 21);
            this.rb_Last5.Name = "rb_Last5";
            this.rb_Last5.Size = new System.Drawing.Size(111, 17);
            this.rb_Last5.TabIndex = 23;
            this.rb_Last5.Text = "Last 5 Samples";
            this.rb_Last5.UseVisualStyleBackColor = true;
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(38, 92);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(80, 13);
            this.label92.TabIndex = 22;
            this.label92.Text = "Output Order";
            // 
            // ntb_PatientCumulative
            // 
            this.ntb_PatientCumulative.Location = new System.Drawing.Point(8, 89);
            this.ntb_PatientCumulative.Maximum = 0;
            this.ntb_PatientCumulative.MaxLength = 1;
            this.ntb_PatientCumulative.Name = "ntb_PatientCumulative";
            this.ntb_PatientCumulative.Size = new System.Drawing.Size(24, 20);
            this.ntb_PatientCumulative.TabIndex = 21;
            this.ntb_PatientCumulative.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // gb_PMcum
            // 
            this.gb_PMcum.Controls.Add(this.label94);
            this.gb_PMcum.Controls.Add(this.rb_NoCumulative);
            this.gb_PMcum.Controls.Add(this.rb_CumLast7);
            this.gb_PMcum.Controls.Add(this.rb_CumLast5);
            this.gb_PMcum.Controls.Add(this.ckb_IncludeSpecimenValidity);
            this.gb_PMcum.Controls.Add(this.ckb_IncludeScreens);
            this.gb_PMcum.Controls.Add(this.ckb_InconcistantOnly);
            this.gb_PMcum.Controls.Add(this.label78);
            this.gb_PMcum.Controls.Add(this.ntb_DrugCumulative);
            this.gb_PMcum.Location = new System.Drawing.Point(13, 394);
            this.gb_PMcum.Name = "gb_PMcum";
            this.gb_PMcum.Size = new System.Drawing.Size(397, 120);
            this.gb_PMcum.TabIndex = 18;
            this.gb_PMcum.TabStop = false;
            this.gb_PMcum.Text = "Cumulative Drug";
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label94.ForeColor = System.Drawing.Color.MediumBlue;
            this.label94.Location = new System.Drawing.Point(213, 21);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(79, 13);
            this.label94.TabIndex = 21;
            this.label94.Tag = "CumDrug5.pdf";
            this.label94.Text = "View Sample";
            this.label94.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // rb_NoCumulative
            // 
            this.rb_NoCumulative.AutoSize = true;
            this.rb_NoCumulative.Checked = true;
            this.rb_NoCumulative.Location = new System.Drawing.Point(13, 67);
            this.rb_NoCumulative.Name = "rb_NoCumulative";
            this.rb_NoCumulative.Size = new System.Drawing.Size(107, 17);
            this.rb_NoCumulative.TabIndex = 20;
            this.rb_NoCumulative.TabStop = true;
            this.rb_NoCumulative.Text = "No Cumulative";
            this.rb_NoCumulative.UseVisualStyleBackColor = true;
            // 
            // rb_CumLast7
            // 
            this.rb_CumLast7.AutoSize = true;
            this.rb_CumLast7.Location = new System.Drawing.Point(13, 44);
            this.rb_CumLast7.Name = "rb_CumLast7";
            this.rb_CumLast7.Size = new System.Drawing.Size(111, 17);
            this.rb_CumLast7.TabIndex = 19;
            this.rb_CumLast7.Text = "Last 7 Samples";
            this.rb_CumLast7.UseVisualStyleBackColor = true;
            // 
            // rb_CumLast5
            // 
            this.rb_CumLast5.AutoSize = true;
            this.rb_CumLast5.Location = new System.Drawing.Point(12, 21);
            this.rb_CumLast5.Name = "rb_CumLast5";
            this.rb_CumLast5.Size = new System.Drawing.Size(111, 17);
            this.rb_CumLast5.TabIndex = 18;
            this.rb_CumLast5.Text = "Last 5 Samples";
            this.rb_CumLast5.UseVisualStyleBackColor = true;
            // 
            // ckb_IncludeSpecimenValidity
            // 
            this.ckb_IncludeSpecimenValidity.AutoSize = true;
            this.ckb_IncludeSpecimenValidity.Location = new System.Drawing.Point(218, 91);
            this.ckb_IncludeSpecimenValidity.Name = "ckb_IncludeSpecimenValidity";
            this.ckb_IncludeSpecimenValidity.Size = new System.Drawing.Size(172, 17);
            this.ckb_IncludeSpecimenValidity.TabIndex = 17;
            this.ckb_IncludeSpecimenValidity.Text = "Include Specimen Validity";
            this.ckb_IncludeSpecimenValidity.UseVisualStyleBackColor = true;
            // 
            // ckb_IncludeScreens
            // 
            this.ckb_IncludeScreens.AutoSize = true;
            this.ckb_IncludeScreens.Location = new System.Drawing.Point(218, 68);
            this.ckb_IncludeScreens.Name = "ckb_IncludeScreens";
            this.ckb_IncludeScreens.Size = new System.Drawing.Size(118, 17);
            this.ckb_IncludeScreens.TabIndex = 16;
            this.ckb_IncludeScreens.Text = "Include Screens";
            this.ckb_IncludeScreens.UseVisualStyleBackColor = true;
            // 
            // ckb_InconcistantOnly
            // 
            this.ckb_InconcistantOnly.AutoSize = true;
            this.ckb_InconcistantOnly.Location = new System.Drawing.Point(218, 45);
            this.ckb_InconcistantOnly.Name = "ckb_InconcistantOnly";
            this.ckb_InconcistantOnly.Size = new System.Drawing.Size(130, 17);
            this.ckb_InconcistantOnly.TabIndex = 15;
            this.ckb_InconcistantOnly.Text = "Inconsistants Only";
            this.ckb_InconcistantOnly.UseVisualStyleBackColor = true;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(36, 92);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(80, 13);
            this.label78.TabIndex = 14;
            this.label78.Text = "Output Order";
            // 
            // ntb_DrugCumulative
            // 
            this.ntb_DrugCumulative.Location = new System.Drawing.Point(6, 89);
            this.ntb_DrugCumulative.Maximum = 0;
            this.ntb_DrugCumulative.MaxLength = 1;
            this.ntb_DrugCumulative.Name = "ntb_DrugCumulative";
            this.ntb_DrugCumulative.Size = new System.Drawing.Size(24, 20);
            this.ntb_DrugCumulative.TabIndex = 13;
            this.ntb_DrugCumulative.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // gb_PMsummary
            // 
            this.gb_PMsummary.Controls.Add(this.label72);
            this.gb_PMsummary.Controls.Add(this.groupBox37);
            this.gb_PMsummary.Controls.Add(this.groupBox38);
            this.gb_PMsummary.Controls.Add(this.groupBox39);
            this.gb_PMsummary.Controls.Add(this.lbl_PM_MillenniumView);
            this.gb_PMsummary.Controls.Add(this.rb_PM_Millennium);
            this.gb_PMsummary.Controls.Add(this.rb_NoSummary);
            this.gb_PMsummary.Controls.Add(this.lbl_PM_SummaryView);
            this.gb_PMsummary.Controls.Add(this.label23);
            this.gb_PMsummary.Controls.Add(this.rb_PM_Summary);
            this.gb_PMsummary.Controls.Add(this.ntb_PM_Summary);
            this.gb_PMsummary.Location = new System.Drawing.Point(9, 273);
            this.gb_PMsummary.Name = "gb_PMsummary";
            this.gb_PMsummary.Size = new System.Drawing.Size(635, 115);
            this.gb_PMsummary.TabIndex = 17;
            this.gb_PMsummary.TabStop = false;
            this.gb_PMsummary.Text = "Confirmation Summary Reports";
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(393, 10);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(170, 13);
            this.label72.TabIndex = 23;
            this.label72.Text = "Header Footer Text Location";
            // 
            // groupBox37
            // 
            this.groupBox37.Controls.Add(this.radioButton21);
            this.groupBox37.Controls.Add(this.rb_PM_Summary_Signature_Footer);
            this.groupBox37.Controls.Add(this.label73);
            this.groupBox37.Location = new System.Drawing.Point(326, 80);
            this.groupBox37.Name = "groupBox37";
            this.groupBox37.Size = new System.Drawing.Size(294, 30);
            this.groupBox37.TabIndex = 22;
            this.groupBox37.TabStop = false;
            // 
            // radioButton21
            // 
            this.radioButton21.AutoSize = true;
            this.radioButton21.Checked = true;
            this.radioButton21.Location = new System.Drawing.Point(164, 8);
            this.radioButton21.Name = "radioButton21";
            this.radioButton21.Size = new System.Drawing.Size(55, 17);
            this.radioButton21.TabIndex = 21;
            this.radioButton21.TabStop = true;
            this.radioButton21.Text = "None";
            this.radioButton21.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Summary_Signature_Footer
            // 
            this.rb_PM_Summary_Signature_Footer.AutoSize = true;
            this.rb_PM_Summary_Signature_Footer.Location = new System.Drawing.Point(91, 9);
            this.rb_PM_Summary_Signature_Footer.Name = "rb_PM_Summary_Signature_Footer";
            this.rb_PM_Summary_Signature_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Summary_Signature_Footer.TabIndex = 15;
            this.rb_PM_Summary_Signature_Footer.Text = "Footer";
            this.rb_PM_Summary_Signature_Footer.UseVisualStyleBackColor = true;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(35, 11);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(40, 13);
            this.label73.TabIndex = 13;
            this.label73.Text = "Three";
            // 
            // groupBox38
            // 
            this.groupBox38.Controls.Add(this.radioButton24);
            this.groupBox38.Controls.Add(this.rb_PM_Summary_Screen_Footer);
            this.groupBox38.Controls.Add(this.label74);
            this.groupBox38.Location = new System.Drawing.Point(326, 50);
            this.groupBox38.Name = "groupBox38";
            this.groupBox38.Size = new System.Drawing.Size(294, 30);
            this.groupBox38.TabIndex = 21;
            this.groupBox38.TabStop = false;
            // 
            // radioButton24
            // 
            this.radioButton24.AutoSize = true;
            this.radioButton24.Checked = true;
            this.radioButton24.Location = new System.Drawing.Point(164, 8);
            this.radioButton24.Name = "radioButton24";
            this.radioButton24.Size = new System.Drawing.Size(55, 17);
            this.radioButton24.TabIndex = 20;
            this.radioButton24.TabStop = true;
            this.radioButton24.Text = "None";
            this.radioButton24.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Summary_Screen_Footer
            // 
            this.rb_PM_Summary_Screen_Footer.AutoSize = true;
            this.rb_PM_Summary_Screen_Footer.Location = new System.Drawing.Point(91, 8);
            this.rb_PM_Summary_Screen_Footer.Name = "rb_PM_Summary_Screen_Footer";
            this.rb_PM_Summary_Screen_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Summary_Screen_Footer.TabIndex = 15;
            this.rb_PM_Summary_Screen_Footer.Text = "Footer";
            this.rb_PM_Summary_Screen_Footer.UseVisualStyleBackColor = true;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(44, 11);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(31, 13);
            this.label74.TabIndex = 13;
            this.label74.Text = "Two";
            // 
            // groupBox39
            // 
            this.groupBox39.Controls.Add(this.radioButton27);
            this.groupBox39.Controls.Add(this.rb_PM_Summary_Base_Footer);
            this.groupBox39.Controls.Add(this.label75);
            this.groupBox39.Location = new System.Drawing.Point(326, 20);
            this.groupBox39.Name = "groupBox39";
            this.groupBox39.Size = new System.Drawing.Size(294, 30);
            this.groupBox39.TabIndex = 20;
            this.groupBox39.TabStop = false;
            // 
            // radioButton27
            // 
            this.radioButton27.AutoSize = true;
            this.radioButton27.Checked = true;
            this.radioButton27.Location = new System.Drawing.Point(164, 9);
            this.radioButton27.Name = "radioButton27";
            this.radioButton27.Size = new System.Drawing.Size(55, 17);
            this.radioButton27.TabIndex = 19;
            this.radioButton27.TabStop = true;
            this.radioButton27.Text = "None";
            this.radioButton27.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Summary_Base_Footer
            // 
            this.rb_PM_Summary_Base_Footer.AutoSize = true;
            this.rb_PM_Summary_Base_Footer.Location = new System.Drawing.Point(91, 9);
            this.rb_PM_Summary_Base_Footer.Name = "rb_PM_Summary_Base_Footer";
            this.rb_PM_Summary_Base_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Summary_Base_Footer.TabIndex = 15;
            this.rb_PM_Summary_Base_Footer.Text = "Footer";
            this.rb_PM_Summary_Base_Footer.UseVisualStyleBackColor = true;
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(45, 11);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(30, 13);
            this.label75.TabIndex = 13;
            this.label75.Text = "One";
            // 
            // lbl_PM_MillenniumView
            // 
            this.lbl_PM_MillenniumView.AutoSize = true;
            this.lbl_PM_MillenniumView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_MillenniumView.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_MillenniumView.Location = new System.Drawing.Point(217, 42);
            this.lbl_PM_MillenniumView.Name = "lbl_PM_MillenniumView";
            this.lbl_PM_MillenniumView.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_MillenniumView.TabIndex = 16;
            this.lbl_PM_MillenniumView.Tag = "Pasture_Millennium.pdf";
            this.lbl_PM_MillenniumView.Text = "View Sample";
            this.lbl_PM_MillenniumView.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // rb_PM_Millennium
            // 
            this.rb_PM_Millennium.AutoSize = true;
            this.rb_PM_Millennium.Location = new System.Drawing.Point(26, 40);
            this.rb_PM_Millennium.Name = "rb_PM_Millennium";
            this.rb_PM_Millennium.Size = new System.Drawing.Size(159, 17);
            this.rb_PM_Millennium.TabIndex = 15;
            this.rb_PM_Millennium.TabStop = true;
            this.rb_PM_Millennium.Text = "Alt Qualitative Summary";
            this.rb_PM_Millennium.UseVisualStyleBackColor = true;
            // 
            // rb_NoSummary
            // 
            this.rb_NoSummary.AutoSize = true;
            this.rb_NoSummary.Checked = true;
            this.rb_NoSummary.Location = new System.Drawing.Point(26, 60);
            this.rb_NoSummary.Name = "rb_NoSummary";
            this.rb_NoSummary.Size = new System.Drawing.Size(95, 17);
            this.rb_NoSummary.TabIndex = 14;
            this.rb_NoSummary.TabStop = true;
            this.rb_NoSummary.Text = "No Summary";
            this.rb_NoSummary.UseVisualStyleBackColor = true;
            // 
            // lbl_PM_SummaryView
            // 
            this.lbl_PM_SummaryView.AutoSize = true;
            this.lbl_PM_SummaryView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_SummaryView.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_SummaryView.Location = new System.Drawing.Point(217, 22);
            this.lbl_PM_SummaryView.Name = "lbl_PM_SummaryView";
            this.lbl_PM_SummaryView.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_SummaryView.TabIndex = 13;
            this.lbl_PM_SummaryView.Tag = "Pasture_PM-Summary.pdf";
            this.lbl_PM_SummaryView.Text = "View Sample";
            this.lbl_PM_SummaryView.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(44, 90);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(80, 13);
            this.label23.TabIndex = 12;
            this.label23.Text = "Output Order";
            // 
            // rb_PM_Summary
            // 
            this.rb_PM_Summary.AutoSize = true;
            this.rb_PM_Summary.Location = new System.Drawing.Point(26, 20);
            this.rb_PM_Summary.Name = "rb_PM_Summary";
            this.rb_PM_Summary.Size = new System.Drawing.Size(140, 17);
            this.rb_PM_Summary.TabIndex = 0;
            this.rb_PM_Summary.Text = "Qualitative Summary";
            this.rb_PM_Summary.UseVisualStyleBackColor = true;
            // 
            // ntb_PM_Summary
            // 
            this.ntb_PM_Summary.Location = new System.Drawing.Point(14, 87);
            this.ntb_PM_Summary.Maximum = 0;
            this.ntb_PM_Summary.MaxLength = 1;
            this.ntb_PM_Summary.Name = "ntb_PM_Summary";
            this.ntb_PM_Summary.Size = new System.Drawing.Size(24, 20);
            this.ntb_PM_Summary.TabIndex = 11;
            this.ntb_PM_Summary.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.rb_Screen_None);
            this.groupBox13.Controls.Add(this.lbl_PM_ScreenViewWConc);
            this.groupBox13.Controls.Add(this.rb_PM_ScreenWCon);
            this.groupBox13.Controls.Add(this.label35);
            this.groupBox13.Controls.Add(this.groupBox14);
            this.groupBox13.Controls.Add(this.groupBox15);
            this.groupBox13.Controls.Add(this.groupBox16);
            this.groupBox13.Controls.Add(this.lbl_PM_ScreenView);
            this.groupBox13.Controls.Add(this.label41);
            this.groupBox13.Controls.Add(this.rb_PM_Screen);
            this.groupBox13.Controls.Add(this.ntb_Screen);
            this.groupBox13.Location = new System.Drawing.Point(9, 135);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(635, 132);
            this.groupBox13.TabIndex = 16;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Screen Reports";
            // 
            // rb_Screen_None
            // 
            this.rb_Screen_None.AutoSize = true;
            this.rb_Screen_None.Checked = true;
            this.rb_Screen_None.Location = new System.Drawing.Point(26, 66);
            this.rb_Screen_None.Name = "rb_Screen_None";
            this.rb_Screen_None.Size = new System.Drawing.Size(85, 17);
            this.rb_Screen_None.TabIndex = 22;
            this.rb_Screen_None.TabStop = true;
            this.rb_Screen_None.Text = "No Screen";
            this.rb_Screen_None.UseVisualStyleBackColor = true;
            // 
            // lbl_PM_ScreenViewWConc
            // 
            this.lbl_PM_ScreenViewWConc.AutoSize = true;
            this.lbl_PM_ScreenViewWConc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_ScreenViewWConc.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_ScreenViewWConc.Location = new System.Drawing.Point(217, 48);
            this.lbl_PM_ScreenViewWConc.Name = "lbl_PM_ScreenViewWConc";
            this.lbl_PM_ScreenViewWConc.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_ScreenViewWConc.TabIndex = 21;
            this.lbl_PM_ScreenViewWConc.Tag = "ListerScreenCon.pdf";
            this.lbl_PM_ScreenViewWConc.Text = "View Sample";
            this.lbl_PM_ScreenViewWConc.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // rb_PM_ScreenWCon
            // 
            this.rb_PM_ScreenWCon.AutoSize = true;
            this.rb_PM_ScreenWCon.Location = new System.Drawing.Point(26, 46);
            this.rb_PM_ScreenWCon.Name = "rb_PM_ScreenWCon";
            this.rb_PM_ScreenWCon.Size = new System.Drawing.Size(163, 17);
            this.rb_PM_ScreenWCon.TabIndex = 20;
            this.rb_PM_ScreenWCon.Text = "Screen w/Concentration";
            this.rb_PM_ScreenWCon.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(393, 12);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(170, 13);
            this.label35.TabIndex = 19;
            this.label35.Text = "Header Footer Text Location";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.radioButton20);
            this.groupBox14.Controls.Add(this.rb_PM_Screen_Signature_Footer);
            this.groupBox14.Controls.Add(this.rb_PM_Screen_Signature_Header);
            this.groupBox14.Controls.Add(this.label36);
            this.groupBox14.Location = new System.Drawing.Point(326, 80);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(294, 30);
            this.groupBox14.TabIndex = 18;
            this.groupBox14.TabStop = false;
            // 
            // radioButton20
            // 
            this.radioButton20.AutoSize = true;
            this.radioButton20.Checked = true;
            this.radioButton20.Location = new System.Drawing.Point(220, 9);
            this.radioButton20.Name = "radioButton20";
            this.radioButton20.Size = new System.Drawing.Size(66, 17);
            this.radioButton20.TabIndex = 21;
            this.radioButton20.TabStop = true;
            this.radioButton20.Text = "Neither";
            this.radioButton20.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Screen_Signature_Footer
            // 
            this.rb_PM_Screen_Signature_Footer.AutoSize = true;
            this.rb_PM_Screen_Signature_Footer.Location = new System.Drawing.Point(158, 9);
            this.rb_PM_Screen_Signature_Footer.Name = "rb_PM_Screen_Signature_Footer";
            this.rb_PM_Screen_Signature_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Screen_Signature_Footer.TabIndex = 15;
            this.rb_PM_Screen_Signature_Footer.Text = "Footer";
            this.rb_PM_Screen_Signature_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Screen_Signature_Header
            // 
            this.rb_PM_Screen_Signature_Header.AutoSize = true;
            this.rb_PM_Screen_Signature_Header.Location = new System.Drawing.Point(86, 9);
            this.rb_PM_Screen_Signature_Header.Name = "rb_PM_Screen_Signature_Header";
            this.rb_PM_Screen_Signature_Header.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_Screen_Signature_Header.TabIndex = 14;
            this.rb_PM_Screen_Signature_Header.Text = "Header";
            this.rb_PM_Screen_Signature_Header.UseVisualStyleBackColor = true;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(35, 11);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(40, 13);
            this.label36.TabIndex = 13;
            this.label36.Text = "Three";
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.radioButton19);
            this.groupBox15.Controls.Add(this.rb_PM_Screen_Screen_Footer);
            this.groupBox15.Controls.Add(this.rb_PM_Screen_Screen_Header);
            this.groupBox15.Controls.Add(this.label37);
            this.groupBox15.Location = new System.Drawing.Point(326, 50);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(294, 30);
            this.groupBox15.TabIndex = 17;
            this.groupBox15.TabStop = false;
            // 
            // radioButton19
            // 
            this.radioButton19.AutoSize = true;
            this.radioButton19.Checked = true;
            this.radioButton19.Location = new System.Drawing.Point(220, 9);
            this.radioButton19.Name = "radioButton19";
            this.radioButton19.Size = new System.Drawing.Size(66, 17);
            this.radioButton19.TabIndex = 20;
            this.radioButton19.TabStop = true;
            this.radioButton19.Text = "Neither";
            this.radioButton19.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Screen_Screen_Footer
            // 
            this.rb_PM_Screen_Screen_Footer.AutoSize = true;
            this.rb_PM_Screen_Screen_Footer.Location = new System.Drawing.Point(158, 9);
            this.rb_PM_Screen_Screen_Footer.Name = "rb_PM_Screen_Screen_Footer";
            this.rb_PM_Screen_Screen_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Screen_Screen_Footer.TabIndex = 15;
            this.rb_PM_Screen_Screen_Footer.Text = "Footer";
            this.rb_PM_Screen_Screen_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Screen_Screen_Header
            // 
            this.rb_PM_Screen_Screen_Header.AutoSize = true;
            this.rb_PM_Screen_Screen_Header.Location = new System.Drawing.Point(86, 9);
            this.rb_PM_Screen_Screen_Header.Name = "rb_PM_Screen_Screen_Header";
            this.rb_PM_Screen_Screen_Header.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_Screen_Screen_Header.TabIndex = 14;
            this.rb_PM_Screen_Screen_Header.Text = "Header";
            this.rb_PM_Screen_Screen_Header.UseVisualStyleBackColor = true;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(44, 11);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(31, 13);
            this.label37.TabIndex = 13;
            this.label37.Text = "Two";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.radioButton18);
            this.groupBox16.Controls.Add(this.rb_PM_Screen_Base_Footer);
            this.groupBox16.Controls.Add(this.rb_PM_Screen_Base_Header);
            this.groupBox16.Controls.Add(this.label38);
            this.groupBox16.Location = new System.Drawing.Point(326, 20);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(294, 30);
            this.groupBox16.TabIndex = 16;
            this.groupBox16.TabStop = false;
            // 
            // radioButton18
            // 
            this.radioButton18.AutoSize = true;
            this.radioButton18.Checked = true;
            this.radioButton18.Location = new System.Drawing.Point(220, 9);
            this.radioButton18.Name = "radioButton18";
            this.radioButton18.Size = new System.Drawing.Size(66, 17);
            this.radioButton18.TabIndex = 19;
            this.radioButton18.TabStop = true;
            this.radioButton18.Text = "Neither";
            this.radioButton18.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Screen_Base_Footer
            // 
            this.rb_PM_Screen_Base_Footer.AutoSize = true;
            this.rb_PM_Screen_Base_Footer.Location = new System.Drawing.Point(158, 9);
            this.rb_PM_Screen_Base_Footer.Name = "rb_PM_Screen_Base_Footer";
            this.rb_PM_Screen_Base_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Screen_Base_Footer.TabIndex = 15;
            this.rb_PM_Screen_Base_Footer.Text = "Footer";
            this.rb_PM_Screen_Base_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Screen_Base_Header
            // 
            this.rb_PM_Screen_Base_Header.AutoSize = true;
            this.rb_PM_Screen_Base_Header.Location = new System.Drawing.Point(86, 9);
            this.rb_PM_Screen_Base_Header.Name = "rb_PM_Screen_Base_Header";
            this.rb_PM_Screen_Base_Header.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_Screen_Base_Header.TabIndex = 14;
            this.rb_PM_Screen_Base_Header.Text = "Header";
            this.rb_PM_Screen_Base_Header.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(45, 11);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(30, 13);
            this.label38.TabIndex = 13;
            this.label38.Text = "One";
            // 
            // lbl_PM_ScreenView
            // 
            this.lbl_PM_ScreenView.AutoSize = true;
            this.lbl_PM_ScreenView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_ScreenView.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_ScreenView.Location = new System.Drawing.Point(217, 28);
            this.lbl_PM_ScreenView.Name = "lbl_PM_ScreenView";
            this.lbl_PM_ScreenView.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_ScreenView.TabIndex = 12;
            this.lbl_PM_ScreenView.Tag = "Pasture_PMSCREEN.pdf";
            this.lbl_PM_ScreenView.Text = "View Sample";
            this.lbl_PM_ScreenView.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(44, 94);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(76, 13);
            this.label41.TabIndex = 10;
            this.label41.Text = "Ouput Order";
            // 
            // rb_PM_Screen
            // 
            this.rb_PM_Screen.AutoSize = true;
            this.rb_PM_Screen.Location = new System.Drawing.Point(26, 26);
            this.rb_PM_Screen.Name = "rb_PM_Screen";
            this.rb_PM_Screen.Size = new System.Drawing.Size(65, 17);
            this.rb_PM_Screen.TabIndex = 1;
            this.rb_PM_Screen.Text = "Screen";
            this.rb_PM_Screen.UseVisualStyleBackColor = true;
            // 
            // ntb_Screen
            // 
            this.ntb_Screen.Location = new System.Drawing.Point(14, 91);
            this.ntb_Screen.Maximum = 0;
            this.ntb_Screen.MaxLength = 1;
            this.ntb_Screen.Name = "ntb_Screen";
            this.ntb_Screen.Size = new System.Drawing.Size(24, 20);
            this.ntb_Screen.TabIndex = 9;
            this.ntb_Screen.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rb_Sample_None);
            this.groupBox3.Controls.Add(this.label34);
            this.groupBox3.Controls.Add(this.groupBox12);
            this.groupBox3.Controls.Add(this.groupBox11);
            this.groupBox3.Controls.Add(this.groupBox10);
            this.groupBox3.Controls.Add(this.lbl_PM_SampleView);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.rb_PM_sample);
            this.groupBox3.Controls.Add(this.ntb_Sample);
            this.groupBox3.Location = new System.Drawing.Point(7, 22);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(637, 113);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Sample Report";
            // 
            // rb_Sample_None
            // 
            this.rb_Sample_None.AutoSize = true;
            this.rb_Sample_None.Checked = true;
            this.rb_Sample_None.Location = new System.Drawing.Point(26, 48);
            this.rb_Sample_None.Name = "rb_Sample_None";
            this.rb_Sample_None.Size = new System.Drawing.Size(83, 17);
            this.rb_Sample_None.TabIndex = 20;
            this.rb_Sample_None.TabStop = true;
            this.rb_Sample_None.Text = "No Report";
            this.rb_Sample_None.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(390, 12);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(170, 13);
            this.label34.TabIndex = 19;
            this.label34.Text = "Header Footer Text Location";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.radioButton17);
            this.groupBox12.Controls.Add(this.rb_PM_Sample_Signature_Footer);
            this.groupBox12.Controls.Add(this.rb_PM_Sample_Signature_Header);
            this.groupBox12.Controls.Add(this.label33);
            this.groupBox12.Location = new System.Drawing.Point(323, 80);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(299, 30);
            this.groupBox12.TabIndex = 18;
            this.groupBox12.TabStop = false;
            // 
            // radioButton17
            // 
            this.radioButton17.AutoSize = true;
            this.radioButton17.Checked = true;
            this.radioButton17.Location = new System.Drawing.Point(225, 9);
            this.radioButton17.Name = "radioButton17";
            this.radioButton17.Size = new System.Drawing.Size(66, 17);
            this.radioButton17.TabIndex = 18;
            this.radioButton17.TabStop = true;
            this.radioButton17.Text = "Neither";
            this.radioButton17.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Sample_Signature_Footer
            // 
            this.rb_PM_Sample_Signature_Footer.AutoSize = true;
            this.rb_PM_Sample_Signature_Footer.Location = new System.Drawing.Point(158, 9);
            this.rb_PM_Sample_Signature_Footer.Name = "rb_PM_Sample_Signature_Footer";
            this.rb_PM_Sample_Signature_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Sample_Signature_Footer.TabIndex = 15;
            this.rb_PM_Sample_Signature_Footer.Text = "Footer";
            this.rb_PM_Sample_Signature_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Sample_Signature_Header
            // 
            this.rb_PM_Sample_Signature_Header.AutoSize = true;
            this.rb_PM_Sample_Signature_Header.Location = new System.Drawing.Point(86, 9);
            this.rb_PM_Sample_Signature_Header.Name = "rb_PM_Sample_Signature_Header";
            this.rb_PM_Sample_Signature_Header.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_Sample_Signature_Header.TabIndex = 14;
            this.rb_PM_Sample_Signature_Header.Text = "Header";
            this.rb_PM_Sample_Signature_Header.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(36, 11);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(40, 13);
            this.label33.TabIndex = 13;
            this.label33.Text = "Three";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.radioButton16);
            this.groupBox11.Controls.Add(this.rb_PM_Sample_Screen_Footer);
            this.groupBox11.Controls.Add(this.rb_PM_Sample_Screen_Header);
            this.groupBox11.Controls.Add(this.label32);
            this.groupBox11.Location = new System.Drawing.Point(323, 50);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(299, 30);
            this.groupBox11.TabIndex = 17;
            this.groupBox11.TabStop = false;
            // 
            // radioButton16
            // 
            this.radioButton16.AutoSize = true;
            this.radioButton16.Checked = true;
            this.radioButton16.Location = new System.Drawing.Point(225, 9);
            this.radioButton16.Name = "radioButton16";
            this.radioButton16.Size = new System.Drawing.Size(66, 17);
            this.radioButton16.TabIndex = 17;
            this.radioButton16.TabStop = true;
            this.radioButton16.Text = "Neither";
            this.radioButton16.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Sample_Screen_Footer
            // 
            this.rb_PM_Sample_Screen_Footer.AutoSize = true;
            this.rb_PM_Sample_Screen_Footer.Location = new System.Drawing.Point(158, 9);
            this.rb_PM_Sample_Screen_Footer.Name = "rb_PM_Sample_Screen_Footer";
            this.rb_PM_Sample_Screen_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Sample_Screen_Footer.TabIndex = 15;
            this.rb_PM_Sample_Screen_Footer.Text = "Footer";
            this.rb_PM_Sample_Screen_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Sample_Screen_Header
            // 
            this.rb_PM_Sample_Screen_Header.AutoSize = true;
            this.rb_PM_Sample_Screen_Header.Location = new System.Drawing.Point(86, 9);
            this.rb_PM_Sample_Screen_Header.Name = "rb_PM_Sample_Screen_Header";
            this.rb_PM_Sample_Screen_Header.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_Sample_Screen_Header.TabIndex = 14;
            this.rb_PM_Sample_Screen_Header.Text = "Header";
            this.rb_PM_Sample_Screen_Header.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(45, 11);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(31, 13);
            this.label32.TabIndex = 13;
            this.label32.Text = "Two";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.radioButton15);
            this.groupBox10.Controls.Add(this.rb_PM_Sample_Base_Footer);
            this.groupBox10.Controls.Add(this.rb_PM_Sample_Base_Header);
            this.groupBox10.Controls.Add(this.label31);
            this.groupBox10.Location = new System.Drawing.Point(323, 20);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(299, 30);
            this.groupBox10.TabIndex = 16;
            this.groupBox10.TabStop = false;
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Checked = true;
            this.radioButton15.Location = new System.Drawing.Point(225, 9);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.Size = new System.Drawing.Size(66, 17);
            this.radioButton15.TabIndex = 16;
            this.radioButton15.TabStop = true;
            this.radioButton15.Text = "Neither";
            this.radioButton15.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Sample_Base_Footer
            // 
            this.rb_PM_Sample_Base_Footer.AutoSize = true;
            this.rb_PM_Sample_Base_Footer.Location = new System.Drawing.Point(158, 9);
            this.rb_PM_Sample_Base_Footer.Name = "rb_PM_Sample_Base_Footer";
            this.rb_PM_Sample_Base_Footer.Size = new System.Drawing.Size(61, 17);
            this.rb_PM_Sample_Base_Footer.TabIndex = 15;
            this.rb_PM_Sample_Base_Footer.Text = "Footer";
            this.rb_PM_Sample_Base_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_PM_Sample_Base_Header
            // 
            this.rb_PM_Sample_Base_Header.AutoSize = true;
            this.rb_PM_Sample_Base_Header.Location = new System.Drawing.Point(86, 9);
            this.rb_PM_Sample_Base_Header.Name = "rb_PM_Sample_Base_Header";
            this.rb_PM_Sample_Base_Header.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_Sample_Base_Header.TabIndex = 14;
            this.rb_PM_Sample_Base_Header.Text = "Header";
            this.rb_PM_Sample_Base_Header.UseVisualStyleBackColor = true;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(45, 11);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(30, 13);
            this.label31.TabIndex = 13;
            this.label31.Text = "One";
            // 
            // lbl_PM_SampleView
            // 
            this.lbl_PM_SampleView.AutoSize = true;
            this.lbl_PM_SampleView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_SampleView.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_SampleView.Location = new System.Drawing.Point(219, 30);
            this.lbl_PM_SampleView.Name = "lbl_PM_SampleView";
            this.lbl_PM_SampleView.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_SampleView.TabIndex = 12;
            this.lbl_PM_SampleView.Tag = "Pasture_SampleRpt.pdf";
            this.lbl_PM_SampleView.Text = "View Sample";
            this.lbl_PM_SampleView.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(46, 73);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(76, 13);
            this.label25.TabIndex = 10;
            this.label25.Text = "Ouput Order";
            // 
            // rb_PM_sample
            // 
            this.rb_PM_sample.AutoSize = true;
            this.rb_PM_sample.Location = new System.Drawing.Point(26, 28);
            this.rb_PM_sample.Name = "rb_PM_sample";
            this.rb_PM_sample.Size = new System.Drawing.Size(66, 17);
            this.rb_PM_sample.TabIndex = 1;
            this.rb_PM_sample.Text = "Sample";
            this.rb_PM_sample.UseVisualStyleBackColor = true;
            // 
            // ntb_Sample
            // 
            this.ntb_Sample.Location = new System.Drawing.Point(16, 70);
            this.ntb_Sample.Maximum = 0;
            this.ntb_Sample.MaxLength = 1;
            this.ntb_Sample.Name = "ntb_Sample";
            this.ntb_Sample.Size = new System.Drawing.Size(24, 20);
            this.ntb_Sample.TabIndex = 9;
            this.ntb_Sample.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // rb_PM_LegacySample
            // 
            this.rb_PM_LegacySample.AutoSize = true;
            this.rb_PM_LegacySample.Location = new System.Drawing.Point(776, 415);
            this.rb_PM_LegacySample.Name = "rb_PM_LegacySample";
            this.rb_PM_LegacySample.Size = new System.Drawing.Size(111, 17);
            this.rb_PM_LegacySample.TabIndex = 0;
            this.rb_PM_LegacySample.TabStop = true;
            this.rb_PM_LegacySample.Text = "Legacy Sample";
            this.rb_PM_LegacySample.UseVisualStyleBackColor = true;
            this.rb_PM_LegacySample.Visible = false;
            // 
            // lbl_PM_LegacyView
            // 
            this.lbl_PM_LegacyView.AutoSize = true;
            this.lbl_PM_LegacyView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_LegacyView.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_LegacyView.Location = new System.Drawing.Point(782, 438);
            this.lbl_PM_LegacyView.Name = "lbl_PM_LegacyView";
            this.lbl_PM_LegacyView.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_LegacyView.TabIndex = 11;
            this.lbl_PM_LegacyView.Tag = "LegacySample.pdf";
            this.lbl_PM_LegacyView.Text = "View Sample";
            this.lbl_PM_LegacyView.Visible = false;
            this.lbl_PM_LegacyView.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // rb_PM_LegacyScreen
            // 
            this.rb_PM_LegacyScreen.AutoSize = true;
            this.rb_PM_LegacyScreen.Location = new System.Drawing.Point(776, 461);
            this.rb_PM_LegacyScreen.Name = "rb_PM_LegacyScreen";
            this.rb_PM_LegacyScreen.Size = new System.Drawing.Size(110, 17);
            this.rb_PM_LegacyScreen.TabIndex = 0;
            this.rb_PM_LegacyScreen.Text = "Legacy Screen";
            this.rb_PM_LegacyScreen.UseVisualStyleBackColor = true;
            this.rb_PM_LegacyScreen.Visible = false;
            // 
            // lbl_PM_LegacyScreenView
            // 
            this.lbl_PM_LegacyScreenView.AutoSize = true;
            this.lbl_PM_LegacyScreenView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PM_LegacyScreenView.ForeColor = System.Drawing.Color.MediumBlue;
            this.lbl_PM_LegacyScreenView.Location = new System.Drawing.Point(794, 483);
            this.lbl_PM_LegacyScreenView.Name = "lbl_PM_LegacyScreenView";
            this.lbl_PM_LegacyScreenView.Size = new System.Drawing.Size(79, 13);
            this.lbl_PM_LegacyScreenView.TabIndex = 11;
            this.lbl_PM_LegacyScreenView.Tag = "LegacyScreen.pdf";
            this.lbl_PM_LegacyScreenView.Text = "View Sample";
            this.lbl_PM_LegacyScreenView.Visible = false;
            this.lbl_PM_LegacyScreenView.Click += new System.EventHandler(this.ViewSampleReport);
            // 
            // tab_Header
            // 
            this.tab_Header.Controls.Add(this.groupBox17);
            this.tab_Header.Controls.Add(this.gb_Practice);
            this.tab_Header.Controls.Add(this.gb_SampleHeader);
            this.tab_Header.Controls.Add(this.gp_Patient);
            this.tab_Header.Controls.Add(this.gb_ReportHeader);
            this.tab_Header.Location = new System.Drawing.Point(4, 22);
            this.tab_Header.Name = "tab_Header";
            this.tab_Header.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Header.Size = new System.Drawing.Size(955, 538);
            this.tab_Header.TabIndex = 1;
            this.tab_Header.Text = "Headers";
            this.tab_Header.UseVisualStyleBackColor = true;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.cb_PracticeInfoFont);
            this.groupBox17.Controls.Add(this.cb_PracticeInfoFontSize);
            this.groupBox17.Controls.Add(this.label101);
            this.groupBox17.Controls.Add(this.label96);
            this.groupBox17.Controls.Add(this.cb_SampleInfoFont);
            this.groupBox17.Controls.Add(this.cb_ResuestorInfoFont);
            this.groupBox17.Controls.Add(this.cb_PatientInfoFont);
            this.groupBox17.Controls.Add(this.label97);
            this.groupBox17.Controls.Add(this.label98);
            this.groupBox17.Controls.Add(this.cb_SampleInfoFontSize);
            this.groupBox17.Controls.Add(this.label99);
            this.groupBox17.Controls.Add(this.label100);
            this.groupBox17.Controls.Add(this.cb_RequesterInfoFontSize);
            this.groupBox17.Controls.Add(this.cb_PatientInfoFontSize);
            this.groupBox17.Location = new System.Drawing.Point(380, 260);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(440, 179);
            this.groupBox17.TabIndex = 8;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Font and Size";
            // 
            // cb_PracticeInfoFont
            // 
            this.cb_PracticeInfoFont.FormattingEnabled = true;
            this.cb_PracticeInfoFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_PracticeInfoFont.Location = new System.Drawing.Point(133, 116);
            this.cb_PracticeInfoFont.Name = "cb_PracticeInfoFont";
            this.cb_PracticeInfoFont.Size = new System.Drawing.Size(172, 21);
            this.cb_PracticeInfoFont.TabIndex = 13;
            // 
            // cb_PracticeInfoFontSize
            // 
            this.cb_PracticeInfoFontSize.FormattingEnabled = true;
            this.cb_PracticeInfoFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_PracticeInfoFontSize.Location = new System.Drawing.Point(330, 116);
            this.cb_PracticeInfoFontSize.Name = "cb_PracticeInfoFontSize";
            this.cb_PracticeInfoFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_PracticeInfoFontSize.TabIndex = 12;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(60, 122);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(67, 13);
            this.label101.TabIndex = 11;
            this.label101.Text = "Practice Info";
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(151, 16);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(55, 13);
            this.label96.TabIndex = 10;
            this.label96.Text = "Font Type";
            // 
            // cb_SampleInfoFont
            // 
            this.cb_SampleInfoFont.FormattingEnabled = true;
            this.cb_SampleInfoFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_SampleInfoFont.Location = new System.Drawing.Point(133, 89);
            this.cb_SampleInfoFont.Name = "cb_SampleInfoFont";
            this.cb_SampleInfoFont.Size = new System.Drawing.Size(172, 21);
            this.cb_SampleInfoFont.TabIndex = 9;
            // 
            // cb_ResuestorInfoFont
            // 
            this.cb_ResuestorInfoFont.FormattingEnabled = true;
            this.cb_ResuestorInfoFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_ResuestorInfoFont.Location = new System.Drawing.Point(133, 62);
            this.cb_ResuestorInfoFont.Name = "cb_ResuestorInfoFont";
            this.cb_ResuestorInfoFont.Size = new System.Drawing.Size(172, 21);
            this.cb_ResuestorInfoFont.TabIndex = 8;
            // 
            // cb_PatientInfoFont
            // 
            this.cb_PatientInfoFont.FormattingEnabled = true;
            this.cb_PatientInfoFont.Items.AddRange(new object[] {
            "Cambria",
            "Arial",
            "Calibri",
            "Georgia",
            "Tahoma",
            "Verdana",
            "Times New Roman"});
            this.cb_PatientInfoFont.Location = new System.Drawing.Point(133, 34);
            this.cb_PatientInfoFont.Name = "cb_PatientInfoFont";
            this.cb_PatientInfoFont.Size = new System.Drawing.Size(172, 21);
            this.cb_PatientInfoFont.TabIndex = 7;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(329, 16);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(51, 13);
            this.label97.TabIndex = 6;
            this.label97.Text = "Font Size";
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(64, 92);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(63, 13);
            this.label98.TabIndex = 5;
            this.label98.Text = "Sample Info";
            // 
            // cb_SampleInfoFontSize
            // 
            this.cb_SampleInfoFontSize.FormattingEnabled = true;
            this.cb_SampleInfoFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_SampleInfoFontSize.Location = new System.Drawing.Point(330, 89);
            this.cb_SampleInfoFontSize.Name = "cb_SampleInfoFontSize";
            this.cb_SampleInfoFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_SampleInfoFontSize.TabIndex = 4;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(50, 65);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(77, 13);
            this.label99.TabIndex = 3;
            this.label99.Text = "Requester Info";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(70, 37);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(61, 13);
            this.label100.TabIndex = 2;
            this.label100.Text = "Patient Info";
            // 
            // cb_RequesterInfoFontSize
            // 
            this.cb_RequesterInfoFontSize.FormattingEnabled = true;
            this.cb_RequesterInfoFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_RequesterInfoFontSize.Location = new System.Drawing.Point(330, 62);
            this.cb_RequesterInfoFontSize.Name = "cb_RequesterInfoFontSize";
            this.cb_RequesterInfoFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_RequesterInfoFontSize.TabIndex = 1;
            // 
            // cb_PatientInfoFontSize
            // 
            this.cb_PatientInfoFontSize.FormattingEnabled = true;
            this.cb_PatientInfoFontSize.Items.AddRange(new object[] {
            "9",
            "10",
            "11",
            "12"});
            this.cb_PatientInfoFontSize.Location = new System.Drawing.Point(330, 34);
            this.cb_PatientInfoFontSize.Name = "cb_PatientInfoFontSize";
            this.cb_PatientInfoFontSize.Size = new System.Drawing.Size(77, 21);
            this.cb_PatientInfoFontSize.TabIndex = 0;
            // 
            // gb_Practice
            // 
            this.gb_Practice.Controls.Add(this.ckb_IncludeCopyTo);
            this.gb_Practice.Controls.Add(this.ckb_IncludePracticeAddr);
            this.gb_Practice.Controls.Add(this.ckb_IncludePracticeName);
            this.gb_Practice.Controls.Add(this.rb_LocAddr);
            this.gb_Practice.Controls.Add(this.rb_PhyAddr);
            this.gb_Practice.Location = new System.Drawing.Point(25, 256);
            this.gb_Practice.Name = "gb_Practice";
            this.gb_Practice.Size = new System.Drawing.Size(333, 247);
            this.gb_Practice.TabIndex = 7;
            this.gb_Practice.TabStop = false;
            this.gb_Practice.Text = "Report Practice Information";
            // 
            // ckb_IncludeCopyTo
            // 
            this.ckb_IncludeCopyTo.AutoSize = true;
            this.ckb_IncludeCopyTo.Location = new System.Drawing.Point(33, 149);
            this.ckb_IncludeCopyTo.Name = "ckb_IncludeCopyTo";
            this.ckb_IncludeCopyTo.Size = new System.Drawing.Size(157, 17);
            this.ckb_IncludeCopyTo.TabIndex = 4;
            this.ckb_IncludeCopyTo.Text = "Include Copy To Physicians";
            this.ckb_IncludeCopyTo.UseVisualStyleBackColor = true;
            // 
            // ckb_IncludePracticeAddr
            // 
            this.ckb_IncludePracticeAddr.AutoSize = true;
            this.ckb_IncludePracticeAddr.Location = new System.Drawing.Point(33, 126);
            this.ckb_IncludePracticeAddr.Name = "ckb_IncludePracticeAddr";
            this.ckb_IncludePracticeAddr.Size = new System.Drawing.Size(144, 17);
            this.ckb_IncludePracticeAddr.TabIndex = 3;
            this.ckb_IncludePracticeAddr.Text = "Include Practice Address";
            this.ckb_IncludePracticeAddr.UseVisualStyleBackColor = true;
            // 
            // ckb_IncludePracticeName
            // 
            this.ckb_IncludePracticeName.AutoSize = true;
            this.ckb_IncludePracticeName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ckb_IncludePracticeName.Location = new System.Drawing.Point(33, 103);
            this.ckb_IncludePracticeName.Name = "ckb_IncludePracticeName";
            this.ckb_IncludePracticeName.Size = new System.Drawing.Size(134, 17);
            this.ckb_IncludePracticeName.TabIndex = 2;
            this.ckb_IncludePracticeName.Text = "Include Practice Name";
            this.ckb_IncludePracticeName.UseVisualStyleBackColor = true;
            // 
            // rb_LocAddr
            // 
            this.rb_LocAddr.AutoSize = true;
            this.rb_LocAddr.Location = new System.Drawing.Point(33, 70);
            this.rb_LocAddr.Name = "rb_LocAddr";
            this.rb_LocAddr.Size = new System.Drawing.Size(227, 17);
            this.rb_LocAddr.TabIndex = 1;
            this.rb_LocAddr.TabStop = true;
            this.rb_LocAddr.Text = "Use Ordering Location Address Information";
            this.rb_LocAddr.UseVisualStyleBackColor = true;
            // 
            // rb_PhyAddr
            // 
            this.rb_PhyAddr.AutoSize = true;
            this.rb_PhyAddr.Location = new System.Drawing.Point(33, 47);
            this.rb_PhyAddr.Name = "rb_PhyAddr";
            this.rb_PhyAddr.Size = new System.Drawing.Size(238, 17);
            this.rb_PhyAddr.TabIndex = 0;
            this.rb_PhyAddr.TabStop = true;
            this.rb_PhyAddr.Text = "Use Ordering Physician\'s Address Information";
            this.rb_PhyAddr.UseVisualStyleBackColor = true;
            // 
            // gb_SampleHeader
            // 
            this.gb_SampleHeader.Controls.Add(this.label15);
            this.gb_SampleHeader.Controls.Add(this.label16);
            this.gb_SampleHeader.Controls.Add(this.tb_SampleComment);
            this.gb_SampleHeader.Location = new System.Drawing.Point(605, 139);
            this.gb_SampleHeader.Name = "gb_SampleHeader";
            this.gb_SampleHeader.Size = new System.Drawing.Size(331, 57);
            this.gb_SampleHeader.TabIndex = 6;
            this.gb_SampleHeader.TabStop = false;
            this.gb_SampleHeader.Text = "Sample Header (Applies to Standard Sample Report Only";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(214, 23);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(93, 13);
            this.label15.TabIndex = 7;
            this.label15.Text = "(0 - 99,  0 = None)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(16, 23);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(117, 13);
            this.label16.TabIndex = 6;
            this.label16.Text = "Sample Comment Lines";
            // 
            // tb_SampleComment
            // 
            this.tb_SampleComment.Location = new System.Drawing.Point(157, 20);
            this.tb_SampleComment.MaxLength = 2;
            this.tb_SampleComment.Name = "tb_SampleComment";
            this.tb_SampleComment.Size = new System.Drawing.Size(42, 20);
            this.tb_SampleComment.TabIndex = 5;
            // 
            // gp_Patient
            // 
            this.gp_Patient.Controls.Add(this.label14);
            this.gp_Patient.Controls.Add(this.label13);
            this.gp_Patient.Controls.Add(this.tb_PatientComments);
            this.gp_Patient.Controls.Add(this.rb_FirstLast);
            this.gp_Patient.Controls.Add(this.rb_LastFirst);
            this.gp_Patient.Location = new System.Drawing.Point(605, 19);
            this.gp_Patient.Name = "gp_Patient";
            this.gp_Patient.Size = new System.Drawing.Size(331, 113);
            this.gp_Patient.TabIndex = 5;
            this.gp_Patient.TabStop = false;
            this.gp_Patient.Text = "Patient Header (Applies to Standard Sample Report Only)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(217, 79);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "(0 - 99,  0 = None)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(19, 79);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(115, 13);
            this.label13.TabIndex = 3;
            this.label13.Text = "Patient Comment Lines";
            // 
            // tb_PatientComments
            // 
            this.tb_PatientComments.Location = new System.Drawing.Point(160, 76);
            this.tb_PatientComments.MaxLength = 2;
            this.tb_PatientComments.Name = "tb_PatientComments";
            this.tb_PatientComments.Size = new System.Drawing.Size(42, 20);
            this.tb_PatientComments.TabIndex = 2;
            // 
            // rb_FirstLast
            // 
            this.rb_FirstLast.AutoSize = true;
            this.rb_FirstLast.Location = new System.Drawing.Point(42, 42);
            this.rb_FirstLast.Name = "rb_FirstLast";
            this.rb_FirstLast.Size = new System.Drawing.Size(151, 17);
            this.rb_FirstLast.TabIndex = 1;
            this.rb_FirstLast.TabStop = true;
            this.rb_FirstLast.Text = "Print First name Last Name";
            this.rb_FirstLast.UseVisualStyleBackColor = true;
            // 
            // rb_LastFirst
            // 
            this.rb_LastFirst.AutoSize = true;
            this.rb_LastFirst.Location = new System.Drawing.Point(42, 19);
            this.rb_LastFirst.Name = "rb_LastFirst";
            this.rb_LastFirst.Size = new System.Drawing.Size(156, 17);
            this.rb_LastFirst.TabIndex = 0;
            this.rb_LastFirst.TabStop = true;
            this.rb_LastFirst.Text = "Print Last Name, First Name";
            this.rb_LastFirst.UseVisualStyleBackColor = true;
            // 
            // gb_ReportHeader
            // 
            this.gb_ReportHeader.Controls.Add(this.pb_logo);
            this.gb_ReportHeader.Controls.Add(this.gb_HeaderPos);
            this.gb_ReportHeader.Controls.Add(this.groupBox2);
            this.gb_ReportHeader.Location = new System.Drawing.Point(25, 19);
            this.gb_ReportHeader.Name = "gb_ReportHeader";
            this.gb_ReportHeader.Size = new System.Drawing.Size(572, 231);
            this.gb_ReportHeader.TabIndex = 4;
            this.gb_ReportHeader.TabStop = false;
            this.gb_ReportHeader.Text = "Report Header (Applies to all Report Types)";
            // 
            // pb_logo
            // 
            this.pb_logo.Location = new System.Drawing.Point(222, 119);
            this.pb_logo.Name = "pb_logo";
            this.pb_logo.Size = new System.Drawing.Size(192, 96);
            this.pb_logo.TabIndex = 71;
            this.pb_logo.TabStop = false;
            // 
            // gb_HeaderPos
            // 
            this.gb_HeaderPos.Controls.Add(this.rb_HeaderUpperRight);
            this.gb_HeaderPos.Controls.Add(this.rb_HeaderCenter);
            this.gb_HeaderPos.Controls.Add(this.rb_HeaderUpperLeft);
            this.gb_HeaderPos.Location = new System.Drawing.Point(16, 119);
            this.gb_HeaderPos.Name = "gb_HeaderPos";
            this.gb_HeaderPos.Size = new System.Drawing.Size(150, 97);
            this.gb_HeaderPos.TabIndex = 70;
            this.gb_HeaderPos.TabStop = false;
            // 
            // rb_HeaderUpperRight
            // 
            this.rb_HeaderUpperRight.AutoSize = true;
            this.rb_HeaderUpperRight.Location = new System.Drawing.Point(13, 64);
            this.rb_HeaderUpperRight.Name = "rb_HeaderUpperRight";
        }

        #endregion
    }
}
