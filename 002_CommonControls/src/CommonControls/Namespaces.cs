// The xLab screens import these namespaces (using CommonControls.xControls; using
// ExtensionMethods = CommonControls.ExtensionMethods; ...) but use nothing of them; a namespace
// exists for a referencing project only with a public type in it, hence one empty class each.

namespace CommonControls.xControls { public static class NamespaceDoc { } }
namespace CommonControls.Common { public static class NamespaceDoc { } }
namespace CommonControls.AddressMgt { public static class NamespaceDoc { } }
namespace CommonControls.ExtensionMethods { public static class NamespaceDoc { } }
