/*
 * Inspector-editable settings for one wave; noOfEnemies is counted down while it spawns.
 */
using UnityEngine;

[System.Serializable]
public class Wave {

    public string waveName;
    public int noOfEnemies;
    public GameObject[] typeOfEnemies;
    public float setSpawnInterval;
}
