/*
 * Controls a board piece and the preview marker on the cell beneath it. In each frame, Update
 * first restores the cell previewed in the last frame to defautNode. It then maps the piece's x
 * and z position to grid indices with matrixPos; if that cell accepts the piece, it swaps the
 * cell's object for the preview and records the cell in prevNode. A cell accepts the piece when
 * RulesScens is on and its RulesRang equals Rang, or when RulesScens is off and its Rang is 0.
 * FixedUpdate moves the piece back to its start position while home is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cube : MonoBehaviour
{

    mapArray3D mapArray;
    public GameObject preview;
    public GameObject fishNodeBoomParticleSystems; //Частица взрыва  

    public int Rang;
    public Vector3 stratPos;

    public bool home;
    /// <summary>
    /// (-1,-1) means no cell is previewed; any other value is the LocalPos of the cell whose object
    /// was replaced by the preview.
    /// </summary>
    public Vector2 prevNode = new Vector2(-1, -1);


    // Use this for initialization
    void Start()
    {
        mapArray = GameObject.FindGameObjectWithTag("mapArray").transform.GetComponent<mapArray3D>();
        // The spawn position is kept as the target FixedUpdate returns the piece to.
        stratPos = transform.position;

        transform.GetChild(0).GetComponent<animatorCube>().cubeSpawn();

    }


    /// <summary>
    /// Plays the explosion where the piece stands and destroys it two seconds later. The board runs
    /// the timer, because the cubeDead clip destroys this piece sooner.
    /// </summary>
    public void fishNodeBoom()
    {
        GameObject _boom = Instantiate(fishNodeBoomParticleSystems, transform.position, Quaternion.identity);
        _boom.GetComponent<ParticleSystem>().Play();
        GameObject.FindGameObjectWithTag("mapArray").GetComponent<mapArray3D>().StartCoroutine(TestCoroutine(_boom));
    }

    IEnumerator TestCoroutine(GameObject _object)
    {
        yield return new WaitForSeconds(2f);

        Destroy(_object);
    }

    // Update is called once per frame
    void Update()
    {


        // The preview lives for one frame: it is cleared here and placed again below if the piece
        // is still over an accepting cell, so moving off a cell restores its default tile on the
        // next frame.
        if (prevNode != new Vector2(-1, -1))
        {
                Destroy(mapArray.Map[(int)prevNode.x, (int)prevNode.y].GameObjektNode);
                mapArray.Map[(int)prevNode.x, (int)prevNode.y].GameObjektNode = Instantiate(mapArray.defautNode, new Vector3(mapArray.Map[(int)prevNode.x, (int)prevNode.y].GlobalPos.x, 0.05f, mapArray.Map[(int)prevNode.x, (int)prevNode.y].GlobalPos.y), Quaternion.identity);
                prevNode = new Vector2(-1, -1);
        }



        // The range checks below keep pos inside Map before it is used as an index.
        Vector2 pos = mapArray.matrixPos(new Vector2(transform.position.x, transform.position.z));
        if (mapArray.RulesScens)
        {
            // No preview is shown while the piece is returning to its start.
            if (!home)
                if (pos.y < mapArray.Map.GetLength(1) && pos.y >= 0)
                    if (pos.x < mapArray.Map.GetLength(0) && pos.x >= 0)
                        if (mapArray.Map[(int)pos.x, (int)pos.y].RulesRang == Rang)
                        {
                            Destroy(mapArray.Map[(int)pos.x, (int)pos.y].GameObjektNode);
                            mapArray.Map[(int)pos.x, (int)pos.y].GameObjektNode = Instantiate(preview, new Vector3(mapArray.Map[(int)pos.x, (int)pos.y].GlobalPos.x, 0f, mapArray.Map[(int)pos.x, (int)pos.y].GlobalPos.y), Quaternion.identity);
                            prevNode = mapArray.Map[(int)pos.x, (int)pos.y].LocalPos;
                        }
        }
        else
        {
            if (!home)
                if (pos.y < mapArray.Map.GetLength(1) && pos.y >= 0)
                    if (pos.x < mapArray.Map.GetLength(0) && pos.x >= 0)
                        if (mapArray.Map[(int)pos.x, (int)pos.y].Rang == 0)
                        {
                            Destroy(mapArray.Map[(int)pos.x, (int)pos.y].GameObjektNode);
                            mapArray.Map[(int)pos.x, (int)pos.y].GameObjektNode = Instantiate(preview, new Vector3(mapArray.Map[(int)pos.x, (int)pos.y].GlobalPos.x, 0f, mapArray.Map[(int)pos.x, (int)pos.y].GlobalPos.y), Quaternion.identity);
                            prevNode = mapArray.Map[(int)pos.x, (int)pos.y].LocalPos;
                        }
        }

    }


    void FixedUpdate()
    {

        // MoveTowards moves at most 20 units per second and lands exactly on stratPos, so the
        // equality test does end the return.
        if (home)
        {
            transform.position = Vector3.MoveTowards(transform.position, stratPos, Time.deltaTime * 20f);
            if (transform.position == stratPos)
            {
                home = false;
            }
        }

    }

}
