using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Combo box of physicians (PhysicianModel.MakeCbOptions) that can be narrowed to the
    /// physicians of a location.
    /// </summary>
    public class PhysicianComboBoxEx : GenericComboBoxEx
        {
        /// <summary>
        /// Shows only the rows that match filter_ (a DataView row filter on the physician
        /// columns); empty shows all.
        /// </summary>
        public void Filter(string filter_)
            {
            BindingSource bs = DataSource as BindingSource;
            if (bs != null)
                bs.Filter = string.IsNullOrEmpty(filter_) ? null : filter_;
            }

        /// <summary>
        /// Shows the physicians of location locationId_ and the placeholder rows; a negative id
        /// shows all.
        /// </summary>
        public void Filter(int locationId_)
            {
            Filter(locationId_ < 0 ? "" : "doc_location = " + locationId_ + " OR doc_id < 0");
            }
        }

    //##################################################################################################################
    }
