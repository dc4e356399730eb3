/*
 * Kinds of version record; all requests every kind in a read.
 */
namespace CommonLib
{
    public enum VersionType
    {
        DataBase,
        Application,
        prineTia,
        all
    }
}
