/*
 * Draws a minimap in an immediate-mode GUI group, scaling this object's and the enemy's world X/Z
 * positions into map pixels and centring a square icon on each. Update caches half the icon size,
 * which OnGUI then uses when positioning the icons.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniMapScript : MonoBehaviour
{
    public GUIStyle miniMap;
    public Transform player;
    public Transform enemy;
    public GUIStyle playerIcon;
    public GUIStyle enemyIcon;
    public int mapOffSetX;
    public int mapOffSetY;
    public int mapWidth = 200;
    public int mapHeight = 200;
    public int sceneWidth = 1000;
    public int sceneHeight = 1000;
    public float pX1;
    public float pZ1;
    public float pX2;
    public float pZ2;
    public float playerMapX;
    public float playerMapZ;
    public float enemyMapX;
    public float enemyMapZ;
    public int iconSize = 10;
    private float iconHalfSize;

    public virtual void Update()
    {
        // Integer division, so an iconSize of 11 gives 5. The value stays 0 until the first Update
        // runs.
        iconHalfSize = iconSize / 2;
    }

    public virtual float GetMapPos(float pos, float mapSize, float sceneSize)
    {
        // Linear scaling: world 500 with map 200 and scene 1000 gives 100.
        return pos * mapSize / sceneSize;
    }

    public virtual void OnGUI()
    {
        GUI.BeginGroup(new Rect(mapOffSetX, mapOffSetY, mapWidth, mapHeight), miniMap);
        // This reads this object's own transform, not the player field.
        pX1 = GetMapPos(transform.position.x, mapWidth, sceneWidth);
        pZ1 = GetMapPos(transform.position.z, mapHeight, sceneHeight);
        pX2 = GetMapPos(enemy.transform.position.x, mapWidth, sceneWidth);
        pZ2 = GetMapPos(enemy.transform.position.z, mapHeight, sceneHeight);
        playerMapX = pX1 - iconHalfSize;
        // GUI y grows downward, so Z is flipped: z 250 maps to 50, then 200 − 50 − 5 = 145.
        playerMapZ = pZ1 * -1 - iconHalfSize + mapHeight;
        enemyMapX = pX2 - iconHalfSize;
        enemyMapZ = pZ2 * -1 - iconHalfSize + mapHeight;
        GUI.Box(new Rect(enemyMapX, enemyMapZ, iconSize, iconSize), string.Empty, enemyIcon);
        // The player icon is drawn after the enemy icon, so it sits on top where they overlap.
        GUI.Box(new Rect(playerMapX, playerMapZ, iconSize, iconSize), string.Empty, playerIcon);
        GUI.EndGroup();
    }
}
