// Stand-in for 2D Toolkit's tile map runtime (namespace tk2dRuntime.TileMap). The game only
// imports the namespace; this marker type makes it exist.
namespace tk2dRuntime.TileMap
{
    internal static class NamespaceMarker
    {
    }
}
