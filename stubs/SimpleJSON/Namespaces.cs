// Stand-in for the SimpleJSON and RestKit libraries: src only names their namespaces in `using`
// directives and uses none of their types. Each namespace holds just an internal marker, because
// a namespace with no type at all is not seen from another assembly (Game referencing Stubs).
namespace SimpleJSON
{
	internal static class NamespaceMarker
	{
	}
}

namespace RestKit
{
	internal static class NamespaceMarker
	{
	}
}
