using System.Collections.Generic;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Options a model hands to a combo box: the rows (Bs, made by ModelBs.MakeBs), the column
    /// shown and the column returned, the columns of the drop-down list with their headers, and
    /// the ids of the placeholder rows (Select, New ...) among the rows.
    /// </summary>
    public class ExCb
        {
        public BindingSource Bs { get; set; }
        public List<int> Opts { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string DropDownColumns { get; set; }
        public string DropDownColumnsHeaders { get; set; }
        public string FacilityCol { get; set; }
        public int? FacilityId { get; set; }
        }

    //##################################################################################################################
    }
