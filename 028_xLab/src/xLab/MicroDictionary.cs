/*
 * A tabbed editor for the microbiology lab's lookup dictionaries: sources, organism classes,
 * organisms, antibiotics, MIC codes, MIC sensitivities, smears and media. Every section follows
 * the same cycle. A Populate method rebuilds its grid from the model's Read() and keeps each DTO
 * in a hidden "object" column. The grid's MouseUp handler highlights the clicked row and copies
 * that DTO into the section's group box. The New button starts an empty DTO, and Save validates,
 * writes back through InsertOrUpdate and repopulates. For each section, an m_Current*Row field and
 * its m_Current*Dto hold the selection: a row above 0 means an existing record is being edited,
 * and -1 means a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xLab.Common.Models;
using xWidgets;
using xLab.Enums;

namespace xLab;
/// <summary>
/// This class is used to set up the a dictionary of values specific to the microbiology lab
/// Other classe use these dictionaries for values specific to those objects
/// </summary>
public partial class MicroDictionary : UserControl, IControlInit
    {
    #region Initialization
    /// <summary>
    /// Only builds the designer controls; the styles, combo contents and first grid fill wait for
    /// InitControl.
    /// </summary>
    public MicroDictionary ()
        {
        InitializeComponent();
        }
    /// <summary>
    /// Must run before any row is clicked, because the MouseUp handlers assign csSelected and
    /// csNotSelected, which stay null until this method creates them.
    /// </summary>
    public void InitControl ( )
        {
        MenuColors.SetScreenToolStrip( menuStrip1 );
        // Both styles are added to fg_Sources' style collection, but the MouseUp handlers apply
        // them to rows in all eight grids.
        csSelected = fg_Sources.Styles.Add("Selected");
        csSelected.BackColor = Color.Blue;
        csSelected.ForeColor = Color.White;
        // The two styles differ only in colour; both use a bold copy of the control's own font.
        csSelected.Font = new System.Drawing.Font(this.Font, FontStyle.Bold);
        csNotSelected = fg_Sources.Styles.Add("NotSelected");
        csNotSelected.BackColor = Color.White;
        csNotSelected.ForeColor = Color.Black;
        csNotSelected.Font = new System.Drawing.Font(this.Font, FontStyle.Bold);

        // Fill the Sample Type Combo box - we assume that SampleTypeModel
        // has been populated
        cb_SampleType.DataSource = null;
        // DataSource is cleared first because WinForms does not allow Items to be changed while a
        // data source is bound.
        cb_SampleType.Items.Clear();
        // With ValueMember st_idx, SelectedValue later carries the sample type index, which is the
        // value stored in src_type on save.
        cb_SampleType.DataSource = SampleTypeModel.Persistent;
        cb_SampleType.DisplayMember = "st_desc";
        cb_SampleType.ValueMember = "st_idx";
        // Starting with no selection means a new source must pick a type; the Source save rejects
        // SelectedIndex -1.
        cb_SampleType.SelectedIndex = -1;

        // SetGbVisibility has an empty body, so this call changes nothing.
        SetGbVisibility(null);
        // Grids are otherwise filled only from Tab_Control_SelectedTabChanged. The Sources tab is
        // selected at startup (SelectedTabIndex 0), so it gets no change event and has to be
        // filled here.
        PopulateFgSources();

        // Now organims classes.. the generic combo box thingy knows how to do the work for us
        gcb_OrgClass.DisableSelectedIndexChanged();
        // Each combo is filled from its model's MakeCbOptions with four null arguments plus a
        // one-item list holding the DTO's Select entry. The organism class fill is wrapped in
        // DisableSelectedIndexChanged/EnableSelectedIndexChanged.
        gcb_OrgClass.SetComboEx( MicroOrgClassModel.MakeCbOptions ( null , null , null , null , new List<MicroOrgClassDto>{ MicroOrgClassDto.Select } ) );
        gcb_OrgClass.EnableSelectedIndexChanged();
        gcb_MicClass.SetComboEx( MicroAntibioticModel.MakeCbOptions (null,null,null,null,   new List<MicroAntibioticDto>{ MicroAntibioticDto.Select } ) );
        gcb_MicCode.SetComboEx(MicroMicCodeModel.MakeCbOptions( null, null, null, null, new List<MicroMicCodeDto> { MicroMicCodeDto.Select } ) );
        }
    /// <summary>
    /// Currently does nothing - all dictionaries are saved as you go
    /// </summary>
    /// <returns></returns>
    public bool isDirty()
        {
        // Each Save button writes to the database at once, so there is never pending state to
        // report.
        return false;
        }
    #endregion
    #region Source Tab
    /// <summary>
    /// Populate the source tab with sources
    /// </summary>
    private void PopulateFgSources ( )
        {
        // Populate runs on every tab change and after every save. Removing the handler first and
        // adding it back at the end keeps exactly one subscription; removing a handler that is not
        // attached is a no-op in .NET.
        fg_Sources.MouseUp -= new MouseEventHandler(Fg_Sources_MouseUp);
        // Keeps only row 0, the header, so each call rebuilds the data rows from scratch rather
        // than appending to the old ones.
        fg_Sources.Rows.Count = 1;
        // Columns are counted and named before any cell is written, because the rows below are
        // addressed by column name.
        fg_Sources.Cols.Count = 4;
        fg_Sources.Cols[0].Name = "object";
        fg_Sources.Cols[1].Name = "Code";
        fg_Sources.Cols[2].Name = "Name";
        fg_Sources.Cols[3].Name = "Type";
        // The hidden "object" column holds the DTO itself, so a click can recover the record
        // without reading it again.
        fg_Sources.Cols[0].Visible = false;
        fg_Sources.Rows[0]["Code"] = "Code";
        fg_Sources.Rows[0]["Name"] = "Name";
        fg_Sources.Rows[0]["Type"] = "Type";

        // One model read per call; every row that follows comes from this list.
        List<MicroSourceDto> SourceList = MicroSourceModel.Read();

        // The ring's maximum is the item count, so it reaches full as the last row is added.
        ProgressReset(cpc_ProgressSource,SourceList.Count); // These items are very slowly "hydrated"

        foreach ( var itm in SourceList )
            {
            ProgressInc(cpc_ProgressSource);
            fg_Sources.Rows.Add();
            // After Rows.Add the new row is the last one. With only the header, Count goes from 1
            // to 2, so the new row's index is 1.
            fg_Sources.Rows[fg_Sources.Rows.Count - 1]["object"] = itm;
            fg_Sources.Rows[fg_Sources.Rows.Count - 1]["Code"] = itm.src_code;
            fg_Sources.Rows[fg_Sources.Rows.Count - 1]["Name"] = itm.src_name;
            // src_type holds a sample type index; the grid shows the matching description from
            // SampleTypeModel.Persistent.
            var st = SampleTypeModel.Persistent.Find(p => p.st_idx == itm.src_type);
            if ( st != null )
                {
                fg_Sources.Rows[fg_Sources.Rows.Count - 1]["Type"] = st.st_desc;
                }
            else
                {
                // A type index with no matching sample type shows as a blank cell rather than the
                // raw number.
                fg_Sources.Rows[fg_Sources.Rows.Count - 1]["Type"] = string.Empty;
                }

            }
        // Column widths are fitted after all rows exist, so the widest value sets each width.
        fg_Sources.AutoSizeCols();
        ProgressClear(cpc_ProgressSource);
        fg_Sources.Visible = true;
        // The handler is attached only after the rows exist.
        fg_Sources.MouseUp += new MouseEventHandler(Fg_Sources_MouseUp);
        }
    /// <summary>
    /// Catch Mouse up on the Source grid. So we can set current source 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Fg_Sources_MouseUp ( object? sender , MouseEventArgs e )
        {
        // MouseRow is 0 on the header and negative outside the cells; both are ignored here.
        var row = fg_Sources.MouseRow;
        if(row < 1 )
            {  // Its messy.. don't care
            return;
            }
        // Un-highlights the previous selection. A value of -1 or 0 means there was none.
        if (m_CurrentSourceRow > 0 )
            fg_Sources.Rows[m_CurrentSourceRow].Style = csNotSelected;
        m_CurrentSourceRow = row;
        fg_Sources.Rows[m_CurrentSourceRow].Style = csSelected;
        // Keeps a reference to the grid's own DTO, so Save updates this object in place.
        m_CurrentSourceDto = (MicroSourceDto) fg_Sources.Rows[m_CurrentSourceRow]["object"];
        // Populate the Source fields
        ClearGb(gb_Source);
        // ClearGb has just blanked the fields and cleared their error marks; they are now filled
        // from the DTO.
        tb_SourceCode.Text = m_CurrentSourceDto.src_code;
        tb_SourceName.Text = m_CurrentSourceDto.src_name;
        // Selects the combo item whose st_idx matches the stored type.
        cb_SampleType.SelectedValue = m_CurrentSourceDto.src_type; ;
        gb_Source.Visible = true;
        tb_SourceCode.Focus();
        }
    /// <summary>
    /// Creates a new source that is "empty"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btn_NewSource_Click ( object sender , EventArgs e )
        {
        // Clears the highlight because the edit box no longer belongs to that row.
        if (m_CurrentSourceRow > 0 )
            fg_Sources.Rows[m_CurrentSourceRow].Style = csNotSelected;
        // Setting -1 makes Save run the duplicate-code check and leave Status as the new DTO was
        // constructed.
        m_CurrentSourceRow = -1;
        m_CurrentSourceDto = new MicroSourceDto();
        ClearGb(gb_Source);
        gb_Source.Visible = true;
        tb_SourceCode.Focus();
        }
    /// <summary>
    /// Save the Source - validate then save. Write to DB and refresh the grid
    /// Disable the editing
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btn_SourceSave_Click ( object sender , EventArgs e )
        {
        // Every rule is checked before returning, so all failing fields get their error icon in
        // one pass.
        bool err_ = false;
        if (string.IsNullOrWhiteSpace(tb_SourceCode.Text))
            {
            err.SetError(tb_SourceCode, "Code can not be blank");
            err_ = true;
            }
        // Only a new record (row -1) is checked against existing codes through ReadByCode; an
        // edited record skips this check.
        if (m_CurrentSourceRow < 1 )
            {
            if (MicroSourceModel.ReadByCode(tb_SourceCode.Text) != null)
                {
                err.SetError(tb_SourceCode, "Code Already exists");
                err_ = true;
                }
            }

        // SelectedIndex -1 is the blank state set by InitControl and by ClearGb.
        if ( cb_SampleType.SelectedIndex == -1 )
            {
            err.SetError(cb_SampleType, "You must select a Sample Type");
            err_ = true;
            }
        if (string.IsNullOrWhiteSpace(tb_SourceName.Text))
            {
            err.SetError(tb_SourceName, "Description can not be blank");
            err_ = true;
            }
        // Error marks stay on the fields until ClearGb runs on the next row click or New.
        if (err_)
            return;
        // Writes into the DTO chosen by MouseUp or created by New, not into a copy.
        m_CurrentSourceDto.src_code = tb_SourceCode.Text;
        m_CurrentSourceDto.src_name = tb_SourceName.Text;
        // An unboxing cast, so SelectedValue must hold an int, which is the type of the bound
        // st_idx.
        m_CurrentSourceDto.src_type = (int)cb_SampleType.SelectedValue;
        // Marks edits of an existing row so InsertOrUpdate can tell them apart from new records.
        if ( m_CurrentSourceRow > 0 )
            m_CurrentSourceDto.Status = Enums.eStatus.Updated;
        MicroSourceModel.InsertOrUpdate(m_CurrentSourceDto);
        gb_Source.Visible = false;
        // Rebuilding gives every row the default style, so the highlight disappears;
        // m_CurrentSourceRow keeps its old value.
        PopulateFgSources();
        }

    #endregion
    #region Antibiotics

    /// <summary>
    /// Same rebuild as the Sources grid, with Code and Name columns only.
    /// </summary>
    private void PopulateFgAntibiotics ( )
        {
        fg_Antibiotics.MouseUp -= new MouseEventHandler(Fg_Antibiotics_MouseUp);
        fg_Antibiotics.Rows.Count = 1;
        fg_Antibiotics.Cols.Count = 3;
        fg_Antibiotics.Cols[0].Name = "object";
        fg_Antibiotics.Cols[1].Name = "Code";
        fg_Antibiotics.Cols[2].Name = "Name";
        fg_Antibiotics.Cols[0].Visible = false;
        fg_Antibiotics.Rows[0]["Code"] = "Code";
        fg_Antibiotics.Rows[0]["Name"] = "Name";

        List<MicroAntibioticDto> antibiotics = MicroAntibioticModel.Read();

        ProgressReset(cpc_Antibiotic,antibiotics.Count); // These items are very slowly "hydrated"

        foreach (MicroAntibioticDto itm in antibiotics)
            {
            ProgressInc(cpc_Antibiotic);
            fg_Antibiotics.Rows.Add();
            fg_Antibiotics.Rows[fg_Antibiotics.Rows.Count - 1]["object"] = itm;
            fg_Antibiotics.Rows[fg_Antibiotics.Rows.Count - 1]["Code"] = itm.a_code;
            fg_Antibiotics.Rows[fg_Antibiotics.Rows.Count - 1]["Name"] = itm.a_name;
            }
        fg_Antibiotics.AutoSizeCols();
        ProgressClear(cpc_Antibiotic);
        fg_Antibiotics.Visible = true;
        fg_Antibiotics.MouseUp += new MouseEventHandler(Fg_Antibiotics_MouseUp);
        }
    /// <summary>
    /// Same selection cycle as Fg_Sources_MouseUp, loading code and name into the Antibiotic box.
    /// </summary>
    private void Fg_Antibiotics_MouseUp ( object? sender , MouseEventArgs e )
        {
        var row = fg_Antibiotics.MouseRow;
        if (row < 1)
            {  // Its messy.. don't care
            return;
            }
        if (m_CurrentAntibioticRow > 0)
            fg_Antibiotics.Rows[m_CurrentAntibioticRow].Style = csNotSelected;
        m_CurrentAntibioticRow = row;
        fg_Antibiotics.Rows[m_CurrentAntibioticRow].Style = csSelected;
        m_CurrentAntibioticDto = (MicroAntibioticDto)fg_Antibiotics.Rows[m_CurrentAntibioticRow]["object"];
        // Populate the Antibiotic fields
        ClearGb(gb_Antibiotic);
        tb_AntibioticCode.Text = m_CurrentAntibioticDto.a_code;
        tb_AntiBioticName.Text = m_CurrentAntibioticDto.a_name;
        gb_Antibiotic.Visible = true;
        tb_AntibioticCode.Focus();
        }
    /// <summary>
    /// Row -1 and a fresh DTO put the Antibiotic box in insert mode.
    /// </summary>
    private void btn_NewAntibiotic_Click ( object sender , EventArgs e )
        {
        if (m_CurrentAntibioticRow > 0)
            fg_Antibiotics.Rows[m_CurrentAntibioticRow].Style = csNotSelected;
        m_CurrentAntibioticRow = -1;
        m_CurrentAntibioticDto = new MicroAntibioticDto();
        ClearGb(gb_Antibiotic);
        gb_Antibiotic.Visible = true;
        tb_AntibioticCode.Focus();
        }
    /// <summary>
    /// Checks run as in the Source save, without a type rule; all failures are marked before
    /// returning.
    /// </summary>
    private void btn_AntibioticSave_Click ( object sender , EventArgs e )
        {
        bool err_ = false;
        if ( string.IsNullOrWhiteSpace ( tb_AntibioticCode.Text ) )
            {
            err.SetError ( tb_AntibioticCode , "Code can not be blank" );
            err_ = true;
            }
        // As with sources, only new records are checked for an existing code.
        if ( m_CurrentAntibioticRow < 1 )
            {
            if ( MicroAntibioticModel.ReadByCode ( tb_AntibioticCode.Text ) != null )
                {
                err.SetError ( tb_AntibioticCode , "Code Already exists" );
                err_ = true;
                }
            }
        if ( string.IsNullOrWhiteSpace ( tb_AntiBioticName.Text ) )
            {
            err.SetError ( tb_AntiBioticName , "Description Cannot be blank" );
            err_ = true;
            }
        if ( err_ )
            return;
        m_CurrentAntibioticDto.a_code = tb_AntibioticCode.Text;
        m_CurrentAntibioticDto.a_name = tb_AntiBioticName.Text;
        // The Updated status is set only for rows picked from the grid.
        if ( m_CurrentAntibioticRow > 0 )
            m_CurrentAntibioticDto.Status = Enums.eStatus.Updated;
        MicroAntibioticModel.InsertOrUpdate ( m_CurrentAntibioticDto );
        gb_Antibiotic.Visible = false;
        PopulateFgAntibiotics();
        }
    #endregion
    #region Organism Class

    /// <summary>
    /// Same rebuild as the Sources grid, adding the Reportable flag as a fourth column.
    /// </summary>
    private void PopulateFgClass ( )
        {
        fg_Class.MouseUp -= new MouseEventHandler(Fg_Class_MouseUp);
        fg_Class.Rows.Count = 1;
        fg_Class.Cols.Count = 4;
        fg_Class.Cols[0].Name = "object";
        fg_Class.Cols[1].Name = "Code";
        fg_Class.Cols[2].Name = "Name";
        fg_Class.Cols[3].Name = "Reportable";
        fg_Class.Cols[0].Visible = false;
        fg_Class.Rows[0]["Code"] = "Code";
        fg_Class.Rows[0]["Name"] = "Name";
        fg_Class.Rows[0]["Reportable"] = "Reportable";

        List<MicroOrgClassDto> classes = MicroOrgClassModel.Read();

        ProgressReset(cpc_ProgressOrgClass, classes.Count); // These items are very slowly "hydrated"

        foreach (var itm in classes)
            {
            ProgressInc(cpc_ProgressOrgClass);
            fg_Class.Rows.Add();
            fg_Class.Rows[fg_Class.Rows.Count - 1]["object"] = itm;
            fg_Class.Rows[fg_Class.Rows.Count - 1]["Code"] = itm.oc_code;
            fg_Class.Rows[fg_Class.Rows.Count - 1]["Name"] = itm.oc_name;
            // oc_reportable is written straight into the cell.
            fg_Class.Rows[fg_Class.Rows.Count - 1]["Reportable"] = itm.oc_reportable;
            }
        fg_Class.AutoSizeCols();
        ProgressClear(cpc_ProgressOrgClass);
        fg_Class.Visible = true;
        fg_Class.MouseUp += new MouseEventHandler(Fg_Class_MouseUp);

        }
    private void Fg_Class_MouseUp ( object? sender , MouseEventArgs e )
        {
        var row = fg_Class.MouseRow;
        if ( row < 1 )
            {  // Its messy.. don't care
            return;
            }
        if ( m_CurrentClassRow > 0 )
            fg_Class.Rows[m_CurrentClassRow].Style = csNotSelected;
        m_CurrentClassRow = row;
        fg_Class.Rows[m_CurrentClassRow].Style = csSelected;
        m_CurrentClassDto = ( MicroOrgClassDto ) fg_Class.Rows[m_CurrentClassRow]["object"];
        // Populate the Class fields
        ClearGb ( gb_OrgClass );
        tb_ClassCode.Text = m_CurrentClassDto.oc_code;
        tb_ClassName.Text = m_CurrentClassDto.oc_name;
        // The checkbox mirrors oc_reportable.
        ckb_ClassReportable.Checked = m_CurrentClassDto.oc_reportable;
        gb_OrgClass.Visible = true;
        tb_ClassCode.Focus ();
        }
    private void btn_ClassNew_Click ( object sender , EventArgs e )
        {
        if ( m_CurrentClassRow > 0 )
            fg_Class.Rows[m_CurrentClassRow].Style = csNotSelected;
        m_CurrentClassRow = -1;
        m_CurrentClassDto = new MicroOrgClassDto ();
        ClearGb ( gb_OrgClass );
        gb_OrgClass.Visible = true;
        tb_ClassCode.Focus ();
        }
    private void btn_ClassSave_Click ( object sender , EventArgs e )
        {
        bool err_ = false;
        if ( string.IsNullOrWhiteSpace ( tb_ClassCode.Text ) )
            {
            err.SetError ( tb_ClassCode , "Code can not be blank" );
            err_ = true;
            }
        if ( m_CurrentClassRow < 1 )
            {
            if ( MicroOrgClassModel.ReadByCode ( tb_ClassCode.Text ) != null )
                {
                err.SetError ( tb_ClassCode, "Code Already exists" );
                err_ = true;
                }
            }
        if ( string.IsNullOrWhiteSpace ( tb_ClassName.Text ) )
            {
            err.SetError ( tb_ClassName , "Name Cannot be blank" );
            err_ = true;
            }
        if ( err_ )
            return;
        m_CurrentClassDto.oc_code = tb_ClassCode.Text;
        m_CurrentClassDto.oc_name = tb_ClassName.Text;
        // The checkbox state is copied on every save, including unchanged edits.
        m_CurrentClassDto.oc_reportable = ckb_ClassReportable.Checked;
        if ( m_CurrentClassRow > 0 )
            m_CurrentClassDto.Status = Enums.eStatus.Updated;
        MicroOrgClassModel.InsertOrUpdate ( m_CurrentClassDto );
        gb_OrgClass.Visible = false;
        PopulateFgClass();

        }

    #endregion 
    #region Organism
    /// <summary>
    /// Same rebuild as the Sources grid; the Class column shows the stored org_class code as it is.
    /// </summary>
    private void PopulateFgOrganism ( )
        {
        fg_Organisms.MouseUp -= new MouseEventHandler(Fg_Organism_MouseUp);
        fg_Organisms.Rows.Count = 1;
        fg_Organisms.Cols.Count = 4;
        fg_Organisms.Cols[0].Name = "object";
        fg_Organisms.Cols[1].Name = "Code";
        fg_Organisms.Cols[2].Name = "Name";
        fg_Organisms.Cols[3].Name = "Class";
        fg_Organisms.Cols[0].Visible = false;
        fg_Organisms.Rows[0]["Code"] = "Code";
        fg_Organisms.Rows[0]["Name"] = "Name";
        fg_Organisms.Rows[0]["Class"] = "Class";

        List<MicroOrganismDto> organisms = MicroOrganismModel.Read();

        ProgressReset( cpc_ProgressOrganism , organisms.Count ); // These items are very slowly "hydrated"

        foreach ( var itm in organisms )
            {
            ProgressInc( cpc_ProgressOrganism );
            fg_Organisms.Rows.Add();
            fg_Organisms.Rows[fg_Organisms.Rows.Count - 1]["object"] = itm;
            fg_Organisms.Rows[fg_Organisms.Rows.Count - 1]["Code"] = itm.org_code;
            fg_Organisms.Rows[fg_Organisms.Rows.Count - 1]["Name"] = itm.org_name;
            fg_Organisms.Rows[fg_Organisms.Rows.Count - 1]["Class"] = itm.org_class;
            }
        fg_Organisms.AutoSizeCols();
        ProgressClear( cpc_ProgressOrganism );
        fg_Organisms.Visible = true;
        fg_Organisms.MouseUp += new MouseEventHandler(Fg_Organism_MouseUp);
        }
    /// <summary>
    /// Loads the organism into its box and looks up its class combo entry.
    /// </summary>
    private void Fg_Organism_MouseUp ( object? sender , MouseEventArgs e )
        {
        var row = fg_Organisms.MouseRow;
        if ( row < 1 )
            {  // Its messy.. don't care
            return;
            }
        if ( m_CurrentOrganismRow > 0 )
            fg_Organisms.Rows[m_CurrentOrganismRow].Style = csNotSelected;
        m_CurrentOrganismRow = row;
        fg_Organisms.Rows[m_CurrentOrganismRow].Style = csSelected;
        m_CurrentOrganismDto = ( MicroOrganismDto ) fg_Organisms.Rows[m_CurrentOrganismRow]["object"];
        // Populate the Organism fields
        ClearGb ( gb_Organism );
        tb_OrganismCode.Text = m_CurrentOrganismDto.org_code;
        tb_OrganismName.Text = m_CurrentOrganismDto.org_name;
        // org_class holds a class code, but the combo is set by index, so the code is turned into
        // a class record first. If no class matches, the combo stays as ClearGb left it.
        var oc = MicroOrgClassModel.ReadByCode(m_CurrentOrganismDto.org_class);
        if ( oc != null )
            gcb_OrgClass.Set ( oc.oc_idx );
        gb_Organism.Visible = true;
        tb_OrganismCode.Focus ();
        }
    private void btn_OrganismSave_Click ( object sender , EventArgs e )
        {
        bool err_ = false;
        if ( string.IsNullOrWhiteSpace ( tb_OrganismCode.Text ) )
            {
            err.SetError ( tb_OrganismCode , "Code can not be blank" );
            err_ = true;
            }
        if ( m_CurrentOrganismRow < 1 )
            {
            if ( MicroOrganismModel.ReadByCode ( tb_OrganismCode.Text ) != null )
                {
                err.SetError ( tb_OrganismCode , "Code Already exists" );
                err_ = true;
                }
            }

        // A negative index means nothing is chosen in the class combo.
        if ( gcb_OrgClass.SelectedIndex < 0 )
            {
            err.SetError ( gcb_OrgClass , "You must select a an Organism Class" );
            err_ = true;
            }
        if ( string.IsNullOrWhiteSpace ( tb_OrganismName.Text ) )
            {
            err.SetError ( tb_OrganismName , "Description can not be blank" );
            err_ = true;
            }
        if ( err_ )
            return;
        m_CurrentOrganismDto.org_code = tb_OrganismCode.Text;
        m_CurrentOrganismDto.org_name = tb_OrganismName.Text;
        // The class is saved by its code, read from the oc_code column of the combo's selected
        // row, which matches the lookup in MouseUp.
        m_CurrentOrganismDto.org_class = gcb_OrgClass.SelectedRow.ToDbString("oc_code");
        if ( m_CurrentOrganismRow > 0 )
            m_CurrentOrganismDto.Status = Enums.eStatus.Updated;
        MicroOrganismModel.InsertOrUpdate ( m_CurrentOrganismDto );
        gb_Organism.Visible = false;
        PopulateFgOrganism ();
        }
    private void btn_OrganismNew_Click ( object sender , EventArgs e )
        {
        if ( m_CurrentOrganismRow > 0 )
            fg_Organisms.Rows[m_CurrentOrganismRow].Style = csNotSelected;
        m_CurrentOrganismRow = -1;
        m_CurrentOrganismDto = new MicroOrganismDto ();
        ClearGb ( gb_Organism );
        gb_Organism.Visible = true;
        tb_OrganismCode.Focus ();
        }
    #endregion
    #region MicCodes

    /// <summary>
    /// Same rebuild as the Sources grid, adding an Order column from mc_order.
    /// </summary>
    private void PopulateFgMicCodes ( )
        {
        fg_MicCodes.MouseUp -= new MouseEventHandler(Fg_MicCodes_MouseUp);
        fg_MicCodes.Rows.Count = 1;
        fg_MicCodes.Cols.Count = 4;
        fg_MicCodes.Cols[0].Name = "object";
        fg_MicCodes.Cols[1].Name = "Code";
        fg_MicCodes.Cols[2].Name = "Name";
        fg_MicCodes.Cols[3].Name = "Order";
        fg_MicCodes.Cols[0].Visible = false;
        fg_MicCodes.Rows[0]["Code"] = "Code";
        fg_MicCodes.Rows[0]["Name"] = "Name";
        fg_MicCodes.Rows[0]["Order"] = "Order";

        List<MicroMicCodeDto> MicCodeList = MicroMicCodeModel.Read();

        ProgressReset(cbc_ProgressMicCodes, MicCodeList.Count); // These items are very slowly "hydrated"

        foreach (var itm in MicCodeList)
            {
            ProgressInc(cbc_ProgressMicCodes);
            fg_MicCodes.Rows.Add();
            fg_MicCodes.Rows[fg_MicCodes.Rows.Count - 1]["object"] = itm;
            fg_MicCodes.Rows[fg_MicCodes.Rows.Count - 1]["Code"] = itm.mc_code;
            fg_MicCodes.Rows[fg_MicCodes.Rows.Count - 1]["Name"] = itm.mc_name;
            fg_MicCodes.Rows[fg_MicCodes.Rows.Count - 1]["Order"] = itm.mc_order;
            }
        fg_MicCodes.AutoSizeCols();
        ProgressClear(cbc_ProgressMicCodes);
        fg_MicCodes.Visible = true;
        fg_MicCodes.MouseUp += new MouseEventHandler(Fg_MicCodes_MouseUp);
        
        }
    private void Fg_MicCodes_MouseUp ( object? sender , MouseEventArgs e )
        {
        var row = fg_MicCodes.MouseRow;
        if ( row < 1 )
            {  // Its messy.. don't care
            return;
            }
        if (m_CurrentMicCodeRow > 0)
            fg_MicCodes.Rows[m_CurrentMicCodeRow].Style = csNotSelected;
        m_CurrentMicCodeRow = row;
        fg_MicCodes.Rows[m_CurrentMicCodeRow].Style = csSelected;
        m_CurrentMicCodeDto = (MicroMicCodeDto) fg_MicCodes.Rows[m_CurrentMicCodeRow]["object"];
        // Populate the Mic Code fields
        ClearGb(gb_MicCode);
        tb_MicCode.Text = m_CurrentMicCodeDto.mc_code;
        tb_MicName.Text = m_CurrentMicCodeDto.mc_name;
        // The order number is shown as text in the numeric box.
        ntb_MicOrder.Text = m_CurrentMicCodeDto.mc_order.ToString();
        gb_MicCode.Visible = true;
        tb_MicCode.Focus();
        }
    private void btn_MiccodesSave_Click ( object sender , EventArgs e )
        {
        bool err_ = false;
        if ( string.IsNullOrWhiteSpace ( tb_MicCode.Text ) )
            {
            err.SetError ( tb_MicCode , "Code can not be blank" );
            err_ = true;
            }
        if ( m_CurrentMicCodeRow < 1 )
            {
            if ( MicroMicCodeModel.ReadByCode ( tb_MicCode.Text ) != null )
                {
                err.SetError ( tb_MicCode , "Code Already exists" );
                err_ = true;
                }
            }

        if ( string.IsNullOrWhiteSpace ( tb_MicName.Text ) )
            {
            err.SetError ( tb_MicName , "Description can not be blank" );
            err_ = true;
            }

        if ( err_ )
            return;
        m_CurrentMicCodeDto.mc_code = tb_MicCode.Text;
        m_CurrentMicCodeDto.mc_name = tb_MicName.Text;
        // The order comes from the numeric box's Value, not its Text.
        m_CurrentMicCodeDto.mc_order = ntb_MicOrder.Value;
        if ( m_CurrentMicCodeRow > 0 )
            m_CurrentMicCodeDto.Status = Enums.eStatus.Updated;
        MicroMicCodeModel.InsertOrUpdate ( m_CurrentMicCodeDto );
        gb_MicCode.Visible = false;
        PopulateFgMicCodes();
        }
    private void btn_MicCodesNew_Click ( object sender , EventArgs e )
        {
        if ( m_CurrentMicCodeRow > 0 )
            fg_MicCodes.Rows[m_CurrentMicCodeRow].Style = csNotSelected;
        m_CurrentMicCodeRow = -1;
        m_CurrentMicCodeDto = new MicroMicCodeDto ();
        ClearGb ( gb_MicCode );
        gb_MicCode.Visible = true;
        tb_MicCode.Focus ();
        }
    #endregion 
    #region MicSens
    /// <summary>
    /// Same rebuild as the Sources grid. The four columns show the stored class, antibiotic and MIC
    /// codes plus the value, with no lookup.
    /// </summary>
    private void PopulateFgMicSens ()
        {
        fg_MicSense.MouseUp -= new MouseEventHandler(Fg_MicSens_MouseUp);
        fg_MicSense.Rows.Count = 1;
        fg_MicSense.Cols.Count = 5;
        fg_MicSense.Cols[0].Name = "object";
        fg_MicSense.Cols[1].Name = "Class";
        fg_MicSense.Cols[2].Name = "AntiBiotic";
        fg_MicSense.Cols[3].Name = "Value";
        fg_MicSense.Cols[4].Name = "MicCode";
        fg_MicSense.Cols[0].Visible = false;
        fg_MicSense.Rows[0]["Class"] = "Class";
        fg_MicSense.Rows[0]["AntiBiotic"] = "AntiBiotic";
        fg_MicSense.Rows[0]["Value"] = "Value";
        fg_MicSense.Rows[0]["MicCode"] = "MicCode";

        List<MicroMicSenseDto> senseList = MicroMicSenseModel.Read();

        ProgressReset(cpc_MicSense,  senseList.Count); // These items are very slowly "hydrated"

        foreach (var itm in senseList)
            {
            ProgressInc(cpc_MicSense);
            fg_MicSense.Rows.Add();
            fg_MicSense.Rows[fg_MicSense.Rows.Count - 1]["object"] = itm;
            fg_MicSense.Rows[fg_MicSense.Rows.Count - 1]["Class"] = itm.mr_orgclass;
            fg_MicSense.Rows[fg_MicSense.Rows.Count - 1]["AntiBiotic"] = itm.mr_antibioticcode;
            fg_MicSense.Rows[fg_MicSense.Rows.Count - 1]["Value"] = itm.mr_value;
            fg_MicSense.Rows[fg_MicSense.Rows.Count - 1]["MicCode"] = itm.mr_miccode;
            }
        fg_MicSense.AutoSizeCols();
        ProgressClear(cpc_MicSense);
        fg_MicSense.Visible = true;
        fg_MicSense.MouseUp += new MouseEventHandler(Fg_MicSens_MouseUp);
        }
    /// <summary>
    /// The three combos are set from codes stored on the record, each converted to an index through
    /// its model's ReadByCode.
    /// </summary>
    private void Fg_MicSens_MouseUp(object? sender, MouseEventArgs e)
        {
        var row = fg_MicSense.MouseRow;
        if (row < 1)
            {  // Its messy.. don't care
            return;
            }
        if (m_CurrentMicSenseRow > 0)
            fg_MicSense.Rows[m_CurrentMicSenseRow].Style = csNotSelected;
        m_CurrentMicSenseRow = row;
        fg_MicSense.Rows[m_CurrentMicSenseRow].Style = csSelected;
        m_CurrentMicSenseDto = (MicroMicSenseDto)fg_MicSense.Rows[m_CurrentMicSenseRow]["object"];
        // Populate the Mic Sensitivity fields
        ClearGb(gb_MicSense);
        // A class code with no match resets the combo with Set(null) instead of leaving the
        // earlier choice.
        var oc = MicroOrgClassModel.ReadByCode(m_CurrentMicSenseDto.mr_orgclass);
        if (oc != null )
            {
            gcb_OrgClass.Set(oc.oc_idx);
            }
        else
            gcb_OrgClass.Set(null);
        var mc = MicroMicCodeModel.ReadByCode(m_CurrentMicSenseDto.mr_miccode);
        if (mc != null)
            {
            gcb_MicCode.Set(mc.mc_idx);
            }
        else
            gcb_MicCode.Set(null);
        // An antibiotic code with no match has no else branch; the combo keeps whatever ClearGb
        // left.
        var ab = MicroAntibioticModel.ReadByCode(m_CurrentMicSenseDto.mr_antibioticcode);
        if ( ab != null )
            {
            gcb_MicAntibiotic.Set(ab.a_idx);
            }
        // mr_value is free text and is copied as it is.
        tb_MicValue.Text = m_CurrentMicSenseDto.mr_value;
        gb_MicSense.Visible = true;
        gcb_OrgClass.Focus();
        }
    /// <summary>
    /// The record has no code of its own. Its identity is the mix of class, antibiotic, MIC code
    /// and value, which is why uniqueness is checked with Exists instead of ReadByCode.
    /// </summary>
    private void btn_MicSenseSave_Click(object sender, EventArgs e)
        {
        bool err_ = false;

        // GetSelected() below 1 counts as nothing picked; each combo gets its own error mark.
        if (gcb_OrgClass.GetSelected() < 1)
            {
            err.SetError(gcb_OrgClass, "You must select an Organism Class");
            err_ = true;
            }
        if (gcb_MicAntibiotic.GetSelected() < 1)
            {
            err.SetError(gcb_MicAntibiotic, "You must select an Antibiotic");
            err_ = true;
            }
        if (gcb_MicCode.GetSelected() < 1)
            {
            err.SetError(gcb_MicCode, "You must select Mic Code");
            err_ = true;
            }
        if (string.IsNullOrWhiteSpace(tb_MicValue.Text))
            {
            err.SetError(tb_MicValue, "You must Specify a value");
            err_ = true;
            }
        if (err_)
            return;
        // Codes are taken from the selected combo rows through each model's FromDataRow. The
        // candidate is built separately so it can be compared with the record being edited before
        // anything is changed.
        MicroMicSenseDto dto = new MicroMicSenseDto
            {
            mr_antibioticcode = MicroAntibioticModel.FromDataRow(gcb_MicAntibiotic.SelectedRow).a_code,
            mr_orgclass = MicroOrgClassModel.FromDataRow(gcb_OrgClass.SelectedRow).oc_code,
            mr_miccode = MicroMicCodeModel.FromDataRow(gcb_MicCode.SelectedRow).mc_code,
            mr_value = tb_MicValue.Text
            };
        // Exists is asked only for a new record or when any of the four fields changed. Editing a
        // row and changing only the value from "8" to "16" triggers the check. Saving an untouched
        // row skips it, so a record is not reported as a duplicate of itself.
        if ((m_CurrentMicSenseRow < 1
                || dto.mr_antibioticcode != m_CurrentMicSenseDto.mr_antibioticcode
                || dto.mr_orgclass != m_CurrentMicSenseDto.mr_orgclass
                || dto.mr_miccode != m_CurrentMicSenseDto.mr_miccode
                || dto.mr_value != m_CurrentMicSenseDto.mr_value)
            && MicroMicSenseModel.Exists(dto))
            {
            // This tab reports the duplicate with a label, not the ErrorProvider; the current DTO
            // is left unchanged.
            lbl_MicSenseError.Visible = true;
            return;
            }
        // Copying into the existing DTO instead of saving the candidate keeps the record's
        // identity for an update.
        m_CurrentMicSenseDto.mr_miccode = dto.mr_miccode;
        m_CurrentMicSenseDto.mr_orgclass = dto.mr_orgclass;
        m_CurrentMicSenseDto.mr_antibioticcode = dto.mr_antibioticcode;
        m_CurrentMicSenseDto.mr_value = dto.mr_value;
        // As in the other sections, only an edit of a row picked from the grid is marked Updated.
        if (m_CurrentMicSenseRow > 0)
            m_CurrentMicSenseDto.Status = Enums.eStatus.Updated;
        MicroMicSenseModel.InsertOrUpdate(m_CurrentMicSenseDto);
        gb_MicSense.Visible = false;
        PopulateFgMicSens();
        }
    /// <summary>
    /// Row -1 and a fresh DTO put the sensitivity box in insert mode.
    /// </summary>
    private void btn_MicSensNew_Click(object sender, EventArgs e)
        {
        if (m_CurrentMicSenseRow > 0)
            fg_MicSense.Rows[m_CurrentMicSenseRow].Style = csNotSelected;
        m_CurrentMicSenseRow = -1;
        m_CurrentMicSenseDto = new MicroMicSenseDto();
        ClearGb(gb_MicSense);
        gb_MicSense.Visible = true;
        gcb_MicClass.Focus();
        }
    #endregion
    #region Smear

    /// <summary>
    /// Same rebuild as the Sources grid; the Class column shows the stored smr_class code.
    /// </summary>
    private void PopulateFgSmear ( )
        {
        fg_Smear.MouseUp -= new MouseEventHandler(Fg_Smear_MouseUp);
        fg_Smear.Rows.Count = 1;
        fg_Smear.Cols.Count = 4;
        fg_Smear.Cols[0].Name = "object";
        fg_Smear.Cols[1].Name = "Code";
        fg_Smear.Cols[2].Name = "Name";
        fg_Smear.Cols[3].Name = "Class";
        fg_Smear.Cols[0].Visible = false;
        fg_Smear.Rows[0]["Code"] = "Code";
        fg_Smear.Rows[0]["Name"] = "Name";
        fg_Smear.Rows[0]["Class"] = "Class";

        List<MicroSmearDto> smears = MicroSmearModel.Read();

        ProgressReset(cpc_Smear,  smears.Count); // These items are very slowly "hydrated"

        foreach (MicroSmearDto itm in smears)
            {
            ProgressInc(cpc_Smear);
            fg_Smear.Rows.Add();
            fg_Smear.Rows[fg_Smear.Rows.Count - 1]["object"] = itm;
            fg_Smear.Rows[fg_Smear.Rows.Count - 1]["Code"] = itm.smr_code;
            fg_Smear.Rows[fg_Smear.Rows.Count - 1]["Name"] = itm.smr_name;
            fg_Smear.Rows[fg_Smear.Rows.Count - 1]["Class"] = itm.smr_class;
            }
        fg_Smear.AutoSizeCols();
        ProgressClear(cpc_Smear);
        fg_Smear.Visible = true;
        fg_Smear.MouseUp += new MouseEventHandler(Fg_Smear_MouseUp);
        }

    private void Fg_Smear_MouseUp ( object? sender , MouseEventArgs e )
        {
        var row = fg_Smear.MouseRow;
        if ( row < 1 )
            {  // Its messy.. don't care
            return;
            }
        if ( m_CurrentSmearRow > 0 )
            fg_Smear.Rows[m_CurrentSmearRow].Style = csNotSelected;
        m_CurrentSmearRow = row;
        fg_Smear.Rows[m_CurrentSmearRow].Style = csSelected;
        m_CurrentSmearDto = ( MicroSmearDto ) fg_Smear.Rows[m_CurrentSmearRow]["object"];
        // Populate the Smear fields
        ClearGb ( gb_Smear );
        tb_SmearCode.Text = m_CurrentSmearDto.smr_code;
        tb_SmearName.Text = m_CurrentSmearDto.smr_name;
        // smr_class is a class code; it is turned into an index for the combo, or the combo is
        // reset when no class matches.
        var oc = MicroOrgClassModel.ReadByCode(m_CurrentSmearDto.smr_class);
        if ( oc != null )
            {
            gcb_SmearClass.Set ( oc.oc_idx );
            }
        else
            gcb_SmearClass.Set(null);


        gb_Smear.Visible = true;
        tb_SmearCode.Focus ();
        }
    private void btn_SmearSave_Click ( object sender , EventArgs e )
        {
        bool err_ = false;
        if ( string.IsNullOrWhiteSpace ( tb_SmearCode.Text ) )
            {
            err.SetError ( tb_SmearCode , "Code can not be blank" );
            err_ = true;
            }
        if ( m_CurrentSmearRow < 1 )
            {
            if ( MicroSmearModel.ReadByCode ( tb_SmearCode.Text ) != null )
                {
                err.SetError ( tb_SmearCode , "Code Already exists" );
                err_ = true;
                }
            }

        // Same negative-index rule as the organism class combo.
        if ( gcb_SmearClass.SelectedIndex < 0 )
            {
            err.SetError ( gcb_SmearClass , "You must select a an Organism Class" );
            err_ = true;
            }
        if ( string.IsNullOrWhiteSpace ( tb_SmearName.Text ) )
            {
            err.SetError ( tb_SmearName , "Description can not be blank" );
            err_ = true;
            }
        if ( err_ )
            return;
        m_CurrentSmearDto.smr_code = tb_SmearCode.Text;
        m_CurrentSmearDto.smr_name = tb_SmearName.Text;
        // Saves the class code from the selected combo row, which MouseUp turns back into an index
        // through ReadByCode.
        m_CurrentSmearDto.smr_class = MicroOrgClassModel.FromDataRow(gcb_SmearClass.SelectedRow).oc_code;
        if ( m_CurrentSmearRow > 0 )
            m_CurrentSmearDto.Status = Enums.eStatus.Updated;
        MicroSmearModel.InsertOrUpdate ( m_CurrentSmearDto );
        gb_Smear.Visible = false;
        PopulateFgSmear ();
        }
    private void btn_SmearNew_Click(object sender, EventArgs e)
        {
        if (m_CurrentSmearRow > 0)
            fg_Smear.Rows[m_CurrentSmearRow].Style = csNotSelected;
        m_CurrentSmearRow = -1;
        m_CurrentSmearDto = new MicroSmearDto();
        ClearGb(gb_Smear);
        gb_Smear.Visible = true;
        tb_SmearCode.Focus();
        }
    #endregion
    #region Media

    /// <summary>
    /// Same rebuild as the Sources grid, with Code and Name columns.
    /// </summary>
    private void PopulateFgMedia ( )
        {
        fg_Media.MouseUp -= new MouseEventHandler(Fg_Media_MouseUp);
        fg_Media.Rows.Count = 1;
        fg_Media.Cols.Count = 3;
        fg_Media.Cols[0].Name = "object";
        fg_Media.Cols[1].Name = "Code";
        fg_Media.Cols[2].Name = "Name";
        fg_Media.Cols[0].Visible = false;
        fg_Media.Rows[0]["Code"] = "Code";
        fg_Media.Rows[0]["Name"] = "Name";

        List<MicroMediaDto> mediaList = MicroMediaModel.Read();

        ProgressReset(cpc_Media,  mediaList.Count); // These items are very slowly "hydrated"

        foreach (MicroMediaDto itm in mediaList)
            {
            ProgressInc(cpc_Media);
            fg_Media.Rows.Add();
            fg_Media.Rows[fg_Media.Rows.Count - 1]["object"] = itm;
            fg_Media.Rows[fg_Media.Rows.Count - 1]["Code"] = itm.m_code;
            fg_Media.Rows[fg_Media.Rows.Count - 1]["Name"] = itm.m_name;
            }
        fg_Media.AutoSizeCols();
        ProgressClear(cpc_Media);
        fg_Media.Visible = true;
        fg_Media.MouseUp += new MouseEventHandler(Fg_Media_MouseUp);
        }
    /// <summary>
    /// Same selection cycle as the other grids, loading code and name into the Media box.
    /// </summary>
    private void Fg_Media_MouseUp(object? sender, MouseEventArgs e)
        {
        var row = fg_Media.MouseRow;
        if (row < 1)
            {  // Its messy.. don't care
            return;
            }
        if (m_CurrentMediaRow > 0)
            fg_Media.Rows[m_CurrentMediaRow].Style = csNotSelected;
        m_CurrentMediaRow = row;
        fg_Media.Rows[m_CurrentMediaRow].Style = csSelected;
        m_CurrentMediaDto = (MicroMediaDto)fg_Media.Rows[m_CurrentMediaRow]["object"];
        // Populate the Media fields
        ClearGb(gb_Media);
        tb_MediaCode.Text = m_CurrentMediaDto.m_code;
        tb_MediaName.Text = m_CurrentMediaDto.m_name;
        gb_Media.Visible = true;
        tb_MediaCode.Focus();
        }
    private void btn_NewMedia_Click ( object sender , EventArgs e )
        {
        if ( m_CurrentMediaRow > 0 )
            fg_Media.Rows[m_CurrentMediaRow].Style = csNotSelected;
        m_CurrentMediaRow = -1;
        m_CurrentMediaDto = new MicroMediaDto ();
        ClearGb ( gb_Media );
        gb_Media.Visible = true;
        tb_MediaCode.Focus ();
        }
    private void btn_MediaSave_Click ( object sender , EventArgs e )
        {
        bool err_ = false;
        if ( string.IsNullOrWhiteSpace ( tb_MediaCode.Text ) )
            {
            err.SetError ( tb_MediaCode , "Code can not be blank" );
            err_ = true;
            }
        if ( m_CurrentMediaRow < 1 )
            {
            // The media model looks records up with FromCode rather than ReadByCode; a non-null
            // result means the code is taken.
            if ( MicroMediaModel.FromCode ( tb_MediaCode.Text ) != null )
                {
                err.SetError ( tb_MediaCode , "Code Already exists" );
                err_ = true;
                }
            }
        if ( string.IsNullOrWhiteSpace ( tb_MediaName.Text ) )
            {
            err.SetError ( tb_MediaName , "Description Cannot be blank" );
            err_ = true;
            }
        if ( err_ )
            return;
        m_CurrentMediaDto.m_code = tb_MediaCode.Text;
        m_CurrentMediaDto.m_name = tb_MediaName.Text;
        if ( m_CurrentMediaRow > 0 )
            m_CurrentMediaDto.Status = Enums.eStatus.Updated;
        MicroMediaModel.InsertOrUpdate ( m_CurrentMediaDto );
        gb_Media.Visible = false;
        PopulateFgMedia ();
        }

    #endregion
    #region Common Routines
    // Populate a progress bar with progress

    private void ProgressReset( DevComponents.DotNetBar.Controls.CircularProgress cp_ , int count_ )
        {
        // Value is set to 0 first, so it is already inside the new range when Minimum and Maximum
        // change. With zero items, Maximum is 0 and the ring never advances.
        cp_.Value = 0;
        cp_.Minimum = 0;
        cp_.Maximum = count_;
        cp_.Visible = true;

        }
    /// <summary>
    /// Caps at Maximum. With a count of 3, calls take Value to 1, 2 and 3; a fourth call leaves it
    /// at 3.
    /// </summary>
    private void ProgressInc ( DevComponents.DotNetBar.Controls.CircularProgress cp_ )
        {
        if(cp_.Value < cp_.Maximum )
            {
            cp_.Value++;
            }
        }
    /// <summary>
    /// Only hides the ring; the next ProgressReset sets Value back to 0.
    /// </summary>
    private void ProgressClear ( DevComponents.DotNetBar.Controls.CircularProgress cp_ )
        {
        cp_.Visible = false;
        }
    /// <summary>
    /// Clear the contents of the text fields in the Group box
    /// </summary>
    private void ClearGb ( GroupBox gb_ )
        {
        // Error marks are cleared first, so a freshly loaded record does not show errors from an
        // earlier failed save.
        ClearErrors(gb_);
        foreach (var itm in gb_.Controls)
            {
            // The comparison is on the exact runtime type, so subclasses of TextBox or ComboBox,
            // such as a numericTextBox, match none of these branches.
            if (itm.GetType() == typeof(TextBox))
                {
                ((TextBox)itm).Text = string.Empty;
                }
            if (itm.GetType() == typeof(ComboBox))
                {
                ((ComboBox)itm).SelectedIndex = -1;
                }
            // The generic combos are reset through Set(null), the same call the sensitivity and
            // smear loaders use when a code has no match.
            if (itm.GetType() == typeof(GenericComboBoxEx))
                {
                ((GenericComboBoxEx)itm).Set(null);
                }
            }
        }
    /// <summary>
    /// Only exact TextBox and ComboBox controls lose their error text; other controls in the box
    /// keep any mark set by a save.
    /// </summary>
    private void ClearErrors(GroupBox gb_)
        {
        foreach (var itm in gb_.Controls)
            {
            if (itm.GetType() == typeof(TextBox))
                {
                err.SetError((TextBox)itm, "");
                }
            if (itm.GetType() == typeof(ComboBox))
                {
                err.SetError((ComboBox)itm, "");
                }
            }
        }
    /// <summary>
    /// Currently does nothing
    /// </summary>
    private void SetGbVisibility ( GroupBox? gb_ , bool fVisibility_ = false)
        {
        }
    #endregion
    #region Tab index change
    /// <summary>
    /// Tabs are filled lazily. Each tab's grid is rebuilt every time the tab is selected, so
    /// changes saved on other tabs show up when you come back.
    /// </summary>
    private void Tab_Control_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {
        // The cases compare the tab item's Name, so the strings must match the designer names
        // exactly, including "Tab_MicSensitivy".
        switch (e.NewValue.Name)
            {
            case "Tab_Sources":
                PopulateFgSources();
                SetGbVisibility(gb_Source);
                break;
            case "Tab_OrganismClass":
                SetGbVisibility(gb_OrgClass);
                PopulateFgClass();
                break;
            case "Tab_Antibiotics":
                SetGbVisibility(gb_Antibiotic);
                PopulateFgAntibiotics();
                break;
            case "Tab_Organisms":
                SetGbVisibility(gb_Organism);
                PopulateFgOrganism();
                break;
            case "Tab_Media":
                SetGbVisibility(gb_Media);
                PopulateFgMedia();
                break;
            case "Tab_MicCodes":
                SetGbVisibility(gb_MicCode);
                PopulateFgMicCodes();
                break;
            case  "Tab_MicSensitivy":
                SetGbVisibility(gb_MicSense);
                PopulateFgMicSens();
                break;
            case "Tab_Smears":
                SetGbVisibility(gb_Smear);
                PopulateFgSmear();
                break;
            // Any other tab, such as Tab_SmearOrganismQuant, loads nothing.
            default:
                break;
            }
        }
    #endregion 
    #region Events pass throughs
    /// <summary>
    /// This and the handlers below have empty bodies, but InitializeComponent subscribes them to
    /// the panels' events. Removing one also means removing its subscription there, or the control
    /// won't compile.
    /// </summary>
    private void stcp_OrgClass_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_Organism_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_Antibiotics_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_MicCodes_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_MicSense_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_Smears_Enter(object sender, EventArgs e)
        {

        }
    private void stcp_Media_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_Source_Enter(object sender, EventArgs e)
        {

        }

    private void stcp_Organism_Validated(object sender, EventArgs e)
        {

        }

    private void stcp_Organism_VisibleChanged ( object? sender , EventArgs e )
        {

        }

    private void stcp_Organism_Validating ( object sender , CancelEventArgs e )
        {

        }

    #endregion
    }
