/*
 * Toolbar action keys, each name equal to one button's Tag.
 */
namespace GhostViewer
{
    public enum kvGvMenu
    {

        Print,
        Excel,
        Word,
        CSV,
        File,
        Fax,
        Email,Close


    }

}
