/*
 * Serializable snapshot of a Player's coin and burger counts and x, y, z position, packed into the
 * nested LevelInfo struct.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData 
{
    /// <summary>
    /// This LevelInfo is the nested struct below, not the LevelInfo component used elsewhere.
    /// </summary>
    public LevelInfo info;

    public PlayerData (Player player) {
        info.coinCount = player.coinCount;
        info.burgerCount = player.burgerCount;

        info.position = new float[3];

        info.position[0] = player.transform.position.x;
        info.position[1] = player.transform.position.y;
        info.position[2] = player.transform.position.z;
    }

    public struct LevelInfo {
        public int coinCount;
        public int burgerCount;
        public float[] position;
    }
}
