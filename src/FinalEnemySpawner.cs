/*
 * Spawns a random prefab from enemies every two seconds, never the same one twice in a row, by
 * chaining Spawn and SpawnEnemyImage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalEnemySpawner : MonoBehaviour
{
    public GameObject[] enemies;
    public int enemyIndex;
    private int previousIndex;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Spawn());
        previousIndex = 0;
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(2f);
        SpawnEnemyImage();
    }

    private void SpawnEnemyImage()
    {
        enemyIndex = Random.Range(0, enemies.Length);

        // A repeat draws again; because previousIndex starts at 0, the first spawn never uses
        // index 0.
        if (previousIndex == enemyIndex)
        {
            SpawnEnemyImage();
        }
        else
        {
            previousIndex = enemyIndex;
            Instantiate(enemies[enemyIndex], transform.position, Quaternion.identity);
            StartCoroutine(Spawn());
        }
       
    }
}
