/*
 * Spawns the falling objects of the game: a coroutine started in Start rolls a random number every
 * 0.4 to 0.8 seconds and passes each matching index to SpawnItem, which maps it to a good brick,
 * bad brick, bad alien or good alien. Every spawn method gets its start position and velocity from
 * GenerateLaunchCode, instantiates a prefab and sets its velocity and spin, and brick sprites come
 * from ResourceGod lists. Rolling stops once the overlord reports the player is no longer alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class BrickSpawnerController : MonoBehaviour
{
    public GameOverlord overlord;
    public GameObject brick;
    public GameObject badBrick;
    public GameObject[] badAlienPrefabs;
    public GameObject goodAlienPrefab;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DropBomb());
    }
    public void SpawnItem(int id)
    {
        switch (id)
        {
            case (int)SpawnableObjects.goodBrick: //Good block
                // Random.value is in 0..1, so about 30% of good-brick rolls spawn three bricks at
                // once instead of one.
                if (UnityEngine.Random.value > .7)
                {
                    spawnGoodBrick();
                    spawnGoodBrick();
                    spawnGoodBrick();
                }
                else
                {
                    spawnGoodBrick();
                }

                break;
            case (int)SpawnableObjects.badBrick: //Bad Block
                SpawnBadBrick();
                break;
            case (int)SpawnableObjects.badAlien: //Bad Alien
                SpawnBadAlien();
                break;
            case (int)SpawnableObjects.goodAlien: // Good Alien
                SpawnGoodAlien();
                break;
            default:
                spawnGoodBrick();
                break;
        }
    }

    IEnumerator DropBomb()
    {
        // The position of each weight is passed as the id, so each weight pairs with the
        // SpawnableObjects value equal to its index.
        List<float> chances = new List<float>
        {
            0.5f,
            0.2f,
            0.2f,
            0.3f
        };

        var total = chances.Sum();
       
        while (true)
        {
           
           // The roll is in 0..1.2, the weights' sum. Each weight is tested on its own rather than
           // cumulatively, so one roll can spawn several items or none: 0.15 spawns all four, 0.25
           // spawns indexes 0 and 3, 0.4 only index 0, and anything above 0.5 nothing.
           float chance = UnityEngine.Random.Range(0f, total);
            for(int i=0; i< chances.Count;i++)
            {
                if (chance <= chances[i])
                {
                    SpawnItem(i);
                }

            }
           
            // Checked after spawning, so the round in which the game ends still spawns.
            if (!overlord.isAlive)
                break;
            yield return new WaitForSeconds(Random.Range(.4f, 0.8f));
        }
    }
    
    void SpawnBadBrick()
    {
        Vector3 pos;
        Vector3 velocity;
        GenerateLaunchCode(out pos, out velocity);
        var b = Instantiate(badBrick, pos, Quaternion.identity) as GameObject;
        var sprite = ResourceGod.instance.badBricks[Random.Range(0, ResourceGod.instance.badBricks.Count())];
        b.GetComponent<SpriteRenderer>().sprite = sprite;
        b.GetComponent<Rigidbody2D>().velocity = velocity;
        // Random.Range with ints excludes the upper bound, giving a spin of 10 to 49 degrees per
        // second.
        b.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(10, 50);
        // Setting name through the component renames the spawned GameObject itself to the sprite's
        // name.
        b.GetComponent<BasicGameObject>().name = sprite.name;
    }

    private void SpawnBadAlien()
    {
        Vector3 pos;
        Vector3 velocity;
        GenerateLaunchCode(out pos, out velocity);
        var prefab = GetRandomBadAlien();
        var b = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        b.GetComponent<Rigidbody2D>().velocity = velocity;
        b.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(50, 150);
    }

    private GameObject GetRandomBadAlien()
    {
        // With no prefabs assigned this throws; otherwise each prefab is equally likely.
        if (badAlienPrefabs.Count() == 0) throw new Exception("Out of Aliens");
        return (badAlienPrefabs[Random.Range(0, badAlienPrefabs.Count())]);
    }

    void spawnGoodBrick()
    {
        Vector3 pos;
        Vector3 velocity;
        GenerateLaunchCode(out pos, out velocity);
        var b = Instantiate(brick, pos, Quaternion.identity) as GameObject;
        Sprite sprite = ResourceGod.instance.goodBricks[Random.Range(0, ResourceGod.instance.goodBricks.Count())];
        b.GetComponent<SpriteRenderer>().sprite = sprite;
        b.GetComponent<Rigidbody2D>().velocity = velocity;
        b.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(10, 50);
        b.GetComponent<BasicGameObject>().name = sprite.name;
    }

    private void SpawnGoodAlien()
    {
        Vector3 pos;
        Vector3 velocity;
        GenerateLaunchCode(out pos, out velocity);
        var b = Instantiate(goodAlienPrefab, pos, Quaternion.identity) as GameObject;
        b.GetComponent<Rigidbody2D>().velocity = velocity;
        b.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(50, 150);
    
    }

    // Update is called once per frame
    void Update()
    {

    }
}
