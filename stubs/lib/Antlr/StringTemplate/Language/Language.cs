// Replacement for StringTemplate 3's Antlr.StringTemplate.Language namespace (not served here). The project only
// imports it; nothing from it is used, so it only needs to exist.
namespace Antlr.StringTemplate.Language
{
}
