// Stand-in for the Teigha/ODA CAD engine's managed runtime namespace (Teigha.Runtime), which is not available here.
// Files of parts 039 and 049 import the namespace but use none of its members; this empty class is all it holds.
namespace Teigha.Runtime {
  public static partial class RuntimeNamespace { }
}
