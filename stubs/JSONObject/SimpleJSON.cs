// Replacement for the SimpleJSON asset's namespace, which two scripts import and nothing of which they use.
namespace SimpleJSON
{
}
