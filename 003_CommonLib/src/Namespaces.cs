// The xLab screens import these namespaces and classes (using CommonLib.Controls; using static
// CommonLib.common; using Screen = CommonLib.Screen; ...) but use nothing of them; a namespace
// exists for a referencing project only with a public type in it, hence one empty class each.
// Screen, Utilities and CustomBillTo are namespaces, so that importing CommonLib brings in no
// second Screen beside System.Windows.Forms.Screen.

namespace CommonLib
{
    public static class common
    {
    }

    public static class ThreadAffinitized
    {
    }

    public static class DataControlProvider
    {
    }
}

namespace CommonLib.Screen { public static class NamespaceDoc { } }
namespace CommonLib.Utilities { public static class NamespaceDoc { } }
namespace CommonLib.CustomBillTo { public static class NamespaceDoc { } }
namespace CommonLib.ldbUtilities { public static class NamespaceDoc { } }
namespace CommonLib.ldbUtilities.Xml { public static class NamespaceDoc { } }
namespace CommonLib.ldbUtilities.Logging { public static class NamespaceDoc { } }
namespace CommonLib.ldbUtilities.DateTime { public static class NamespaceDoc { } }
namespace CommonLib.Controls { public static class NamespaceDoc { } }
namespace CommonLib.BaseClasses { public static class NamespaceDoc { } }
namespace CommonLib.Debugging { public static class NamespaceDoc { } }
namespace CommonLib.FilterClasses { public static class NamespaceDoc { } }
namespace CommonLib.API.xLab { public static class NamespaceDoc { } }
