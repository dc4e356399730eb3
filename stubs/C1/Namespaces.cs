// Stand-in for ComponentOne namespaces that the code only names in using lines (C1Ribbon, C1Ribbon
// wizard, C1Tile, C1TrueDBGrid, C1FlexGrid utilities): each needs a type to exist.
namespace C1.C1Ribbon { internal static class Namespace { } }
namespace C1.C1Ribbon.Wizard { internal static class Namespace { } }
namespace C1.Win.C1Tile { internal static class Namespace { } }
namespace C1.Win.C1TrueDBGrid { internal static class Namespace { } }
namespace C1.Win.C1FlexGrid.Util { internal static class Namespace { } }
