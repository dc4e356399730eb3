namespace WebPortal.Types
{
    /// <summary>
    /// ThisInstance compares the record itself and its children; Tree compares only the children,
    /// the record having been compared by its parent.
    /// </summary>
    public enum eDiffMode
    {
        ThisInstance,
        Tree,
    }

    /// <summary>
    /// Records what changed going from this record to other into dcc.
    /// </summary>
    public interface IDiff<T>
    {
        void DiffTo(T other, DiffContextContainer dcc, eDiffMode mode);
    }
}
