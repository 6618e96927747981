/*
 * On a tap, plays a sound, bursts particles tinted to match the brick when a particle prefab is
 * set, and destroys the brick.
 */
using System.Linq;
using UnityEngine;

public class GoodBrickController : MonoBehaviour, ITouched
{
    public AudioClip woosh;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Touched()
    {
        AudioSource.PlayClipAtPoint(woosh, Camera.main.transform.position);
        if (ResourceGod.instance.goodBrickParticleSystem != null)
        {
            //spawn
            var ps = Instantiate(ResourceGod.instance.goodBrickParticleSystem, gameObject.transform.position, Quaternion.identity) as GameObject;
            // Picks the material whose name equals this brick's sprite name; FirstOrDefault yields
            // null when none matches.
            var material = ResourceGod.instance.goodBrickParticleMaterials.Where(x => x.name == GetComponent<SpriteRenderer>().sprite.name).FirstOrDefault();
            Debug.Log(ResourceGod.instance.goodBrickParticleMaterials.Count);
            ps.GetComponent<ParticleSystemRenderer>().material = material;
        }
         Destroy(gameObject);
    }
}
