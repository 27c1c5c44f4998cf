/*
 * Turns pointer input into board actions each frame unless stopgame is set. It projects the
 * pointer ray onto the plane at mapHeight and lets the player grab a chip-tagged object and drag
 * it, with the partner cube following at a fixed offset. A short tap on a two-cube piece rotates
 * it, and in crystal delete mode a tap removes the tapped cell's cube. menu3D switches the delete
 * mode, its button and stopgame; drops go to mapArray.addMapArray. Per-drag state in thisChip,
 * startRayOne, dist and dubleClip is reset on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class reycastCamera3D : MonoBehaviour
{
    public AudioSource audioBloak;
    public AudioClip audioBloakOpen;
    public AudioClip audioBloakRotate;

    /// <summary>
    /// Set and cleared by menu3D.stopgame and staatgame together with Time.timeScale; while true,
    /// the ray is still computed but all input is ignored.
    /// </summary>
    public bool stopgame;
   
    public bool audioBloakOpenBool;


    /// <summary>
    /// Becomes true once a held chip has moved more than half a cell and stays true until release,
    /// so a drag is never taken for a rotate tap.
    /// </summary>
    public bool dist;
    /// <summary>
    /// Set by menu3D.deleteNode, which also places the markers; while true, grabbing is blocked and
    /// the next tap on an occupied cell deletes it.
    /// </summary>
    public bool deleteNodeCristal;
    public bool PlusNodeCristal;
    public bool MinusNodeCristal;

    /// <summary>
    /// The button that menu3D.deleteNode tinted green; it is turned white and cleared after a
    /// deletion.
    /// </summary>
    public GameObject ActiveBustBottom;
    public mapArray3D mapArray;
    /// <summary>
    /// Offset from the partner cube to the grabbed chip, captured at grab time so the partner keeps
    /// its relative place while dragging.
    /// </summary>
    Vector3 rastounie = new Vector3( 0, 0, 0);

    public float distansd;
    private GameObject thisChip;
    /// <summary>
    /// Index in mapArray.thisCube of the cube not being held: 1 when the held chip is thisCube[0],
    /// otherwise 0.
    /// </summary>
    private int  dubleClip;
    private Vector3 startRayOne;
    public float mapHeight;
    public Vector3 horizont = new Vector3(0f, 0.5f, -50f);
    public Vector3 horizont2 = new Vector3(0f, 0.5f, 50f);

   
    // Update is called once per frame
    void Update()
    {

        // The screen point at depth 0 and at depth 50 give two points on the pointer ray.
        Vector3 start = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector3 end = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 50f));
        

        // Fraction along start to end where the ray reaches mapHeight; for example, start.y 10,
        // end.y -40 and mapHeight 0 give 10 / 50 = 0.2.
        float factor = (mapHeight - start.y) / (end.y - start.y);

        // The point where the ray meets the board plane; y is always mapHeight.
        float x = factor * (end.x - start.x) + start.x;
        float y = factor * (end.y - start.y) + start.y;
        float z = factor * (end.z - start.z) + start.z;
        

        Debug.DrawLine(start,end, Color.yellow);


        if (!stopgame)
        {

            // Movement since the grab, measured from the far ray point stored at press time and
            // using only x and y.
            distansd = Mathf.Sqrt(Mathf.Pow(end.x - startRayOne.x, 2) + Mathf.Pow(end.y - startRayOne.y, 2));
          
            // && binds before ||, so once dist is set the drag continues at any distance; before
            // that it needs a held chip moved more than sizeNoode/2.
            if (dist || thisChip != null && distansd > mapArray.sizeNoode/2)
            {
                dist = true;
                // The pick-up sound plays once per drag; the release branch below clears the flag.
                if (!audioBloakOpenBool)
                {
                    audioBloakOpenBool = true;
                    audioBloak.clip = audioBloakOpen;
                    audioBloak.Play();

                }

               
                if (thisChip == mapArray.thisCube[0])
                {

                   
                    dubleClip = 1;
                }
                else
                {
                  
                    dubleClip = 0;

                }


                // The chip sits two cells toward -x and two toward +z of the plane point; with
                // sizeNoode 1, a hit at (3, h, 1) puts it at (1, h, 3).
                thisChip.transform.position = new Vector3(x- mapArray.sizeNoode*2, y, z+ mapArray.sizeNoode*2);
                if (mapArray.thisCube.Count == 2 && mapArray.thisCube[dubleClip] != null)
                {


                    mapArray.thisCube[dubleClip].transform.position = thisChip.transform.position - rastounie;
                }

            }


            if (Input.GetMouseButtonDown(0) && deleteNodeCristal)
            {
                // matrixPos turns the plane x,z into grid indices and gives (-1,-1) off the board;
                // only occupied cells (Rang > 0) can be deleted.
                Vector2 startPosEn = mapArray.matrixPos(new Vector2(x, z));
                if (startPosEn != new Vector2(-1f, -1f)&& mapArray.Map[(int)startPosEn.x, (int)startPosEn.y].Rang > 0)
                {
                    // Markers exist only on occupied cells. They must be cleared before the tapped
                    // cell is zeroed below, or its marker would be skipped and left behind.
                    for (int y2 = 0; y2 < 5; y2++)
                    {
                        for (int x2 = 0; x2 < 5; x2++)
                        {
                            if (mapArray.Map[y2, x2].Rang != 0)
                            {
                                Destroy(mapArray.Map[y2,x2].deleteObj);
                            }
                        }
                    }

                    // The 10-crystal cost matches the minimum that menu3D.deleteNode requires
                    // before enabling this mode; the new count is saved and shown at once.
                    mapArray.CristalCount -= 10;
                    PlayerPrefs.SetInt("CristalCount", mapArray.CristalCount);
                    mapArray.countAlmaz.text = mapArray.CristalCount.ToString();
                    // The cube on child 0 plays its removal through animatorCube, then the cell is
                    // emptied by dropping the reference and zeroing Rang.
                    mapArray.Map[(int)startPosEn.x, (int)startPosEn.y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                    mapArray.Map[(int)startPosEn.x, (int)startPosEn.y].GameObjektNode = null;
                    mapArray.Map[(int)startPosEn.x, (int)startPosEn.y].Rang = 0;
                    deleteNodeCristal = false;
                    ActiveBustBottom.GetComponent<Image>().color = Color.white;
                    ActiveBustBottom = null;
                    mapArray.boostMove();
                    // At zero crystals every crystal button hides; otherwise the two buttons that
                    // deleteNode hid are shown again.
                    if (mapArray.CristalCount == 0)
                    {
                        mapArray.GameObjectCristl.SetActive(false);
                        mapArray.buttomRemoveNode.SetActive(false);
                        mapArray.buttomDeleteNode.SetActive(false);
                        mapArray.buttomRemovePublcNode.SetActive(false);
                    }
                    else
                    {
                        mapArray.buttomRemoveNode.SetActive(true);
                        mapArray.buttomRemovePublcNode.SetActive(true);
                    }

                }
                

            }



            RaycastHit hit;
            // A grab starts only when no boost mode is active, the button is held and nothing is
            // already held.
            if(!deleteNodeCristal && !PlusNodeCristal && !MinusNodeCristal&& Input.GetMouseButton(0)&& thisChip ==null )
            {
              
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {

                   
                    Debug.DrawLine(start, hit.point, Color.green);
                    if (hit.transform.tag == "chip")
                    {
                    
                       
                        startRayOne = end;
                        thisChip = hit.transform.gameObject;

                        if (thisChip == mapArray.thisCube[0])
                        {
                            dubleClip = 1;
                        }
                        else
                        {
                            dubleClip = 0;
                        }

                        // rastounie is captured only for a two-cube piece; with one cube the
                        // partner is never moved.
                        if (mapArray.thisCube.Count == 2)
                        {
                            rastounie = thisChip.transform.position - mapArray.thisCube[dubleClip].transform.position;
                        }
                       

                    }
                }
            }

            if (Input.GetMouseButtonUp(0) && thisChip != null)
            {
                audioBloakOpenBool = false;
                float stopRay = Mathf.Sqrt(Mathf.Pow(end.x - startRayOne.x, 2) + Mathf.Pow(end.y - startRayOne.y, 2));
                // A release that never became a drag, moved under half a cell and holds a pair is
                // a rotate tap; anything else, including a tap on a single cube, goes to
                // mapArray.addMapArray.
                if (!dist && stopRay < mapArray.sizeNoode/2 && mapArray.thisCube.Count == 2)
                {
                    audioBloak.clip = audioBloakRotate;
                    audioBloak.Play();
                    // thisCubePos cycles 0, 1, 2, 3, 0; each tap puts cube1 half a cell from
                    // pointNewCube at +z, +x, -z, then -x, with cube2 opposite, turning the piece
                    // a quarter turn.
                    if (mapArray.thisCubePos == 0)
                    {
                        mapArray.thisCubePos = 1;
                        cube cube1 = mapArray.thisCube[0].GetComponent<cube>();
                        cube cube2 = mapArray.thisCube[1].GetComponent<cube>();
                        cube1.stratPos = mapArray.pointNewCube + new Vector3(0, 0, mapArray.sizeNoode/2 );
                        cube2.stratPos = mapArray.pointNewCube - new Vector3(0, 0, mapArray.sizeNoode/2);
                        cube1.home = true;
                        cube2.home = true;


                        // When countRules is 2, the first rotation calls
                        // cursorCklikCursorSvipeStart and later ones call Ckilcer.
                        if (mapArray.countRules == 2)
                        {
                            mapArray.cursor.GetComponent<cursor>().cursorCklikCursorSvipeStart();


                        }
                    }
                    else if (mapArray.thisCubePos == 1)
                    {
                        mapArray.thisCubePos = 2;
                        cube cube1 = mapArray.thisCube[0].GetComponent<cube>();
                        cube cube2 = mapArray.thisCube[1].GetComponent<cube>();
                        cube1.stratPos = mapArray.pointNewCube + new Vector3(mapArray.sizeNoode / 2, 0, 0 );
                        cube2.stratPos = mapArray.pointNewCube - new Vector3(mapArray.sizeNoode / 2, 0, 0);
                        cube1.home = true;
                        cube2.home = true;
                        if (mapArray.countRules == 2)
                        {
                            mapArray.cursor.GetComponent<cursor>().Ckilcer();


                        }
                    }
                    else if (mapArray.thisCubePos == 2)
                    {
                        mapArray.thisCubePos = 3;
                        cube cube1 = mapArray.thisCube[0].GetComponent<cube>();
                        cube cube2 = mapArray.thisCube[1].GetComponent<cube>();
                        cube1.stratPos = mapArray.pointNewCube - new Vector3(0, 0, mapArray.sizeNoode/2);
                        cube2.stratPos = mapArray.pointNewCube + new Vector3(0, 0, mapArray.sizeNoode/2);
                        cube1.home = true;
                        cube2.home = true;
                        if (mapArray.countRules == 2)
                        {
                            mapArray.cursor.GetComponent<cursor>().Ckilcer();


                        }
                    }
                    else if (mapArray.thisCubePos == 3)
                    {
                        mapArray.thisCubePos = 0;
                        cube cube1 = mapArray.thisCube[0].GetComponent<cube>();
                        cube cube2 = mapArray.thisCube[1].GetComponent<cube>();
                        cube1.stratPos = mapArray.pointNewCube - new Vector3(mapArray.sizeNoode / 2, 0, 0);
                        cube2.stratPos = mapArray.pointNewCube + new Vector3(mapArray.sizeNoode / 2, 0, 0);
                        cube1.home = true;
                        cube2.home = true;
                        if (mapArray.countRules == 2)
                        {
                            mapArray.cursor.GetComponent<cursor>().Ckilcer();


                        }
                    }
                }
                else
                {
                    mapArray.addMapArray();
                }
                // Clearing thisChip and dist here ends the drag, so the next press can grab again.
                thisChip = null;
                dist = false;

            }




        }



    }


}
