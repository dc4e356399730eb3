namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Combo box of locations (LocationModel.MakeCbOptions).
    /// </summary>
    public class LocationComboBoxEx : GenericComboBoxEx
        {
        }

    //##################################################################################################################
    }
