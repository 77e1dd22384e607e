// Stand-in for the Unity engine (headless): tilemaps, as placeholders with no tiles (their collider has no geometry).
namespace UnityEngine.Tilemaps {
    public sealed class Tilemap : Behaviour {
        public Color color { get; set; } = Color.white;
        public void ClearAllTiles() { }
        public void RefreshAllTiles() { }
    }

    public sealed class TilemapRenderer : Renderer { }

    public sealed class TilemapCollider2D : Collider2D { }
}
