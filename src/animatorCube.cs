/*
 * Passes state changes to the piece's Animator as bool parameters and handles the end of a
 * removal. deletedObj plays a particle burst and the delete sound. When merger is set, it also
 * places a piece from cubs, indexed by the cell's Rang minus one, on the board cell at localpos.
 * It then destroys this object's parent and has the board rerun mapZone.
 */
using UnityEngine;
using UnityEngine.UI;


public class animatorCube : MonoBehaviour {

    Animator thisCubeAnimator;

    public GameObject mergerParticle;
    
    public bool merger;
    public Vector2 localpos;

    mapArray3D mapArray;
    // Use this for initialization
    void Awake () {
        thisCubeAnimator = GetComponent<Animator>();
        // Awake fails unless the scene has an object tagged mapArray with a mapArray3D component.
        mapArray = GameObject.FindGameObjectWithTag("mapArray").transform.GetComponent<mapArray3D>();
    }


	void OnDestroy ()
    {
    }


    public void cubeSpawn()
    {
       print("sdasadsadsdasda");
        thisCubeAnimator.SetBool("cubeSpawn", true);
    }
    public void cubeDead()
    {
        thisCubeAnimator.SetBool("cubeSpawn", false);
        thisCubeAnimator.SetBool("cubeDead", true);
    }
    public void cubeMarge()
    {
        thisCubeAnimator.SetBool("cubeSpawn", false);
        thisCubeAnimator.SetBool("cubeMarge", true);
    }

    public void addNode()
    {
        thisCubeAnimator.SetBool("addNode", true);
    }



    public void deletedObj()
    {
        print("saddasdsa");
        // The burst is placed at fixed height 1 above this piece's x and z position.
        GameObject _particle =  Instantiate(mergerParticle, new Vector3(transform.position.x, 1f, transform.position.z), Quaternion.identity);
        _particle.GetComponent<ParticleSystem>().Play();
        mapArray.audioBloak2.clip = mapArray.audioBloakDelete;
        mapArray.audioBloak2.Play();

        if (merger)
        {
            // The new piece gets its cube script and collider switched off and marge3D switched
            // on, so it runs marge3D instead of the cube preview logic.
            mapArray.Map[(int)localpos.x, (int)localpos.y].GameObjektNode = Instantiate(mapArray.cubs[mapArray.Map[(int)localpos.x, (int)localpos.y].Rang - 1], new Vector3(mapArray.Map[(int)localpos.x, (int)localpos.y].GlobalPos.x, 0, mapArray.Map[(int)localpos.x, (int)localpos.y].GlobalPos.y), Quaternion.identity);
            mapArray.Map[(int)localpos.x, (int)localpos.y].GameObjektNode.GetComponent<cube>().enabled = false;
            mapArray.Map[(int)localpos.x, (int)localpos.y].GameObjektNode.GetComponent<BoxCollider>().enabled = false;
            mapArray.Map[(int)localpos.x, (int)localpos.y].GameObjektNode.GetComponent<marge3D>().enabled = true;

        }
        // The parent is destroyed rather than this object, because this component sits on the
        // piece's first child, which is where cube finds it through GetChild(0).
        Destroy(transform.parent.gameObject);
        mapArray.mapZone();
    }

    // Update is called once per frame
    void Update () {
	}
}
