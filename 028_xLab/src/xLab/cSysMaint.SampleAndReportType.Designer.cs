namespace xLab
{
    partial class cSysMaint
    {
        private void InitializeComponentPart4()
        {
            // 
            // label76
            // 
			label76.AutoSize = true;
			label76.Location = new System.Drawing.Point(68, 31);
			label76.Name = "label76";
			label76.Size = new System.Drawing.Size(148, 13);
			label76.TabIndex = 0;
			label76.Text = "For Screen types use the text:";
            // 
            // groupBox36
            // 
			groupBox36.Controls.Add(label70);
			groupBox36.Controls.Add(btn_ScreenSpecimenValidtyForeground);
			groupBox36.Controls.Add(btn_ScreenSpecimenValidtyBackground);
			groupBox36.Controls.Add(tb_ScreenSpecimenValidity);
			groupBox36.Controls.Add(label71);
			groupBox36.Location = new System.Drawing.Point(6, 180);
			groupBox36.Name = "groupBox36";
			groupBox36.Size = new System.Drawing.Size(942, 70);
			groupBox36.TabIndex = 8;
			groupBox36.TabStop = false;
			groupBox36.Text = "Specimen Validity";
            // 
            // label70
            // 
			label70.AutoSize = true;
			label70.Location = new System.Drawing.Point(8, 50);
			label70.Name = "label70";
			label70.Size = new System.Drawing.Size(36, 13);
			label70.TabIndex = 12;
			label70.Text = "Colors";
            // 
            // btn_ScreenSpecimenValidtyForeground
            // 
			btn_ScreenSpecimenValidtyForeground.Location = new System.Drawing.Point(150, 45);
			btn_ScreenSpecimenValidtyForeground.Name = "btn_ScreenSpecimenValidtyForeground";
			btn_ScreenSpecimenValidtyForeground.Size = new System.Drawing.Size(75, 23);
			btn_ScreenSpecimenValidtyForeground.TabIndex = 11;
			btn_ScreenSpecimenValidtyForeground.Text = "Foreground";
			btn_ScreenSpecimenValidtyForeground.UseVisualStyleBackColor = true;
			btn_ScreenSpecimenValidtyForeground.Click += btn_ScreenSpecimenValidtyForeground_Click;
            // 
            // btn_ScreenSpecimenValidtyBackground
            // 
			btn_ScreenSpecimenValidtyBackground.Location = new System.Drawing.Point(50, 45);
			btn_ScreenSpecimenValidtyBackground.Name = "btn_ScreenSpecimenValidtyBackground";
			btn_ScreenSpecimenValidtyBackground.Size = new System.Drawing.Size(75, 23);
			btn_ScreenSpecimenValidtyBackground.TabIndex = 10;
			btn_ScreenSpecimenValidtyBackground.Tag = "prescribed";
			btn_ScreenSpecimenValidtyBackground.Text = "Background";
			btn_ScreenSpecimenValidtyBackground.UseVisualStyleBackColor = true;
			btn_ScreenSpecimenValidtyBackground.Click += btn_ScreenSpecimenValidtyBackground_Click;
            // 
            // tb_ScreenSpecimenValidity
            // 
			tb_ScreenSpecimenValidity.Location = new System.Drawing.Point(50, 19);
			tb_ScreenSpecimenValidity.Name = "tb_ScreenSpecimenValidity";
			tb_ScreenSpecimenValidity.Size = new System.Drawing.Size(885, 20);
			tb_ScreenSpecimenValidity.TabIndex = 9;
			tb_ScreenSpecimenValidity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label71
            // 
			label71.AutoSize = true;
			label71.Location = new System.Drawing.Point(16, 22);
			label71.Name = "label71";
			label71.Size = new System.Drawing.Size(28, 13);
			label71.TabIndex = 8;
			label71.Text = "Text";
            // 
            // groupBox35
            // 
			groupBox35.Controls.Add(label68);
			groupBox35.Controls.Add(btb_ScreenPrescribedForeground);
			groupBox35.Controls.Add(btn_ScreenPrescribedBackground);
			groupBox35.Controls.Add(tb_ScreenPrescribedText);
			groupBox35.Controls.Add(label69);
			groupBox35.Location = new System.Drawing.Point(6, 98);
			groupBox35.Name = "groupBox35";
			groupBox35.Size = new System.Drawing.Size(943, 76);
			groupBox35.TabIndex = 7;
			groupBox35.TabStop = false;
			groupBox35.Text = "Prescribed";
            // 
            // label68
            // 
			label68.AutoSize = true;
			label68.Location = new System.Drawing.Point(10, 55);
			label68.Name = "label68";
			label68.Size = new System.Drawing.Size(36, 13);
			label68.TabIndex = 7;
			label68.Text = "Colors";
            // 
            // btb_ScreenPrescribedForeground
            // 
			btb_ScreenPrescribedForeground.Location = new System.Drawing.Point(152, 50);
			btb_ScreenPrescribedForeground.Name = "btb_ScreenPrescribedForeground";
			btb_ScreenPrescribedForeground.Size = new System.Drawing.Size(75, 23);
			btb_ScreenPrescribedForeground.TabIndex = 5;
			btb_ScreenPrescribedForeground.Text = "Foreground";
			btb_ScreenPrescribedForeground.UseVisualStyleBackColor = true;
			btb_ScreenPrescribedForeground.Click += btb_ScreenPrescribedForeground_Click;
            // 
            // btn_ScreenPrescribedBackground
            // 
			btn_ScreenPrescribedBackground.Location = new System.Drawing.Point(52, 50);
			btn_ScreenPrescribedBackground.Name = "btn_ScreenPrescribedBackground";
			btn_ScreenPrescribedBackground.Size = new System.Drawing.Size(75, 23);
			btn_ScreenPrescribedBackground.TabIndex = 4;
			btn_ScreenPrescribedBackground.Tag = "prescribed";
			btn_ScreenPrescribedBackground.Text = "Background";
			btn_ScreenPrescribedBackground.UseVisualStyleBackColor = true;
			btn_ScreenPrescribedBackground.Click += btn_ScreenPrescribedBackground_Click;
            // 
            // tb_ScreenPrescribedText
            // 
			tb_ScreenPrescribedText.Location = new System.Drawing.Point(52, 24);
			tb_ScreenPrescribedText.Name = "tb_ScreenPrescribedText";
			tb_ScreenPrescribedText.Size = new System.Drawing.Size(885, 20);
			tb_ScreenPrescribedText.TabIndex = 3;
			tb_ScreenPrescribedText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label69
            // 
			label69.AutoSize = true;
			label69.Location = new System.Drawing.Point(18, 27);
			label69.Name = "label69";
			label69.Size = new System.Drawing.Size(28, 13);
			label69.TabIndex = 1;
			label69.Text = "Text";
            // 
            // groupBox34
            // 
			groupBox34.Controls.Add(label56);
			groupBox34.Controls.Add(label59);
			groupBox34.Controls.Add(tb_ScreenSampleText);
			groupBox34.Controls.Add(tb_ScreenRequstorText);
			groupBox34.Controls.Add(tb_ScreenPatientText);
			groupBox34.Controls.Add(label60);
			groupBox34.Controls.Add(label62);
			groupBox34.Controls.Add(btn_ScreenHeaderForeground);
			groupBox34.Controls.Add(btn_ScreenHeaderBackground);
			groupBox34.Location = new System.Drawing.Point(6, 6);
			groupBox34.Name = "groupBox34";
			groupBox34.Size = new System.Drawing.Size(943, 86);
			groupBox34.TabIndex = 6;
			groupBox34.TabStop = false;
			groupBox34.Text = "Header";
            // 
            // label56
            // 
			label56.AutoSize = true;
			label56.Location = new System.Drawing.Point(52, 65);
			label56.Name = "label56";
			label56.Size = new System.Drawing.Size(97, 13);
			label56.TabIndex = 16;
			label56.Text = "Sample Information";
            // 
            // label59
            // 
			label59.AutoSize = true;
			label59.Location = new System.Drawing.Point(38, 39);
			label59.Name = "label59";
			label59.Size = new System.Drawing.Size(111, 13);
			label59.TabIndex = 15;
			label59.Text = "Requester Information";
            // 
            // tb_ScreenSampleText
            // 
			tb_ScreenSampleText.Location = new System.Drawing.Point(160, 62);
			tb_ScreenSampleText.Name = "tb_ScreenSampleText";
			tb_ScreenSampleText.Size = new System.Drawing.Size(305, 20);
			tb_ScreenSampleText.TabIndex = 14;
            // 
            // tb_ScreenRequstorText
            // 
			tb_ScreenRequstorText.Location = new System.Drawing.Point(160, 36);
			tb_ScreenRequstorText.Name = "tb_ScreenRequstorText";
			tb_ScreenRequstorText.Size = new System.Drawing.Size(305, 20);
			tb_ScreenRequstorText.TabIndex = 13;
            // 
            // tb_ScreenPatientText
            // 
			tb_ScreenPatientText.Location = new System.Drawing.Point(160, 10);
			tb_ScreenPatientText.Name = "tb_ScreenPatientText";
			tb_ScreenPatientText.Size = new System.Drawing.Size(305, 20);
			tb_ScreenPatientText.TabIndex = 12;
            // 
            // label60
            // 
			label60.AutoSize = true;
			label60.Location = new System.Drawing.Point(54, 13);
			label60.Name = "label60";
			label60.Size = new System.Drawing.Size(95, 13);
			label60.TabIndex = 11;
			label60.Text = "Patient Information";
            // 
            // label62
            // 
			label62.AutoSize = true;
			label62.Location = new System.Drawing.Point(514, 44);
			label62.Name = "label62";
			label62.Size = new System.Drawing.Size(36, 13);
			label62.TabIndex = 10;
			label62.Text = "Colors";
            // 
            // btn_ScreenHeaderForeground
            // 
			btn_ScreenHeaderForeground.Location = new System.Drawing.Point(656, 39);
			btn_ScreenHeaderForeground.Name = "btn_ScreenHeaderForeground";
			btn_ScreenHeaderForeground.Size = new System.Drawing.Size(75, 23);
			btn_ScreenHeaderForeground.TabIndex = 9;
			btn_ScreenHeaderForeground.Text = "Foreground";
			btn_ScreenHeaderForeground.UseVisualStyleBackColor = true;
			btn_ScreenHeaderForeground.Click += btn_ScreenHeaderForeground_Click;
            // 
            // btn_ScreenHeaderBackground
            // 
			btn_ScreenHeaderBackground.Location = new System.Drawing.Point(556, 39);
			btn_ScreenHeaderBackground.Name = "btn_ScreenHeaderBackground";
			btn_ScreenHeaderBackground.Size = new System.Drawing.Size(75, 23);
			btn_ScreenHeaderBackground.TabIndex = 8;
			btn_ScreenHeaderBackground.Text = "Background";
			btn_ScreenHeaderBackground.UseVisualStyleBackColor = true;
			btn_ScreenHeaderBackground.Click += btn_ScreenHeaderBackground_Click;
            // 
            // tab_Sample
            // 
			tab_Sample.Controls.Add(groupBox53);
			tab_Sample.Controls.Add(groupBox52);
			tab_Sample.Location = new System.Drawing.Point(4, 22);
			tab_Sample.Name = "tab_Sample";
			tab_Sample.Padding = new System.Windows.Forms.Padding(3);
			tab_Sample.Size = new System.Drawing.Size(955, 538);
			tab_Sample.TabIndex = 6;
			tab_Sample.Text = "Sample";
			tab_Sample.UseVisualStyleBackColor = true;
            // 
            // groupBox53
            // 
			groupBox53.Controls.Add(ckb_SampleIncluePrescribed);
			groupBox53.Controls.Add(label90);
			groupBox53.Controls.Add(btb_SsamplePrescribedForeground);
			groupBox53.Controls.Add(btn_SamplePrescribedBackground);
			groupBox53.Controls.Add(tb_SamplePrescribedText);
			groupBox53.Controls.Add(label91);
			groupBox53.Location = new System.Drawing.Point(6, 114);
			groupBox53.Name = "groupBox53";
			groupBox53.Size = new System.Drawing.Size(943, 89);
			groupBox53.TabIndex = 8;
			groupBox53.TabStop = false;
			groupBox53.Text = "Prescribed";
            // 
            // ckb_SampleIncluePrescribed
            // 
			ckb_SampleIncluePrescribed.AutoSize = true;
			ckb_SampleIncluePrescribed.Location = new System.Drawing.Point(470, 56);
			ckb_SampleIncluePrescribed.Name = "ckb_SampleIncluePrescribed";
			ckb_SampleIncluePrescribed.Size = new System.Drawing.Size(169, 17);
			ckb_SampleIncluePrescribed.TabIndex = 8;
			ckb_SampleIncluePrescribed.Text = "Include Prescribed Medication";
			ckb_SampleIncluePrescribed.UseVisualStyleBackColor = true;
            // 
            // label90
            // 
			label90.AutoSize = true;
			label90.Location = new System.Drawing.Point(10, 55);
			label90.Name = "label90";
			label90.Size = new System.Drawing.Size(36, 13);
			label90.TabIndex = 7;
			label90.Text = "Colors";
            // 
            // btb_SsamplePrescribedForeground
            // 
			btb_SsamplePrescribedForeground.Location = new System.Drawing.Point(152, 50);
			btb_SsamplePrescribedForeground.Name = "btb_SsamplePrescribedForeground";
			btb_SsamplePrescribedForeground.Size = new System.Drawing.Size(75, 23);
			btb_SsamplePrescribedForeground.TabIndex = 5;
			btb_SsamplePrescribedForeground.Text = "Foreground";
			btb_SsamplePrescribedForeground.UseVisualStyleBackColor = true;
			btb_SsamplePrescribedForeground.Click += btb_SsamplePrescribedForeground_Click;
            // 
            // btn_SamplePrescribedBackground
            // 
			btn_SamplePrescribedBackground.Location = new System.Drawing.Point(52, 50);
			btn_SamplePrescribedBackground.Name = "btn_SamplePrescribedBackground";
			btn_SamplePrescribedBackground.Size = new System.Drawing.Size(75, 23);
			btn_SamplePrescribedBackground.TabIndex = 4;
			btn_SamplePrescribedBackground.Tag = "prescribed";
			btn_SamplePrescribedBackground.Text = "Background";
			btn_SamplePrescribedBackground.UseVisualStyleBackColor = true;
			btn_SamplePrescribedBackground.Click += btn_SamplePrescribedBackground_Click;
            // 
            // tb_SamplePrescribedText
            // 
			tb_SamplePrescribedText.Location = new System.Drawing.Point(52, 24);
			tb_SamplePrescribedText.Name = "tb_SamplePrescribedText";
			tb_SamplePrescribedText.Size = new System.Drawing.Size(885, 20);
			tb_SamplePrescribedText.TabIndex = 3;
			tb_SamplePrescribedText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label91
            // 
			label91.AutoSize = true;
			label91.Location = new System.Drawing.Point(18, 27);
			label91.Name = "label91";
			label91.Size = new System.Drawing.Size(28, 13);
			label91.TabIndex = 1;
			label91.Text = "Text";
            // 
            // groupBox52
            // 
			groupBox52.Controls.Add(label86);
			groupBox52.Controls.Add(label87);
			groupBox52.Controls.Add(tb_SampleSampleText);
			groupBox52.Controls.Add(tb_SampleRequstorText);
			groupBox52.Controls.Add(tb_SamplePatientText);
			groupBox52.Controls.Add(label88);
			groupBox52.Controls.Add(label89);
			groupBox52.Controls.Add(btn_SampleHeaderForeground);
			groupBox52.Controls.Add(btn_SampleHeaderBackground);
			groupBox52.Location = new System.Drawing.Point(6, 22);
			groupBox52.Name = "groupBox52";
			groupBox52.Size = new System.Drawing.Size(943, 86);
			groupBox52.TabIndex = 7;
			groupBox52.TabStop = false;
			groupBox52.Text = "Header";
            // 
            // label86
            // 
			label86.AutoSize = true;
			label86.Location = new System.Drawing.Point(52, 65);
			label86.Name = "label86";
			label86.Size = new System.Drawing.Size(97, 13);
			label86.TabIndex = 16;
			label86.Text = "Sample Information";
            // 
            // label87
            // 
			label87.AutoSize = true;
			label87.Location = new System.Drawing.Point(38, 39);
			label87.Name = "label87";
			label87.Size = new System.Drawing.Size(111, 13);
			label87.TabIndex = 15;
			label87.Text = "Requester Information";
            // 
            // tb_SampleSampleText
            // 
			tb_SampleSampleText.Location = new System.Drawing.Point(160, 62);
			tb_SampleSampleText.Name = "tb_SampleSampleText";
			tb_SampleSampleText.Size = new System.Drawing.Size(305, 20);
			tb_SampleSampleText.TabIndex = 14;
            // 
            // tb_SampleRequstorText
            // 
			tb_SampleRequstorText.Location = new System.Drawing.Point(160, 36);
			tb_SampleRequstorText.Name = "tb_SampleRequstorText";
			tb_SampleRequstorText.Size = new System.Drawing.Size(305, 20);
			tb_SampleRequstorText.TabIndex = 13;
            // 
            // tb_SamplePatientText
            // 
			tb_SamplePatientText.Location = new System.Drawing.Point(160, 10);
			tb_SamplePatientText.Name = "tb_SamplePatientText";
			tb_SamplePatientText.Size = new System.Drawing.Size(305, 20);
			tb_SamplePatientText.TabIndex = 12;
            // 
            // label88
            // 
			label88.AutoSize = true;
			label88.Location = new System.Drawing.Point(54, 13);
			label88.Name = "label88";
			label88.Size = new System.Drawing.Size(95, 13);
			label88.TabIndex = 11;
			label88.Text = "Patient Information";
            // 
            // label89
            // 
			label89.AutoSize = true;
			label89.Location = new System.Drawing.Point(514, 44);
			label89.Name = "label89";
			label89.Size = new System.Drawing.Size(36, 13);
			label89.TabIndex = 10;
			label89.Text = "Colors";
            // 
            // btn_SampleHeaderForeground
            // 
			btn_SampleHeaderForeground.Location = new System.Drawing.Point(656, 39);
			btn_SampleHeaderForeground.Name = "btn_SampleHeaderForeground";
			btn_SampleHeaderForeground.Size = new System.Drawing.Size(75, 23);
			btn_SampleHeaderForeground.TabIndex = 9;
			btn_SampleHeaderForeground.Text = "Foreground";
			btn_SampleHeaderForeground.UseVisualStyleBackColor = true;
			btn_SampleHeaderForeground.Click += btn_SampleHeaderForeground_Click;
            // 
            // btn_SampleHeaderBackground
            // 
			btn_SampleHeaderBackground.Location = new System.Drawing.Point(556, 39);
			btn_SampleHeaderBackground.Name = "btn_SampleHeaderBackground";
			btn_SampleHeaderBackground.Size = new System.Drawing.Size(75, 23);
			btn_SampleHeaderBackground.TabIndex = 8;
			btn_SampleHeaderBackground.Text = "Background";
			btn_SampleHeaderBackground.UseVisualStyleBackColor = true;
			btn_SampleHeaderBackground.Click += btn_SampleHeaderBackground_Click;
            // 
            // gb_ReportType
            // 
			gb_ReportType.Controls.Add(groupBox26);
			gb_ReportType.Controls.Add(groupBox30);
			gb_ReportType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			gb_ReportType.Location = new System.Drawing.Point(709, 51);
			gb_ReportType.Name = "gb_ReportType";
			gb_ReportType.Size = new System.Drawing.Size(112, 25);
			gb_ReportType.TabIndex = 7;
			gb_ReportType.TabStop = false;
			gb_ReportType.Text = "Which reports would you like to Output";
			gb_ReportType.Visible = false;
            // 
            // groupBox26
            // 
			groupBox26.Controls.Add(radioButton1);
			groupBox26.Controls.Add(label6);
			groupBox26.Controls.Add(groupBox27);
			groupBox26.Controls.Add(groupBox28);
			groupBox26.Controls.Add(groupBox29);
			groupBox26.Controls.Add(lbl_XL_SampleView);
			groupBox26.Controls.Add(lbl_XL_SampleLegacyView);
			groupBox26.Controls.Add(label61);
			groupBox26.Controls.Add(rb_XL_Sample);
			groupBox26.Controls.Add(rb_XL_Sample_Legacy);
			groupBox26.Controls.Add(ntb_XL_Sample);
			groupBox26.Location = new System.Drawing.Point(17, 35);
			groupBox26.Name = "groupBox26";
			groupBox26.Size = new System.Drawing.Size(737, 136);
			groupBox26.TabIndex = 16;
			groupBox26.TabStop = false;
			groupBox26.Text = "Sample Report";
            // 
            // radioButton1
            // 
			radioButton1.AutoSize = true;
			radioButton1.Location = new System.Drawing.Point(26, 71);
			radioButton1.Name = "radioButton1";
			radioButton1.Size = new System.Drawing.Size(55, 17);
			radioButton1.TabIndex = 20;
			radioButton1.Text = "None";
			radioButton1.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(390, 12);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(85, 13);
			label6.TabIndex = 19;
			label6.Text = "Text Location";
            // 
            // groupBox27
            // 
			groupBox27.Controls.Add(radioButton4);
			groupBox27.Controls.Add(rb_XL_Sample_Signature_Footer);
			groupBox27.Controls.Add(rb_XL_Sample_Signature_Header);
			groupBox27.Controls.Add(label27);
			groupBox27.Location = new System.Drawing.Point(323, 96);
			groupBox27.Name = "groupBox27";
			groupBox27.Size = new System.Drawing.Size(313, 31);
			groupBox27.TabIndex = 18;
			groupBox27.TabStop = false;
            // 
            // radioButton4
            // 
			radioButton4.AutoSize = true;
			radioButton4.Checked = true;
			radioButton4.Location = new System.Drawing.Point(224, 9);
			radioButton4.Name = "radioButton4";
			radioButton4.Size = new System.Drawing.Size(66, 17);
			radioButton4.TabIndex = 23;
			radioButton4.TabStop = true;
			radioButton4.Text = "Neither";
			radioButton4.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Signature_Footer
            // 
			rb_XL_Sample_Signature_Footer.AutoSize = true;
			rb_XL_Sample_Signature_Footer.Location = new System.Drawing.Point(158, 9);
			rb_XL_Sample_Signature_Footer.Name = "rb_XL_Sample_Signature_Footer";
			rb_XL_Sample_Signature_Footer.Size = new System.Drawing.Size(61, 17);
			rb_XL_Sample_Signature_Footer.TabIndex = 15;
			rb_XL_Sample_Signature_Footer.TabStop = true;
			rb_XL_Sample_Signature_Footer.Text = "Footer";
			rb_XL_Sample_Signature_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Signature_Header
            // 
			rb_XL_Sample_Signature_Header.AutoSize = true;
			rb_XL_Sample_Signature_Header.Location = new System.Drawing.Point(86, 9);
			rb_XL_Sample_Signature_Header.Name = "rb_XL_Sample_Signature_Header";
			rb_XL_Sample_Signature_Header.Size = new System.Drawing.Size(66, 17);
			rb_XL_Sample_Signature_Header.TabIndex = 14;
			rb_XL_Sample_Signature_Header.TabStop = true;
			rb_XL_Sample_Signature_Header.Text = "Header";
			rb_XL_Sample_Signature_Header.UseVisualStyleBackColor = true;
            // 
            // label27
            // 
			label27.AutoSize = true;
			label27.Location = new System.Drawing.Point(19, 11);
			label27.Name = "label27";
			label27.Size = new System.Drawing.Size(61, 13);
			label27.TabIndex = 13;
			label27.Text = "Signature";
            // 
            // groupBox28
            // 
			groupBox28.Controls.Add(radioButton3);
			groupBox28.Controls.Add(rb_XL_Sample_Screen_Footer);
			groupBox28.Controls.Add(rb_XL_Sample_Screen_Header);
			groupBox28.Controls.Add(label28);
			groupBox28.Location = new System.Drawing.Point(323, 60);
			groupBox28.Name = "groupBox28";
			groupBox28.Size = new System.Drawing.Size(313, 31);
			groupBox28.TabIndex = 17;
			groupBox28.TabStop = false;
            // 
            // radioButton3
            // 
			radioButton3.AutoSize = true;
			radioButton3.Checked = true;
			radioButton3.Location = new System.Drawing.Point(225, 9);
			radioButton3.Name = "radioButton3";
			radioButton3.Size = new System.Drawing.Size(66, 17);
			radioButton3.TabIndex = 22;
			radioButton3.TabStop = true;
			radioButton3.Text = "Neither";
			radioButton3.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Screen_Footer
            // 
			rb_XL_Sample_Screen_Footer.AutoSize = true;
			rb_XL_Sample_Screen_Footer.Location = new System.Drawing.Point(158, 9);
			rb_XL_Sample_Screen_Footer.Name = "rb_XL_Sample_Screen_Footer";
			rb_XL_Sample_Screen_Footer.Size = new System.Drawing.Size(61, 17);
			rb_XL_Sample_Screen_Footer.TabIndex = 15;
			rb_XL_Sample_Screen_Footer.TabStop = true;
			rb_XL_Sample_Screen_Footer.Text = "Footer";
			rb_XL_Sample_Screen_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Screen_Header
            // 
			rb_XL_Sample_Screen_Header.AutoSize = true;
			rb_XL_Sample_Screen_Header.Location = new System.Drawing.Point(86, 9);
			rb_XL_Sample_Screen_Header.Name = "rb_XL_Sample_Screen_Header";
			rb_XL_Sample_Screen_Header.Size = new System.Drawing.Size(66, 17);
			rb_XL_Sample_Screen_Header.TabIndex = 14;
			rb_XL_Sample_Screen_Header.TabStop = true;
			rb_XL_Sample_Screen_Header.Text = "Header";
			rb_XL_Sample_Screen_Header.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
			label28.AutoSize = true;
			label28.Location = new System.Drawing.Point(6, 11);
			label28.Name = "label28";
			label28.Size = new System.Drawing.Size(78, 13);
			label28.TabIndex = 13;
			label28.Text = "Drug Screen";
            // 
            // groupBox29
            // 
			groupBox29.Controls.Add(radioButton2);
			groupBox29.Controls.Add(rb_XL_Sample_Base_Footer);
			groupBox29.Controls.Add(rb_XL_Sample_Base_Header);
			groupBox29.Controls.Add(label58);
			groupBox29.Location = new System.Drawing.Point(323, 23);
			groupBox29.Name = "groupBox29";
			groupBox29.Size = new System.Drawing.Size(313, 31);
			groupBox29.TabIndex = 16;
			groupBox29.TabStop = false;
            // 
            // radioButton2
            // 
			radioButton2.AutoSize = true;
			radioButton2.Checked = true;
			radioButton2.Location = new System.Drawing.Point(224, 9);
			radioButton2.Name = "radioButton2";
			radioButton2.Size = new System.Drawing.Size(66, 17);
			radioButton2.TabIndex = 21;
			radioButton2.TabStop = true;
			radioButton2.Text = "Neither";
			radioButton2.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Base_Footer
            // 
			rb_XL_Sample_Base_Footer.AutoSize = true;
			rb_XL_Sample_Base_Footer.Location = new System.Drawing.Point(158, 9);
			rb_XL_Sample_Base_Footer.Name = "rb_XL_Sample_Base_Footer";
			rb_XL_Sample_Base_Footer.Size = new System.Drawing.Size(61, 17);
			rb_XL_Sample_Base_Footer.TabIndex = 15;
			rb_XL_Sample_Base_Footer.TabStop = true;
			rb_XL_Sample_Base_Footer.Text = "Footer";
			rb_XL_Sample_Base_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Base_Header
            // 
			rb_XL_Sample_Base_Header.AutoSize = true;
			rb_XL_Sample_Base_Header.Location = new System.Drawing.Point(86, 9);
			rb_XL_Sample_Base_Header.Name = "rb_XL_Sample_Base_Header";
			rb_XL_Sample_Base_Header.Size = new System.Drawing.Size(66, 17);
			rb_XL_Sample_Base_Header.TabIndex = 14;
			rb_XL_Sample_Base_Header.TabStop = true;
			rb_XL_Sample_Base_Header.Text = "Header";
			rb_XL_Sample_Base_Header.UseVisualStyleBackColor = true;
            // 
            // label58
            // 
			label58.AutoSize = true;
			label58.Location = new System.Drawing.Point(45, 11);
			label58.Name = "label58";
			label58.Size = new System.Drawing.Size(35, 13);
			label58.TabIndex = 13;
			label58.Text = "Base";
            // 
            // lbl_XL_SampleView
            // 
			lbl_XL_SampleView.AutoSize = true;
			lbl_XL_SampleView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
			lbl_XL_SampleView.ForeColor = System.Drawing.Color.MediumBlue;
			lbl_XL_SampleView.Location = new System.Drawing.Point(219, 52);
			lbl_XL_SampleView.Name = "lbl_XL_SampleView";
			lbl_XL_SampleView.Size = new System.Drawing.Size(79, 13);
			lbl_XL_SampleView.TabIndex = 12;
			lbl_XL_SampleView.Tag = "xl_Sample.pdf";
			lbl_XL_SampleView.Text = "View Sample";
			lbl_XL_SampleView.Click += ViewSampleReport;
            // 
            // lbl_XL_SampleLegacyView
            // 
			lbl_XL_SampleLegacyView.AutoSize = true;
			lbl_XL_SampleLegacyView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
			lbl_XL_SampleLegacyView.ForeColor = System.Drawing.Color.MediumBlue;
			lbl_XL_SampleLegacyView.Location = new System.Drawing.Point(219, 29);
			lbl_XL_SampleLegacyView.Name = "lbl_XL_SampleLegacyView";
			lbl_XL_SampleLegacyView.Size = new System.Drawing.Size(79, 13);
			lbl_XL_SampleLegacyView.TabIndex = 11;
			lbl_XL_SampleLegacyView.Tag = "LegacySample.pdf";
			lbl_XL_SampleLegacyView.Text = "View Sample";
			lbl_XL_SampleLegacyView.Click += ViewSampleReport;
            // 
            // label61
            // 
			label61.AutoSize = true;
			label61.Location = new System.Drawing.Point(47, 100);
			label61.Name = "label61";
			label61.Size = new System.Drawing.Size(76, 13);
			label61.TabIndex = 10;
			label61.Text = "Ouput Order";
            // 
            // rb_XL_Sample
            // 
			rb_XL_Sample.AutoSize = true;
			rb_XL_Sample.Location = new System.Drawing.Point(26, 50);
			rb_XL_Sample.Name = "rb_XL_Sample";
			rb_XL_Sample.Size = new System.Drawing.Size(66, 17);
			rb_XL_Sample.TabIndex = 1;
			rb_XL_Sample.Text = "Sample";
			rb_XL_Sample.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Sample_Legacy
            // 
			rb_XL_Sample_Legacy.AutoSize = true;
			rb_XL_Sample_Legacy.Location = new System.Drawing.Point(26, 27);
			rb_XL_Sample_Legacy.Name = "rb_XL_Sample_Legacy";
			rb_XL_Sample_Legacy.Size = new System.Drawing.Size(111, 17);
			rb_XL_Sample_Legacy.TabIndex = 0;
			rb_XL_Sample_Legacy.Text = "Legacy Sample";
			rb_XL_Sample_Legacy.UseVisualStyleBackColor = true;
            // 
            // ntb_XL_Sample
            // 
			ntb_XL_Sample.Location = new System.Drawing.Point(17, 97);
			ntb_XL_Sample.Maximum = 0;
			ntb_XL_Sample.MaxLength = 1;
			ntb_XL_Sample.Name = "ntb_XL_Sample";
			ntb_XL_Sample.Size = new System.Drawing.Size(24, 20);
			ntb_XL_Sample.TabIndex = 9;
			ntb_XL_Sample.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // groupBox30
            // 
			groupBox30.Controls.Add(rb_XL_Screen_None);
			groupBox30.Controls.Add(lbl_XL_ScreenView);
			groupBox30.Controls.Add(label67);
			groupBox30.Controls.Add(rb_XL_Screen_Screen);
			groupBox30.Controls.Add(label63);
			groupBox30.Controls.Add(ntb_DrugScreenOrder);
			groupBox30.Controls.Add(groupBox31);
			groupBox30.Controls.Add(groupBox32);
			groupBox30.Controls.Add(groupBox33);
			groupBox30.Controls.Add(lbl_XL_ScreenLegacyView);
			groupBox30.Controls.Add(rb_XL_Screen_Legacy);
			groupBox30.Location = new System.Drawing.Point(17, 184);
			groupBox30.Name = "groupBox30";
			groupBox30.Size = new System.Drawing.Size(737, 136);
			groupBox30.TabIndex = 17;
			groupBox30.TabStop = false;
			groupBox30.Text = "Drug Screen Report";
            // 
            // rb_XL_Screen_None
            // 
			rb_XL_Screen_None.AutoSize = true;
			rb_XL_Screen_None.Checked = true;
			rb_XL_Screen_None.Location = new System.Drawing.Point(26, 73);
			rb_XL_Screen_None.Name = "rb_XL_Screen_None";
			rb_XL_Screen_None.Size = new System.Drawing.Size(85, 17);
			rb_XL_Screen_None.TabIndex = 23;
			rb_XL_Screen_None.TabStop = true;
			rb_XL_Screen_None.Text = "No Screen";
			rb_XL_Screen_None.UseVisualStyleBackColor = true;
            // 
            // lbl_XL_ScreenView
            // 
			lbl_XL_ScreenView.AutoSize = true;
			lbl_XL_ScreenView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
			lbl_XL_ScreenView.ForeColor = System.Drawing.Color.MediumBlue;
			lbl_XL_ScreenView.Location = new System.Drawing.Point(217, 52);
			lbl_XL_ScreenView.Name = "lbl_XL_ScreenView";
			lbl_XL_ScreenView.Size = new System.Drawing.Size(79, 13);
			lbl_XL_ScreenView.TabIndex = 22;
			lbl_XL_ScreenView.Tag = "xl_Screen.pdf";
			lbl_XL_ScreenView.Text = "View Sample";
			lbl_XL_ScreenView.Click += ViewSampleReport;
            // 
            // label67
            // 
			label67.AutoSize = true;
			label67.Location = new System.Drawing.Point(47, 105);
			label67.Name = "label67";
			label67.Size = new System.Drawing.Size(80, 13);
			label67.TabIndex = 21;
			label67.Text = "Output Order";
            // 
            // rb_XL_Screen_Screen
            // 
			rb_XL_Screen_Screen.AutoSize = true;
			rb_XL_Screen_Screen.Location = new System.Drawing.Point(26, 50);
			rb_XL_Screen_Screen.Name = "rb_XL_Screen_Screen";
			rb_XL_Screen_Screen.Size = new System.Drawing.Size(96, 17);
			rb_XL_Screen_Screen.TabIndex = 20;
			rb_XL_Screen_Screen.Text = "Drug Screen";
			rb_XL_Screen_Screen.UseVisualStyleBackColor = true;
            // 
            // label63
            // 
			label63.AutoSize = true;
			label63.Location = new System.Drawing.Point(393, 12);
			label63.Name = "label63";
			label63.Size = new System.Drawing.Size(85, 13);
			label63.TabIndex = 19;
			label63.Text = "Text Location";
            // 
            // ntb_DrugScreenOrder
            // 
			ntb_DrugScreenOrder.Location = new System.Drawing.Point(17, 102);
			ntb_DrugScreenOrder.Maximum = 0;
			ntb_DrugScreenOrder.MaxLength = 1;
			ntb_DrugScreenOrder.Name = "ntb_DrugScreenOrder";
			ntb_DrugScreenOrder.Size = new System.Drawing.Size(24, 20);
			ntb_DrugScreenOrder.TabIndex = 9;
			ntb_DrugScreenOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // groupBox31
            // 
			groupBox31.Controls.Add(radioButton7);
			groupBox31.Controls.Add(rb_XL_Screen_Signature_Footer);
			groupBox31.Controls.Add(rb_XL_Screen_Signature_Header);
			groupBox31.Controls.Add(label64);
			groupBox31.Location = new System.Drawing.Point(326, 96);
			groupBox31.Name = "groupBox31";
			groupBox31.Size = new System.Drawing.Size(310, 31);
			groupBox31.TabIndex = 18;
			groupBox31.TabStop = false;
            // 
            // radioButton7
            // 
			radioButton7.AutoSize = true;
			radioButton7.Checked = true;
			radioButton7.Location = new System.Drawing.Point(221, 9);
			radioButton7.Name = "radioButton7";
			radioButton7.Size = new System.Drawing.Size(66, 17);
			radioButton7.TabIndex = 24;
			radioButton7.TabStop = true;
			radioButton7.Text = "Neither";
			radioButton7.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Screen_Signature_Footer
            // 
			rb_XL_Screen_Signature_Footer.AutoSize = true;
			rb_XL_Screen_Signature_Footer.Location = new System.Drawing.Point(158, 9);
			rb_XL_Screen_Signature_Footer.Name = "rb_XL_Screen_Signature_Footer";
			rb_XL_Screen_Signature_Footer.Size = new System.Drawing.Size(61, 17);
			rb_XL_Screen_Signature_Footer.TabIndex = 15;
			rb_XL_Screen_Signature_Footer.TabStop = true;
			rb_XL_Screen_Signature_Footer.Text = "Footer";
			rb_XL_Screen_Signature_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Screen_Signature_Header
            // 
			rb_XL_Screen_Signature_Header.AutoSize = true;
			rb_XL_Screen_Signature_Header.Location = new System.Drawing.Point(86, 9);
			rb_XL_Screen_Signature_Header.Name = "rb_XL_Screen_Signature_Header";
			rb_XL_Screen_Signature_Header.Size = new System.Drawing.Size(66, 17);
			rb_XL_Screen_Signature_Header.TabIndex = 14;
			rb_XL_Screen_Signature_Header.TabStop = true;
			rb_XL_Screen_Signature_Header.Text = "Header";
			rb_XL_Screen_Signature_Header.UseVisualStyleBackColor = true;
            // 
            // label64
            // 
			label64.AutoSize = true;
			label64.Location = new System.Drawing.Point(19, 11);
			label64.Name = "label64";
			label64.Size = new System.Drawing.Size(61, 13);
			label64.TabIndex = 13;
			label64.Text = "Signature";
            // 
            // groupBox32
            // 
			groupBox32.Controls.Add(radioButton6);
			groupBox32.Controls.Add(rb_XL_Screen_Screen_Footer);
			groupBox32.Controls.Add(rb_XL_Screen_Screen_Header);
			groupBox32.Controls.Add(label65);
			groupBox32.Location = new System.Drawing.Point(326, 60);
			groupBox32.Name = "groupBox32";
			groupBox32.Size = new System.Drawing.Size(310, 31);
			groupBox32.TabIndex = 17;
			groupBox32.TabStop = false;
            // 
            // radioButton6
            // 
			radioButton6.AutoSize = true;
			radioButton6.Checked = true;
			radioButton6.Location = new System.Drawing.Point(221, 9);
			radioButton6.Name = "radioButton6";
			radioButton6.Size = new System.Drawing.Size(66, 17);
			radioButton6.TabIndex = 23;
			radioButton6.TabStop = true;
			radioButton6.Text = "Neither";
			radioButton6.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Screen_Screen_Footer
            // 
			rb_XL_Screen_Screen_Footer.AutoSize = true;
			rb_XL_Screen_Screen_Footer.Location = new System.Drawing.Point(158, 9);
			rb_XL_Screen_Screen_Footer.Name = "rb_XL_Screen_Screen_Footer";
			rb_XL_Screen_Screen_Footer.Size = new System.Drawing.Size(61, 17);
			rb_XL_Screen_Screen_Footer.TabIndex = 15;
			rb_XL_Screen_Screen_Footer.TabStop = true;
			rb_XL_Screen_Screen_Footer.Text = "Footer";
			rb_XL_Screen_Screen_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Screen_Screen_Header
            // 
			rb_XL_Screen_Screen_Header.AutoSize = true;
			rb_XL_Screen_Screen_Header.Location = new System.Drawing.Point(86, 9);
			rb_XL_Screen_Screen_Header.Name = "rb_XL_Screen_Screen_Header";
			rb_XL_Screen_Screen_Header.Size = new System.Drawing.Size(66, 17);
			rb_XL_Screen_Screen_Header.TabIndex = 14;
			rb_XL_Screen_Screen_Header.TabStop = true;
			rb_XL_Screen_Screen_Header.Text = "Header";
			rb_XL_Screen_Screen_Header.UseVisualStyleBackColor = true;
            // 
            // label65
            // 
			label65.AutoSize = true;
			label65.Location = new System.Drawing.Point(6, 11);
			label65.Name = "label65";
			label65.Size = new System.Drawing.Size(78, 13);
			label65.TabIndex = 13;
			label65.Text = "Drug Screen";
            // 
            // groupBox33
            // 
			groupBox33.Controls.Add(radioButton5);
			groupBox33.Controls.Add(rb_XL_Screen_Base_Footer);
			groupBox33.Controls.Add(rb_XL_Screen_Base_Header);
			groupBox33.Controls.Add(label66);
			groupBox33.Location = new System.Drawing.Point(326, 23);
			groupBox33.Name = "groupBox33";
			groupBox33.Size = new System.Drawing.Size(310, 31);
			groupBox33.TabIndex = 16;
			groupBox33.TabStop = false;
            // 
            // radioButton5
            // 
			radioButton5.AutoSize = true;
			radioButton5.Checked = true;
			radioButton5.Location = new System.Drawing.Point(221, 9);
			radioButton5.Name = "radioButton5";
			radioButton5.Size = new System.Drawing.Size(66, 17);
			radioButton5.TabIndex = 22;
			radioButton5.TabStop = true;
			radioButton5.Text = "Neither";
			radioButton5.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Screen_Base_Footer
            // 
			rb_XL_Screen_Base_Footer.AutoSize = true;
			rb_XL_Screen_Base_Footer.Location = new System.Drawing.Point(158, 9);
			rb_XL_Screen_Base_Footer.Name = "rb_XL_Screen_Base_Footer";
			rb_XL_Screen_Base_Footer.Size = new System.Drawing.Size(61, 17);
			rb_XL_Screen_Base_Footer.TabIndex = 15;
			rb_XL_Screen_Base_Footer.TabStop = true;
			rb_XL_Screen_Base_Footer.Text = "Footer";
			rb_XL_Screen_Base_Footer.UseVisualStyleBackColor = true;
            // 
            // rb_XL_Screen_Base_Header
            // 
			rb_XL_Screen_Base_Header.AutoSize = true;
			rb_XL_Screen_Base_Header.Location = new System.Drawing.Point(86, 9);
			rb_XL_Screen_Base_Header.Name = "rb_XL_Screen_Base_Header";
			rb_XL_Screen_Base_Header.Size = new System.Drawing.Size(66, 17);
			rb_XL_Screen_Base_Header.TabIndex = 14;
			rb_XL_Screen_Base_Header.TabStop = true;
			rb_XL_Screen_Base_Header.Text = "Header";
			rb_XL_Screen_Base_Header.UseVisualStyleBackColor = true;
            // 
            // label66
            // 
			label66.AutoSize = true;
			label66.Location = new System.Drawing.Point(45, 11);
			label66.Name = "label66";
			label66.Size = new System.Drawing.Size(35, 13);
			label66.TabIndex = 13;
			label66.Text = "Base";
            // 
            // lbl_XL_ScreenLegacyView
            // 
			lbl_XL_ScreenLegacyView.AutoSize = true;
			lbl_XL_ScreenLegacyView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
			lbl_XL_ScreenLegacyView.ForeColor = System.Drawing.Color.MediumBlue;
			lbl_XL_ScreenLegacyView.Location = new System.Drawing.Point(217, 29);
			lbl_XL_ScreenLegacyView.Name = "lbl_XL_ScreenLegacyView";
			lbl_XL_ScreenLegacyView.Size = new System.Drawing.Size(79, 13);
			lbl_XL_ScreenLegacyView.TabIndex = 11;
			lbl_XL_ScreenLegacyView.Tag = "LegacyScreen.pdf";
			lbl_XL_ScreenLegacyView.Text = "View Sample";
			lbl_XL_ScreenLegacyView.Click += ViewSampleReport;
            // 
            // rb_XL_Screen_Legacy
            // 
			rb_XL_Screen_Legacy.AutoSize = true;
			rb_XL_Screen_Legacy.Location = new System.Drawing.Point(26, 27);
			rb_XL_Screen_Legacy.Name = "rb_XL_Screen_Legacy";
			rb_XL_Screen_Legacy.Size = new System.Drawing.Size(110, 17);
			rb_XL_Screen_Legacy.TabIndex = 0;
			rb_XL_Screen_Legacy.Text = "Legacy Screen";
			rb_XL_Screen_Legacy.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
			label7.AutoSize = true;
			label7.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label7.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
			label7.Location = new System.Drawing.Point(26, 43);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(152, 16);
			label7.TabIndex = 68;
			label7.Text = "System Parameters";
            // 
            // err
            // 
			err.ContainerControl = this;
            // 
            // ckb_ScreenConsistency
            // 
			ckb_ScreenConsistency.AutoSize = true;
			ckb_ScreenConsistency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			ckb_ScreenConsistency.Location = new System.Drawing.Point(501, 192);
			ckb_ScreenConsistency.Name = "ckb_ScreenConsistency";
			ckb_ScreenConsistency.Size = new System.Drawing.Size(237, 17);
			ckb_ScreenConsistency.TabIndex = 82;
			ckb_ScreenConsistency.Text = "Apply Consistency Check on Screens";
			ckb_ScreenConsistency.UseVisualStyleBackColor = true;
            // 
            // ckb_MedRequired
            // 
			ckb_MedRequired.AutoSize = true;
			ckb_MedRequired.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			ckb_MedRequired.Location = new System.Drawing.Point(501, 169);
			ckb_MedRequired.Name = "ckb_MedRequired";
			ckb_MedRequired.Size = new System.Drawing.Size(289, 17);
			ckb_MedRequired.TabIndex = 83;
			ckb_MedRequired.Text = "Require at least one Medication in Order Entry";
			ckb_MedRequired.UseVisualStyleBackColor = true;
            // 
            // ckb_SummaryAlways
            // 
			ckb_SummaryAlways.AutoSize = true;
			ckb_SummaryAlways.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			ckb_SummaryAlways.Location = new System.Drawing.Point(501, 215);
			ckb_SummaryAlways.Name = "ckb_SummaryAlways";
			ckb_SummaryAlways.Size = new System.Drawing.Size(288, 17);
			ckb_SummaryAlways.TabIndex = 84;
			ckb_SummaryAlways.Text = "Always Output Summary if Confirmation Orderd";
			ckb_SummaryAlways.UseVisualStyleBackColor = true;
            // 
            // cSysMaint
            // 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(label7);
			Controls.Add(tab_Control);
			Controls.Add(gb_ReportType);
			Controls.Add(menuStrip1);
			Controls.Add(lbl_Feedback);
			Name = "cSysMaint";
			Size = new System.Drawing.Size(1024, 710);
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			tab_Control.ResumeLayout(false);
			tab_Parms.ResumeLayout(false);
			tab_Parms.PerformLayout();
			groupBox45.ResumeLayout(false);
			groupBox45.PerformLayout();
			groupBox44.ResumeLayout(false);
			groupBox44.PerformLayout();
			groupBox43.ResumeLayout(false);
			groupBox43.PerformLayout();
			groupBox42.ResumeLayout(false);
			groupBox42.PerformLayout();
			tab_flags.ResumeLayout(false);
			tab_flags.PerformLayout();
			((System.ComponentModel.ISupportInitialize)fg_Flags).EndInit();
			Tab_Workstations.ResumeLayout(false);
			gb_Workstation.ResumeLayout(false);
			gb_Workstation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)fg_Clients).EndInit();
			tab_ReportOptions.ResumeLayout(false);
			tabControlReport.ResumeLayout(false);
			ntb_DrugScreen.ResumeLayout(false);
			gb_PainManagement.ResumeLayout(false);
			gb_PainManagement.PerformLayout();
			groupBox54.ResumeLayout(false);
			groupBox54.PerformLayout();
			gb_PMcum.ResumeLayout(false);
			gb_PMcum.PerformLayout();
			gb_PMsummary.ResumeLayout(false);
			gb_PMsummary.PerformLayout();
			groupBox37.ResumeLayout(false);
			groupBox37.PerformLayout();
			groupBox38.ResumeLayout(false);
			groupBox38.PerformLayout();
			groupBox39.ResumeLayout(false);
			groupBox39.PerformLayout();
			groupBox13.ResumeLayout(false);
			groupBox13.PerformLayout();
			groupBox14.ResumeLayout(false);
			groupBox14.PerformLayout();
			groupBox15.ResumeLayout(false);
			groupBox15.PerformLayout();
			groupBox16.ResumeLayout(false);
			groupBox16.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			groupBox12.ResumeLayout(false);
			groupBox12.PerformLayout();
			groupBox11.ResumeLayout(false);
			groupBox11.PerformLayout();
			groupBox10.ResumeLayout(false);
			groupBox10.PerformLayout();
			tab_Header.ResumeLayout(false);
			groupBox17.ResumeLayout(false);
			groupBox17.PerformLayout();
			gb_Practice.ResumeLayout(false);
			gb_Practice.PerformLayout();
			gb_SampleHeader.ResumeLayout(false);
			gb_SampleHeader.PerformLayout();
			gp_Patient.ResumeLayout(false);
			gp_Patient.PerformLayout();
			gb_ReportHeader.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pb_logo).EndInit();
			gb_HeaderPos.ResumeLayout(false);
			gb_HeaderPos.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			tab_Results.ResumeLayout(false);
			groupBox47.ResumeLayout(false);
			groupBox51.ResumeLayout(false);
			groupBox51.PerformLayout();
			groupBox50.ResumeLayout(false);
			groupBox50.PerformLayout();
			groupBox49.ResumeLayout(false);
			groupBox49.PerformLayout();
			groupBox48.ResumeLayout(false);
			groupBox48.PerformLayout();
			groupBox46.ResumeLayout(false);
			groupBox46.PerformLayout();
			gb_Results.ResumeLayout(false);
			gb_Results.PerformLayout();
			groupBox9.ResumeLayout(false);
			groupBox9.PerformLayout();
			groupBox4.ResumeLayout(false);
			groupBox6.ResumeLayout(false);
			groupBox6.PerformLayout();
			groupBox8.ResumeLayout(false);
			groupBox8.PerformLayout();
			groupBox5.ResumeLayout(false);
			groupBox5.PerformLayout();
			groupBox7.ResumeLayout(false);
			groupBox7.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			tab_Footers.ResumeLayout(false);
			gb_SignatureFooter.ResumeLayout(false);
			gb_SignatureFooter.PerformLayout();
			gb_ThresholdFooter.ResumeLayout(false);
			gb_ThresholdFooter.PerformLayout();
			gb_BaseFooter.ResumeLayout(false);
			gb_BaseFooter.PerformLayout();
			tab_PMSummary.ResumeLayout(false);
			gb_SpecimenValidity.ResumeLayout(false);
			gb_SpecimenValidity.PerformLayout();
			gb_Header.ResumeLayout(false);
			gb_Header.PerformLayout();
			gb_NotReported.ResumeLayout(false);
			gb_NotReported.PerformLayout();
			gb_Present.ResumeLayout(false);
			gb_Present.PerformLayout();
			gb_NotConsistent.ResumeLayout(false);
			gb_NotConsistent.PerformLayout();
			gb_Consistent.ResumeLayout(false);
			gb_Consistent.PerformLayout();
			gb_Prescribed.ResumeLayout(false);
			gb_Prescribed.PerformLayout();
			tab_PMScreen.ResumeLayout(false);
			groupBox40.ResumeLayout(false);
			groupBox40.PerformLayout();
			groupBox36.ResumeLayout(false);
			groupBox36.PerformLayout();
			groupBox35.ResumeLayout(false);
			groupBox35.PerformLayout();
			groupBox34.ResumeLayout(false);
			groupBox34.PerformLayout();
			tab_Sample.ResumeLayout(false);
			groupBox53.ResumeLayout(false);
			groupBox53.PerformLayout();
			groupBox52.ResumeLayout(false);
			groupBox52.PerformLayout();
			gb_ReportType.ResumeLayout(false);
			groupBox26.ResumeLayout(false);
			groupBox26.PerformLayout();
			groupBox27.ResumeLayout(false);
			groupBox27.PerformLayout();
			groupBox28.ResumeLayout(false);
			groupBox28.PerformLayout();
			groupBox29.ResumeLayout(false);
			groupBox29.PerformLayout();
			groupBox30.ResumeLayout(false);
			groupBox30.PerformLayout();
			groupBox31.ResumeLayout(false);
			groupBox31.PerformLayout();
			groupBox32.ResumeLayout(false);
			groupBox32.PerformLayout();
			groupBox33.ResumeLayout(false);
			groupBox33.PerformLayout();
			((System.ComponentModel.ISupportInitialize)err).EndInit();
			ResumeLayout(false);
			PerformLayout();
        }

    }
}
