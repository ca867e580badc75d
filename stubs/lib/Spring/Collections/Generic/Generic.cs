// Replacement for Spring.NET's Spring.Collections.Generic namespace (Spring.Core is not served here).
// The project only imports this namespace; nothing from it is used, so it only needs to exist.
namespace Spring.Collections.Generic
{
}
