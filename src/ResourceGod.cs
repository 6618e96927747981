/*
 * Loads brick sprites, alien sprites, particle materials and a particle prefab from Resources
 * folders in Awake, then exposes them through a static instance. Because loading happens in Awake,
 * the lists are filled before other objects in the same scene run Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ResourceGod : MonoBehaviour {

    public static ResourceGod instance;

    public List<Sprite> goodBricks;
    public List<Sprite> badBricks;

    public List<Sprite> alienShips;

    public GameObject goodBrickParticleSystem;

    public List<Material> goodBrickParticleMaterials;

    void Awake()
    {
        // Each Awake overwrites this reference, so the last instance to wake is the one others
        // see.
        instance = this;
        // Replaces any Inspector-assigned list; an empty or missing folder yields an empty list.
        goodBricks = Resources.LoadAll<Sprite>("Bricks/Good").ToList();
        badBricks = Resources.LoadAll<Sprite>("Bricks/Bad").ToList();

        goodBrickParticleMaterials = Resources.LoadAll<Material>("Bricks/ParticleMat").ToList();

        alienShips = Resources.LoadAll<Sprite>("Aliens").ToList();

        // Null if no prefab of this name exists under Resources.
        goodBrickParticleSystem = Resources.Load<GameObject>("GoodBrickParticles");
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
