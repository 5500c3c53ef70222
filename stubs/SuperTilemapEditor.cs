// Replacement for the Super Tilemap Editor package, which can't be had here, written from its callers:
// a tilemap whose filled cells stand for the painted tiles and collide as boxes on its layer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public class STETilemap : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(1, 1);
        public HashSet<(int x, int y)> cells = new HashSet<(int x, int y)>();
        Dictionary<(int x, int y), GameObject> tiles = new Dictionary<(int x, int y), GameObject>();

        void Awake()
        {
            UpdateMeshImmediate();
        }

        internal (int x, int y) Cell(Vector2 position)
        {
            Vector2 local = position - (Vector2)transform.position;
            return ((int)Math.Floor(local.x / cellSize.x), (int)Math.Floor(local.y / cellSize.y));
        }

        public void Erase(Vector2 position)
        {
            cells.Remove(Cell(position));
        }

        /// <summary>
        /// Makes the colliders match the cells at once.
        /// </summary>
        public void UpdateMeshImmediate()
        {
            foreach (var tile in new List<KeyValuePair<(int x, int y), GameObject>>(tiles))
            {
                if (!cells.Contains(tile.Key))
                {
                    tile.Value.SetActive(false);
                    Destroy(tile.Value);
                    tiles.Remove(tile.Key);
                }
            }
            foreach (var cell in cells)
            {
                if (!tiles.ContainsKey(cell))
                {
                    // Each cell gets its own child object with a box collider, whereas Super
                    // Tilemap Editor builds colliders per chunk.
                    GameObject tile = new GameObject("Tile");
                    tile.layer = gameObject.layer;
                    tile.tag = gameObject.tag;
                    tile.transform.SetParent(transform);
                    tile.transform.position = TilemapUtils.GetTileCenterPosition(this, (Vector2)transform.position + new Vector2(cell.x * cellSize.x, cell.y * cellSize.y));
                    tile.AddComponent<BoxCollider2D>().size = cellSize;
                    tiles[cell] = tile;
                }
            }
        }
    }

    public static class TilemapUtils
    {
        public static Vector2 GetTileCenterPosition(STETilemap tilemap, Vector2 position)
        {
            var cell = tilemap.Cell(position);
            return (Vector2)tilemap.transform.position + new Vector2((cell.x + 0.5f) * tilemap.cellSize.x, (cell.y + 0.5f) * tilemap.cellSize.y);
        }
    }
}
