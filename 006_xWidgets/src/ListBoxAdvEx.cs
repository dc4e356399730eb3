namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// The list box of the screens (access rights to tick).
    /// </summary>
    public class ListBoxAdvEx : DevComponents.DotNetBar.ListBoxAdv
        {
        }

    //##################################################################################################################
    }
