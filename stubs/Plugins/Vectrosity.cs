// Stand-in for Vectrosity (line drawing). The game only imports the namespace; this marker
// type makes it exist.
namespace Vectrosity
{
    internal static class NamespaceMarker
    {
    }
}
