/*
 * Maps the drug screen setup tables to record classes and reads and writes them through PMHelper.
 * Each analyte is tied to a result through sdrug_rsid, and its cut-offs are keyed by that same
 * result id. Medications link to analytes through xmedtomet, and classes order analytes through
 * drugorder. Each read method fills its child lists through a private complete or countParents
 * step, which runs extra queries per row. The write methods save the parent row first, then use
 * the id it was given to write the child rows, and go by each child's eStatus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>A drug screen analyte (drugstatic) with its result definition and cut-offs; times in hours.</summary>
    public class Drugs : LabRecord
    {
        public NullableInt32Container sdrug_idx = new NullableInt32Container();
        /// <summary>
        /// The result id: complete loads the analyte's Result by it, and cut-offs are read and
        /// written by it rather than by sdrug_idx.
        /// </summary>
        public NullableInt32Container sdrug_rsid = new NullableInt32Container();
        public NullableInt32Container sdrug_drgf_idx = new NullableInt32Container();
        public NullableInt32Container sdrug_hrs = new NullableInt32Container();
        /// <summary>
        /// The attribute names the column this field stands for; the field's own name differs from
        /// that column name.
        /// </summary>
        [Column("sdrug_dectrnglow")] public NullableInt32Container sdrug_decttnglow = new NullableInt32Container();
        public NullableInt32Container sdrug_dectrnghigh = new NullableInt32Container();
        public StringContainer sdrug_detectionwin = new StringContainer();
        public StringContainer sdrug_noana_rx = new StringContainer();
        public StringContainer sdrug_norx_ana = new StringContainer();
        public BooleanContainer sdrug_isparent = new BooleanContainer();

        /// <summary>
        /// Never null after complete: an empty Result stands in when no result row is found.
        /// </summary>
        public Result analyte = new Result();
        public List<DrugCutoff> cutoffList = new List<DrugCutoff>();
    }

    /// <summary>The cut-off of an analyte for a sample type (limitcutoffvalues).</summary>
    public class DrugCutoff : LabRecord
    {
        /// <summary>
        /// Read from the sampletype column of limitcutoffvalues; writeDrug writes it with its own
        /// SQL rather than through Records.Save.
        /// </summary>
        [Column("sampletype")] public NullableInt32Container cutoff_st_idx = new NullableInt32Container();
        [Column("cutoff")] public NullableDecimalContainer cutoff_value = new NullableDecimalContainer();
    }

    /// <summary>A drug class (drugfamily); parentCount is the number of its medications.</summary>
    public class DrugFamily : LabRecord
    {
        public NullableInt32Container drgf_idx = new NullableInt32Container();
        public StringContainer drgf_name = new StringContainer();
        public NullableInt32Container drgf_order = new NullableInt32Container();
        /// <summary>
        /// Filled by countParents as the number of medication rows whose pmed_class equals
        /// drgf_idx; it is not written back by Records.Save.
        /// </summary>
        public int parentCount;

        public int? _drgf_idx { get { return drgf_idx.Get(); } }
    }

    /// <summary>A metabolite a medication shows as (xmedtomet).</summary>
    public class MedToMetabolite
    {
        public int? med { get; set; }
        public int? met { get; set; }
        public eStatus status { get; set; }
    }

    /// <summary>A prescribed medication (medication) with the analytes it shows as.</summary>
    public class Medications : LabRecord
    {
        public NullableInt32Container pmed_idx = new NullableInt32Container();
        public StringContainer pmed_name = new StringContainer();
        public BooleanContainer pmed_all = new BooleanContainer();
        [Column("pmed_class")] public NullableInt32Container pmed_class = new NullableInt32Container();

        public List<MedToMetabolite> medToMetabolite = new List<MedToMetabolite>();
        public List<Drugs> metaboliteList = new List<Drugs>();

        /// <summary>
        /// Wrappers over the containers, so callers can use plain nullable values.
        /// </summary>
        public int? idx { get { return pmed_idx.Get(); } set { pmed_idx.Set(value); } }
        public int? mClass { get { return pmed_class.Get(); } set { pmed_class.Set(value); } }
        public string name { get { return pmed_name.Get(); } set { pmed_name.Set(value); } }
        /// <summary>
        /// Counts the loaded list, so it is zero until complete has filled metaboliteList.
        /// </summary>
        public int count { get { return metaboliteList.Count; } }
    }

    /// <summary>The place of a metabolite in its class (drugorder).</summary>
    public class DrugOrder
    {
        public int? idx { get; set; }
        public int? class_idx { get; set; }
        public int? metabolite_idx { get; set; }
        public int order { get; set; }
        public eStatus status { get; set; }
    }

    /// <summary>The specimen validity checks of a result (drugspecimenvalidity) and their ranges.</summary>
    public class SpecimenValidity : LabRecord
    {
        public NullableInt32Container dsv_idx = new NullableInt32Container();
        public NullableInt32Container dsv_rsid = new NullableInt32Container();
        [Column("rs_code")] public StringContainer resultCode = new StringContainer();
        [Column("rs_name")] public StringContainer resultName = new StringContainer();
        public List<SpecimeValidityInterp> interpretation = new List<SpecimeValidityInterp>();
    }

    /// <summary>A range of a specimen validity check and its comment (drugspecimeninterp).</summary>
    public class SpecimeValidityInterp : LabRecord
    {
        public NullableInt32Container dsvi_idx = new NullableInt32Container();
        public NullableInt32Container dsvi_dsv_idx = new NullableInt32Container();
        public NullableDecimalContainer dsvi_rnglow = new NullableDecimalContainer();
        public NullableDecimalContainer dsvi_rnghigh = new NullableDecimalContainer();
        public StringContainer dsvi_comment = new StringContainer();
    }

    /// <summary>A medication with the parent drugs it maps to and their metabolites.</summary>
    public class Relationship : LabRecord
    {
        public NullableInt32Container pmed_idx = new NullableInt32Container();
        public StringContainer pmed_name = new StringContainer();
        public List<Rparents> parents = new List<Rparents>();
    }

    /// <summary>
    /// A parent drug as getRelationships builds it; every field comes from ToString on the row, so
    /// a DBNull column gives an empty string.
    /// </summary>
    public class Rparents
    {
        public string code;
        public string name;
        public string family;
        public List<Rmetabolites> metabolites = new List<Rmetabolites>();
    }

    /// <summary>
    /// A metabolite of a parent drug, with its result code and name, which are empty when the
    /// analyte has no result row.
    /// </summary>
    public class Rmetabolites
    {
        public string code;
        public string name;
    }

    /// <summary>Reads and writes the pain management (drug screen) setup.</summary>
    public class PMHelper
    {
        #region analytes
        public List<Drugs> readAllDrugs()
        {
            // Sorted by sdrug_order, then by sdrug_idx where orders tie; complete runs two more
            // queries for each analyte.
            return Records.All<Drugs>("Select * From drugstatic Order By sdrug_order, sdrug_idx").Select(complete).ToList();
        }

        public Drugs readDrug(int? idx_)
        {
            Drugs d = Records.All<Drugs>("Select * From drugstatic Where sdrug_idx = @P", idx_).FirstOrDefault();
            // Null when no row matches, including a null idx_.
            return d == null ? null : complete(d);
        }

        /// <summary>Writes the analyte (inserted when new) and its cut-offs; its sdrug_idx, -1 when it fails.</summary>
        public int writeDrug(Drugs drug_)
        {
            // The analyte's result id wins only when it is set; otherwise the stored sdrug_rsid is
            // kept, and the cut-offs below are keyed by it.
            if (drug_.analyte.rs_id.HasValue) drug_.sdrug_rsid.Set(drug_.analyte.rs_id);
            // Nothing is written to limitcutoffvalues when the analyte row fails to save.
            if (!Records.Save("drugstatic", drug_, "sdrug_idx")) return -1;
            using (var dbSQL = new MySqlClientProxy())
            {
                foreach (DrugCutoff c in drug_.cutoffList)
                {
                    // One proxy serves every cut-off, so the previous cut-off's parameters must be
                    // cleared first.
                    dbSQL.ClearParameters();
                    dbSQL.AddWithValue("@Rs", drug_.sdrug_rsid.Get());
                    dbSQL.AddWithValue("@St", c.cutoff_st_idx.Get());
                    dbSQL.AddWithValue("@Value", c.cutoff_value.Get());
                    // Update first, and insert only when the update reports false or no row exists
                    // for this rsid and sample type. For example, a first cut-off for sample type
                    // 3 finds a count of 0 and is inserted, while a later value for the same pair
                    // only updates the row.
                    if (!dbSQL.Update("Update limitcutoffvalues Set cutoff = @Value Where rsid = @Rs And sampletype = @St")
                        || dbSQL.GetScalarInt("Select Count(*) From limitcutoffvalues Where rsid = @Rs And sampletype = @St") <= 0)
                        dbSQL.Insert("Insert Into limitcutoffvalues (rsid, sampletype, cutoff) Values (@Rs, @St, @Value)");
                }
            }
            // The returned id does not depend on how the cut-off writes went.
            return drug_.sdrug_idx.Get() ?? -1;
        }

        public bool deleteDrug(int idx_)
        {
            // Removes only the drugstatic row; the analyte's class order and medication links are
            // removed through deleteDrugOrder and deleteMedToDrug.
            return Delete("Delete From drugstatic Where sdrug_idx = @P", idx_);
        }

        /// <summary>Takes the analyte out of its class order.</summary>
        public bool deleteDrugOrder(int idx_)
        {
            return Delete("Delete From drugorder Where Metabolite_idx = @P", idx_);
        }

        /// <summary>Takes the analyte off every medication.</summary>
        public bool deleteMedToDrug(int idx_)
        {
            return Delete("Delete From xmedtomet Where met = @P", idx_);
        }

        private static Drugs complete(Drugs drug_)
        {
            drug_.analyte = new TestHelper().readResultByID(drug_.sdrug_rsid.Get()) ?? new Result();
            // Matched by result id, so analytes sharing an rsid get the same cut-off rows.
            drug_.cutoffList = Records.All<DrugCutoff>("Select * From limitcutoffvalues Where rsid = @P", drug_.sdrug_rsid.Get());
            return drug_;
        }
        #endregion

        #region classes
        public List<DrugFamily> readAllDrugFamilies()
        {
            // countParents adds one count query for each class.
            return Records.All<DrugFamily>("Select * From drugfamily Order By drgf_order")
                .Select(countParents).ToList();
        }

        public DrugFamily readDrugFamily(int? idx_)
        {
            DrugFamily f = Records.All<DrugFamily>("Select * From drugfamily Where drgf_idx = @P", idx_).FirstOrDefault();
            return f == null ? null : countParents(f);
        }

        public DataTable readDtDrugFamies()
        {
            // Only three columns, in class order; the null value passes no parameter value.
            return Records.Table("Select drgf_idx, drgf_name, drgf_order From drugfamily Order By drgf_order", null);
        }

        public string readFamilyName(int? idx_)
        {
            DrugFamily f = readDrugFamily(idx_);
            // An unknown class gives an empty name, never null.
            return f == null ? string.Empty : f.drgf_name.Get();
        }

        /// <summary>Writes the class (a new one is inserted) and gives it back as written.</summary>
        public DrugFamily writeDrugFamily(DrugFamily family_)
        {
            // The result of the save is not looked at: the parent count is read again either way
            // and the family is returned.
            Records.Save("drugfamily", family_, "drgf_idx");
            return countParents(family_);
        }

        public bool deleteFamily(int? idx_)
        {
            return Delete("Delete From drugfamily Where drgf_idx = @P", idx_);
        }

        public DrugOrder readDrugOrder(int idx_)
        {
            DataTable dt = Records.Table("Select * From drugorder Where idx = @P", idx_);
            // A null idx, class_idx or metabolite_idx comes back when the column holds DBNull or a
            // value that is not a boxed int; order goes through Convert.ToInt32 instead, so other
            // numeric column types are accepted.
            return dt.Rows.Count == 0 ? null : new DrugOrder
            {
                idx = dt.Rows[0]["idx"] as int?, class_idx = dt.Rows[0]["class_idx"] as int?, metabolite_idx = dt.Rows[0]["Metabolite_idx"] as int?,
                order = Convert.ToInt32(dt.Rows[0]["order"]), status = eStatus.Unchanged
            };
        }

        /// <summary>Writes the analyte's place in its class (one row per class and analyte).</summary>
        public bool writeDrugOrder(DrugOrder order_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Class", order_.class_idx);
                dbSQL.AddWithValue("@Met", order_.metabolite_idx);
                dbSQL.AddWithValue("@Order", order_.order);
                // Deleting the class and analyte pair before inserting keeps one row per pair;
                // each write therefore gives the row a new idx.
                dbSQL.Delete("Delete From drugorder Where class_idx = @Class And Metabolite_idx = @Met");
                // order is quoted because it is a reserved word in MySQL; Now() stamps
                // lastmodified.
                int id = dbSQL.Insert("Insert Into drugorder (class_idx, Metabolite_idx, `order`, lastmodified) Values (@Class, @Met, @Order, Now())");
                order_.idx = id;
                order_.status = eStatus.Unchanged;
                // Success rests only on the insert id; the delete result is not checked.
                return id > 0;
            }
        }

        private static DrugFamily countParents(DrugFamily family_)
        {
            // Counts the rows by loading their pmed_idx values.
            family_.parentCount = Records.Table("Select pmed_idx From medication Where pmed_class = @P", family_.drgf_idx.Get()).Rows.Count;
            return family_;
        }
        #endregion

        #region medications
        public List<Medications> readAllMedications()
        {
            // Sorted by name; the Medications overload of complete loads the links and the full
            // analytes.
            return Records.All<Medications>("Select * From medication Order By pmed_name").Select(complete).ToList();
        }

        public List<Medications> readMedicationsByClass(int class_)
        {
            return Records.All<Medications>("Select * From medication Where pmed_class = @P Order By pmed_name", class_).Select(complete).ToList();
        }

        public Medications readMedication(int? idx_)
        {
            Medications m = Records.All<Medications>("Select * From medication Where pmed_idx = @P", idx_).FirstOrDefault();
            return m == null ? null : complete(m);
        }

        /// <summary>Writes the medication (inserted when new) and its analyte links by their status; its pmed_idx, -1 when it fails.</summary>
        public int writeMedications(Medications med_)
        {
            if (!Records.Save("medication", med_, "pmed_idx")) return -1;
            using (var dbSQL = new MySqlClientProxy())
            {
                foreach (MedToMetabolite mm in med_.medToMetabolite)
                {
                    dbSQL.ClearParameters();
                    // Save has given med_.idx its value by now, so the links of a new medication
                    // use the new id.
                    dbSQL.AddWithValue("@Med", med_.idx);
                    dbSQL.AddWithValue("@Met", mm.met);
                    // Both Delete and Deleted remove the link and New inserts it; any other status
                    // sends nothing to the database.
                    if (mm.status == eStatus.Deleted || mm.status == eStatus.Delete)
                        dbSQL.Delete("Delete From xmedtomet Where med = @Med And met = @Met");
                    else if (mm.status == eStatus.New)
                        dbSQL.Insert("Insert Into xmedtomet (med, met) Values (@Med, @Met)");
                    mm.med = med_.idx;
                    // Links that were kept become Unchanged, so a second write does not insert
                    // them again.
                    if (mm.status != eStatus.Deleted && mm.status != eStatus.Delete) mm.status = eStatus.Unchanged;
                }
                // The removed links leave the list only after their delete statements have run.
                med_.medToMetabolite.RemoveAll(mm => mm.status == eStatus.Deleted || mm.status == eStatus.Delete);
            }
            return med_.idx ?? -1;
        }

        public bool deleteMedication(Medications med_)
        {
            // Through &&, the medication row is deleted only when deleting its links reports true.
            return Delete("Delete From xmedtomet Where med = @P", med_.idx) && Delete("Delete From medication Where pmed_idx = @P", med_.idx);
        }

        /// <summary>Each medication with the parent drugs it maps to (xmedtodrug) and their metabolites (drugxparentmeta).</summary>
        public List<Relationship> getRelationships()
        {
            // Only id and name are loaded here; the parents are filled in below with one query per
            // medication and one more per parent.
            List<Relationship> list = Records.All<Relationship>("Select pmed_idx, pmed_name From medication Order By pmed_name").ToList();
            foreach (Relationship r in list)
            {
                // The inner join skips links with no drugparent row; the left join keeps parents
                // with no class, and their family is then empty.
                foreach (DataRow p in Records.Table("Select drugp_idx, drugp_code, drugp_name, drgf_name From xmedtodrug Join drugparent On drugp_idx = xmd_drugp_idx"
                    + " Left Join drugfamily On drgf_idx = drugp_class Where xmd_pmed_idx = @P", r.pmed_idx.Get()).Rows)
                {
                    Rparents parent = new Rparents { code = p["drugp_code"].ToString(), name = p["drugp_name"].ToString(), family = p["drgf_name"].ToString() };
                    // Metabolites come through drugxparentmeta to drugstatic; the left join keeps
                    // an analyte with no result, giving it an empty code and name.
                    foreach (DataRow m in Records.Table("Select rs_code, rs_name From drugxparentmeta Join drugstatic On sdrug_idx = drugx_metabolite"
                        + " Left Join resultstatic On rs_id = sdrug_rsid Where drugx_parent = @P", p["drugp_idx"]).Rows)
                        parent.metabolites.Add(new Rmetabolites { code = m["rs_code"].ToString(), name = m["rs_name"].ToString() });
                    r.parents.Add(parent);
                }
            }
            return list;
        }

        private static Medications complete(Medications med_)
        {
            // Links start as Unchanged, so writeMedications leaves them alone until their status
            // is changed.
            med_.medToMetabolite = Records.Table("Select med, met From xmedtomet Where med = @P", med_.idx).Rows.Cast<DataRow>()
                .Select(r => new MedToMetabolite { med = r["med"] as int?, met = r["met"] as int?, status = eStatus.Unchanged }).ToList();
            // Each linked analyte goes through the Drugs complete overload as well, adding two
            // queries for each one.
            med_.metaboliteList = Records.All<Drugs>("Select drugstatic.* From xmedtomet Join drugstatic On sdrug_idx = met Where med = @P", med_.idx).Select(complete).ToList();
            return med_;
        }
        #endregion

        #region specimen validity
        public List<SpecimenValidity> readSpecimenValidity()
        {
            // The left join keeps checks that have no result row, with an empty code and name;
            // rs_code and rs_name land in the fields carrying those Column names.
            List<SpecimenValidity> list = Records.All<SpecimenValidity>("Select drugspecimenvalidity.*, rs_code, rs_name From drugspecimenvalidity Left Join resultstatic On rs_id = dsv_rsid Order By rs_code").ToList();
            foreach (SpecimenValidity sv in list)
                sv.interpretation = Records.All<SpecimeValidityInterp>("Select * From drugspecimeninterp Where dsvi_dsv_idx = @P Order By dsvi_rnglow", sv.dsv_idx.Get());
            return list;
        }

        /// <summary>Writes the check (inserted when new) and its ranges by their status.</summary>
        public bool writeSpecimenValidity(SpecimenValidity sv_)
        {
            if (!Records.Save("drugspecimenvalidity", sv_, "dsv_idx")) return false;
            foreach (SpecimeValidityInterp i in sv_.interpretation)
            {
                // Sets the parent id on every range, so new ranges attach to the check, including
                // a check that was just inserted.
                i.dsvi_dsv_idx.Set(sv_.dsv_idx.Get());
                // Delete is turned into Deleted before the save, and the ranges marked this way
                // are dropped from the list afterwards.
                if (i.status == eStatus.Delete) i.status = eStatus.Deleted;
                // Stops at the first range that fails to save; the ranges before it stay written
                // and the list is not pruned.
                if (!Records.Save("drugspecimeninterp", i, "dsvi_idx")) return false;
            }
            sv_.interpretation.RemoveAll(i => i.status == eStatus.Deleted);
            return true;
        }

        public bool deleteSpecimentValidity(int idx_)
        {
            // Ranges go first; the check is deleted only when deleting its ranges reports true.
            return Delete("Delete From drugspecimeninterp Where dsvi_dsv_idx = @P", idx_) && Delete("Delete From drugspecimenvalidity Where dsv_idx = @P", idx_);
        }
        #endregion

        private static bool Delete(string query_, object value_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@P", value_);
                return dbSQL.Delete(query_);
            }
        }
    }
}
