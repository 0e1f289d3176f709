// Stand-in for SIMPL+ runtime namespaces that the volume parser imports and uses nothing from.
// A namespace exists in a compiled assembly only through a type, so each gets one empty type.
namespace Crestron.SimplSharpPro.CrestronThread { internal static class NamespaceMarker { } }
namespace Crestron.SimplSharpPro.Diagnostics { internal static class NamespaceMarker { } }
namespace Crestron.SimplSharpPro.DeviceSupport { internal static class NamespaceMarker { } }
namespace Crestron.SimplSharp.CrestronXmlLinq { internal static class NamespaceMarker { } }
