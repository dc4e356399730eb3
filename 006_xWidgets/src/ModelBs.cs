using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using prineTia.Framework;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Binds a model's rows to the combo boxes.
    /// </summary>
    public static class ModelBs
        {
        /// <summary>
        /// A table with one column per public property of T: the placeholder rows (additions_)
        /// first, then the records.
        /// </summary>
        public static BindingSource MakeBs<T>(this List<T> rows_, List<T> additions_)
            {
            IEnumerable<T> all = (additions_ ?? new List<T>()).Concat(rows_ ?? new List<T>());
            return new BindingSource { DataSource = all.ToDataTable() };
            }

        /// <summary>
        /// Fills the combo box with the rows and columns of opts_.
        /// </summary>
        public static void SetComboEx(this GenericComboBoxEx cb_, ExCb opts_, AutoCompleteMode mode_ = AutoCompleteMode.None)
            {
            cb_.DataSource = null;
            cb_.DropDownColumns = opts_.DropDownColumns;
            cb_.DropDownColumnsHeaders = opts_.DropDownColumnsHeaders;
            cb_.FacilityColumn = opts_.FacilityCol;
            cb_.FacilityId = opts_.FacilityId;
            cb_.Opts = opts_.Opts;
            cb_.DataSource = opts_.Bs;
            cb_.DisplayMember = opts_.DisplayMember;
            cb_.ValueMember = opts_.ValueMember;
            cb_.AutoCompleteMode = mode_;
            if (mode_ != AutoCompleteMode.None)
                cb_.AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

    //##################################################################################################################
    }
