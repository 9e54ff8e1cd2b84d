/*
 * Places one leaf prefab at Constant's spawner position; OnLeafEvent calls it after raising
 * spawnerYPos by 2.5.
 */
using UnityEngine;

public class SpawnerLeaf : MonoBehaviour
{
    public GameObject leaf;

    // Use this for initialization
    void Start ()
    {
	}

    public void SpawnerLeafStarting()
    {
        Vector2 spawnLeaf = Vector2.zero;

        spawnLeaf.x = Constant.spawnerXPos;
        spawnLeaf.y = Constant.spawnerYPos;

        Instantiate(leaf, spawnLeaf, Quaternion.identity);
    }
}
