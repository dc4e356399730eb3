// The callers import these namespaces (using xWidgets.Common; using static xWidgets.Barcode; ...)
// but use nothing of them; a namespace exists for a referencing project only with a public type in
// it, hence one empty documentation class each.

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Imported statically by the order entry screen; holds nothing it uses.
    /// </summary>
    public static class Barcode
        {
        }

    //##################################################################################################################
    }

namespace xWidgets.Common
    {
    /// <summary>
    /// Namespace xWidgets.Common.
    /// </summary>
    public static class NamespaceDoc
        {
        }
    }

namespace xWidgets.Types
    {
    /// <summary>
    /// Namespace xWidgets.Types.
    /// </summary>
    public static class NamespaceDoc
        {
        }
    }

namespace xWidgets.AddressMgt
    {
    /// <summary>
    /// Namespace xWidgets.AddressMgt.
    /// </summary>
    public static class NamespaceDoc
        {
        }
    }

namespace xWidgets.xUtilities
    {
    /// <summary>
    /// Namespace xWidgets.xUtilities.
    /// </summary>
    public static class NamespaceDoc
        {
        }
    }
