// Stand-in for the HighlightingSystem plug-in (object outlines). The game only imports the
// namespace; this marker type makes it exist.
namespace HighlightingSystem
{
    internal static class NamespaceMarker
    {
    }
}
