/*
 * Runs a 5x5 merge-puzzle board. Awake builds the grid, rebuilds it from a saved history, or sets
 * up a scripted tutorial when RulesScens is set. addMapArray commits one or two dropped chips to
 * cells, and mapZone asks aStar for the group connected to each placed cell, merging groups of
 * three or more into a higher rank. newChips deals the next chips, or raises the game-over UI when
 * no cell is empty. Every deal appends a rank-only board snapshot to logsMap and the offered chip
 * ranks to logsThisCube and saves both, which lets cancelMove undo a turn and lastMove resume a
 * game. Score, best score and crystals live in PlayerPrefs; crystals are earned when a piece would
 * pass the top rank, are spent on continues and gate the boost buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Board controller on a scene object that must also carry admobBox, which newChips reads through
/// GetComponent.
/// </summary>
public class mapArray3D : MonoBehaviour {
    /// <summary>
    /// Board state indexed [x, z] in cell units. Each node3D holds its world position, its own
    /// index as LocalPos, its Rang (0 means empty) and the GameObject shown on it.
    /// </summary>
    public node3D[,] Map = new node3D[5, 5];
    /// <summary>
    /// Chip prefabs by rank: the code treats cubs[r - 1] as the piece of rank r, both when spawning
    /// and when restoring from the logs. A merge that would lift a cell past cubs.Length ranks
    /// clears it instead.
    /// </summary>
    public GameObject[] cubs = new GameObject[7];
    public GameObject feedback;
    public AudioSource audioBloak;
    public AudioSource audioBloak2;
    public AudioClip audioBloakCloase;
    public AudioClip audioBloakCloaseError;
    public AudioClip audioBloakMerg;
    public AudioClip audioBloakDelete;
    public GameObject Continuegame;
    public GameObject GameOverABSCristal;
    public GameObject GameOverABSCristalOff;
    public GameObject CountBounGameOverText;
    public GameObject recordCountBounGameover;
    public GameObject recordCountBoun;
    public int CountBouns;
    Camera myCamera;
    public GameObject buttomReverAds;
    public GameObject buttomRemoveNode;
    public GameObject buttomDeleteNode;
    public GameObject DeleteNodeObj;
    public GameObject buttomRemovePublcNode;
    public GameObject GameOver;
    public Text CountBounsText;
    public Text buttomRevertext;
    public Text countAlmaz;
    public GameObject GameObjectCristl;
    public GameObject buttomReverKiastal;
    public GameObject continueButtom;
    /// <summary>
    /// Score for the merge being processed, Rang times group size; added to CountBouns and reset to
    /// 0 in the same pass.
    /// </summary>
    public int CountBounsPlus;
    /// <summary>
    /// Group finder used by mapZone; its aStarArray is shared and cleared before each check.
    /// </summary>
    public aStar3D aStar;
    public GameObject mapPlatform3D;
    public GameObject pointNewChips;
    /// <summary>
    /// World-plane corner of the outer edge of cell (0,0), set in Awake so that the 5x5 grid is
    /// centred on the origin.
    /// </summary>
    private Vector2 Left_bottom;
    public Vector3 pointNewCube;
    public int thisCubePos;
    public GameObject defautNode;
    /// <summary>
    /// Number of continues already granted; the crystal price of the next continue is this value
    /// times 5.
    /// </summary>
    public int CristalCount;
    public int RewardBanerCristalCount;
    /// <summary>
    /// Edge length of one cell in world units; grid placement, matrixPos and the half-cell offsets
    /// of a two-chip deal all scale with it.
    /// </summary>
    public float sizeNoode = 1f;
    /// <summary>
    /// Chips currently offered to the player, one or two; index 0 is the left chip of a pair.
    /// Emptied once they are committed to the board.
    /// </summary>
    public List<GameObject> thisCube = new List<GameObject>();
    /// <summary>
    /// Queue of cells that just received a chip, waiting for mapZone to check them for merges; only
    /// LocalPos of these entries is read.
    /// </summary>
    public List<node3D> thisCubeNode = new List<node3D>();
    /// <summary>
    /// Undo history: one board snapshot per deal, holding ranks but no GameObjects. Index 0 is the
    /// empty starting board of a new game.
    /// </summary>
    public List<node3D[,]> logsMap = new List<node3D[,]>();
    /// <summary>
    /// Runs parallel to logsMap: for each deal, the cubs indices (Rang - 1) of the chips offered,
    /// one or two per entry.
    /// </summary>
    public List<List<int>> logsThisCube = new List<List<int>>();
    public int thisChipPos;
    saveXML saveXML;
    /// <summary>
    /// Tutorial mode: no save data is loaded or written, the grid is scripted, and single-chip
    /// placements must match each cell's RulesRang.
    /// </summary>
    public bool RulesScens;
    public GameObject StopNode;
    public GameObject rulesPanel;
    /// <summary>
    /// True when Awake found a saved history; the game then starts paused behind the Continuegame
    /// panel and lastMove rebuilds the board.
    /// </summary>
    bool logsMapLoad = false;
    /// <summary>
    /// Tutorial step counter read by RulesNewChips: 1 runs the scripted second step, and any other
    /// value finishes the tutorial.
    /// </summary>
    public int countRules = 1;
    public GameObject cursor;
    /// <summary>
    /// Crystal reward of the merge being processed, 5 per cell in the group.
    /// </summary>
    int CountAlmazPlus;
    /// <summary>
    /// Order matters here: the saved history must be loaded before the grid loop, because
    /// logsMapLoad decides whether cells are created fresh or rebuilt by lastMove.
    /// </summary>
    void Awake () {
        if (PlayerPrefs.HasKey("volumeMusic")) {
            audioBloak.volume = PlayerPrefs.GetFloat("volumeMusic");
            audioBloak2.volume= PlayerPrefs.GetFloat("volumeMusic");
        }
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        myCamera = Camera.main;
        if (!RulesScens) {
            saveXML = new saveXML();
            print("Количество эллементов " + logsMap.Count);
            // In normal mode the saved history replaces the empty lists; a non-empty result means
            // an unfinished game exists.
            logsMap = saveXML.Load();
            logsThisCube = saveXML.LoadCoub();
            if (logsMap.Count != 0) {
                logsMapLoad = true;
                Continuegame.SetActive(true);
                myCamera.GetComponent<reycastCamera3D>().stopgame = true;
                // A timeScale of 0 freezes time-based updates until the player answers the
                // Continuegame panel; stopgame on the camera's reycastCamera3D is set alongside
                // it.
                Time.timeScale = 0;
            }
            print("Количество эллементов " + logsMap.Count);
            if (PlayerPrefs.HasKey("CristalCount")) {
                CristalCount = PlayerPrefs.GetInt("CristalCount");
                print("Количесвто кристалов" + CristalCount);
                countAlmaz.text = CristalCount.ToString();
                if (CristalCount != 0) {
                    GameObjectCristl.SetActive(true);
                }

            }
            if (PlayerPrefs.HasKey("CountBouns")) {
                recordCountBoun.SetActive(true);
                // "CountBouns" is the best score across games, written by gameoverPlus and
                // newChips; "ThisGameCountBouns" is the score of the game in progress.
                recordCountBoun.GetComponent<Text>().text = PlayerPrefs.GetInt("CountBouns").ToString();
                recordCountBounGameover.SetActive(true);
                recordCountBounGameover.GetComponent<Text>().text = PlayerPrefs.GetInt("CountBouns").ToString();
            }
            buttomRemoveNode.SetActive(false);
            buttomDeleteNode.SetActive(false);
            buttomRemovePublcNode.SetActive(false);
            // Seeds a new game's history with entry 0. That entry holds the single cubs[0] chip
            // spawned at the end of Awake, and an empty board whose cells the loop below fills in.
            if (!logsMapLoad) {
                logsThisCube.Add(new List<int>());
                logsThisCube[0].Add(0);
                logsMap.Add(new node3D[5, 5]);
            }

        }
        // Cell centres sit half a cell in from this corner. With sizeNoode 1 the corner is (-2.5,
        // -2.5), so cell (0,0) is centred at (-2, -2) and cell (4,4) at (2, 2).
        Left_bottom = new Vector2(-(5f * sizeNoode)/ 2f, -(5f * sizeNoode) / 2f);
        pointNewChips.transform.position = new Vector3(7f, 0.04f, -7f);
        pointNewCube = pointNewChips.transform.position;
        if (!logsMapLoad) {
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 5; j++) {
                    Vector2 pos = new Vector2(Left_bottom.x + sizeNoode / 2 + i * sizeNoode, Left_bottom.y + sizeNoode / 2 + j * sizeNoode);
                    // The grid's second axis maps to world z: pos.y becomes the z coordinate.
                    // Placeholders sit at height 0.05, while pieces sit at 0.
                    Map[i, j] = new node3D(pos, new Vector2(i, j), 0, Instantiate( defautNode, new Vector3(pos.x, 0.05f, pos.y), Quaternion.identity));
                    // Tutorial layout: fixed rank-4 pieces at (1,2) and (3,2), and the centre cell
                    // (2,2) left open with RulesRang 4. Every other cell is blocked by a StopNode
                    // marker with thisNode false.
                    if (RulesScens) {
                        if (j==2) {
                            if (i == 1|| i == 3) {
                                Map[i, j].thisNode = false;
                                Map[i, j].Rang = 4;
                                Destroy(Map[i, j].GameObjektNode);
                                Map[i, j].GameObjektNode= Instantiate(cubs[3], new Vector3(pos.x, 0.05f, pos.y), Quaternion.identity);
                                // These pieces are board fixtures, so their cube script and
                                // collider are switched off, like any piece addMapArray commits.
                                Map[i, j].GameObjektNode.GetComponent<cube>().enabled = false;
                                Map[i, j].GameObjektNode.GetComponent<BoxCollider>().enabled = false;
                                // Skips the StopNode branch below, which would otherwise destroy
                                // the fixture just placed.
                                continue;
                            }

                        }
                        if (i == 2 && j == 2) {
                            Map[i, j].thisNode = true;
                            Map[i, j].RulesRang = 4;
                        } else {
                            Destroy(Map[i, j].GameObjektNode); 
                            Map[i, j].GOStopNode = (Instantiate(StopNode, new Vector3(pos.x, 0.05f, pos.y), Quaternion.identity));
                            Map[i, j].thisNode = false;
                        }

                    } else {
                        // Snapshot 0 records ranks only, with a null GameObject, like every logged
                        // snapshot.
                        logsMap[0][i, j] = new node3D(pos, new Vector2(i, j), 0, null);
                    }
                }
            } 
        } else {
            if (PlayerPrefs.HasKey("ThisGameCountBouns")) {
                CountBounsText.GetComponent<Text>().text = PlayerPrefs.GetInt("ThisGameCountBouns").ToString();
                CountBouns = PlayerPrefs.GetInt("ThisGameCountBouns");
            }
            // Resumed game: Map is still all null here, and lastMove fills it and the chip tray
            // from the last history entry.
            lastMove();
        }
        // Only a new game or the tutorial spawns a starting chip, because a resumed game already
        // got its chips from lastMove. The tutorial opens with cubs[3], the rank-4 chip for the
        // open centre cell.
        if (!RulesScens) {
            if (!logsMapLoad) {
                thisCube.Add(Instantiate(cubs[0], pointNewChips.transform.position, Quaternion.identity));
            } 
        } else {
            thisCube.Add(Instantiate(cubs[3], pointNewChips.transform.position, Quaternion.identity));
        }
       
    }
    /// <summary>
    /// Converts a point on the board plane to cell indices by offsetting from Left_bottom and
    /// dividing by sizeNoode. Example with sizeNoode 1: (0.3, -1.7) gives offsets (2.8, 0.8) and
    /// cell (2, 0). Only points left of or below the grid return (-1, -1); a point past the far
    /// edge, such as x = 2.7, gives index 5.
    /// </summary>
    public Vector2 matrixPos(Vector2 globalPos) {
        float x = globalPos.x - Left_bottom.x;
        float y = globalPos.y - Left_bottom.y;
        
        // The sign test is needed because the int cast truncates toward zero: an offset of -0.4
        // would otherwise become cell 0.
        if (x<0 || y<0) {
            return new Vector2(-1, -1);
        }
        return new Vector2((int)(x / sizeNoode), (int)(y / sizeNoode));
    }
    /// <summary>
    /// Commits the chips in thisCube to the cells each cube recorded in prevNode, where (-1, -1)
    /// means the chip has no usable cell. A pair is committed only if both chips have a cell;
    /// otherwise each chip gets home set and the board is unchanged. Every committed cell is queued
    /// in thisCubeNode before mapZone runs. In tutorial mode a single chip must also match the
    /// cell's RulesRang.
    /// </summary>
    public void addMapArray() {
        if (!RulesScens) {
            if (thisCube.Count == 1) {
                cube thisC = thisCube[0].GetComponent<cube>();
                // Committing destroys the cell's placeholder, hands the chip GameObject to the
                // cell, snaps it to the cell centre and copies its Rang.
                if (thisC.prevNode != new Vector2(-1, -1)) {
                    // With collider and cube script off, the chip becomes a fixed board piece that
                    // can no longer be dragged.
                    thisCube[0].GetComponent<BoxCollider>().enabled = false;
                    thisC.enabled = false;
                    Destroy(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode);
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode = thisCube[0];
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode.transform.position = new Vector3(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.x, 0f,Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.y);

                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].Rang = thisC.Rang;
                    thisCubeNode.Add(new node3D((Vector2)thisCube[0].transform.position, new Vector2(thisC.prevNode.x, thisC.prevNode.y), 0, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode));
                    audioBloak.clip = audioBloakCloase;
                    audioBloak.Play();
                    // thisCube must be empty before mapZone runs, since mapZone deals new chips
                    // only when the tray is empty.
                    thisCube.Clear();
                    mapZone();
                   
                } else {
                    // The error sound depends on reycastCamera3D reporting a distansd beyond half
                    // a cell, or its dist flag.
                    if (myCamera.GetComponent<reycastCamera3D>().distansd > sizeNoode / 2f || myCamera.GetComponent<reycastCamera3D>().dist) {
                        audioBloak.clip = audioBloakCloaseError;
                        audioBloak.Play();
                    }
                    
                    thisC.home = true;
                }
            } else {
                cube thisC = thisCube[0].GetComponent<cube>();
                cube thisC2 = thisCube[1].GetComponent<cube>();
                // Both chips need a target cell; a half-placed pair is rejected as a whole.
                if (thisC.prevNode != new Vector2(-1, -1) && thisC2.prevNode != new Vector2(-1, -1)) {
                    thisCube[0].GetComponent<BoxCollider>().enabled = false;
                    thisC.enabled = false;
                    thisCube[1].GetComponent<BoxCollider>().enabled = false;
                    thisC2.enabled = false;

                    Destroy(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode);
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode = thisCube[0];
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode.transform.position = new Vector3(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.x, 0f, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.y);
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].Rang = thisC.Rang;

                    Destroy(Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode);
                    Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode = thisCube[1];
                    Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode.transform.position = new Vector3(Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GlobalPos.x, 0f, Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GlobalPos.y);

                    Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].Rang = thisC2.Rang;

                    // Chip 0 is queued first, so mapZone checks the left chip's cell before the
                    // right one's.
                    thisCubeNode.Add(new node3D((Vector2)thisCube[0].transform.position, new Vector2(thisC.prevNode.x, thisC.prevNode.y), 0, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode));
                    thisCubeNode.Add(new node3D((Vector2)thisCube[1].transform.position, new Vector2(thisC2.prevNode.x, thisC2.prevNode.y), 0, Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode));
                    // Unlike the single-chip path, the placement sound for a pair is gated by the
                    // same camera distance test as the error sound.
                    if (myCamera.GetComponent<reycastCamera3D>().distansd > sizeNoode / 2f || myCamera.GetComponent<reycastCamera3D>().dist) {
                        audioBloak.clip = audioBloakCloase;
                        audioBloak.Play();
                    }
                    thisCube.Clear();
                    mapZone();
                } else {
                    thisC.home = true;
                    thisC2.home = true;
                    if (myCamera.GetComponent<reycastCamera3D>().distansd > sizeNoode / 2f || myCamera.GetComponent<reycastCamera3D>().dist) {
                        audioBloak.clip = audioBloakCloaseError;
                        audioBloak.Play();
                    }
                }
            }
        } else {
            if (thisCube.Count == 1) {
                cube thisC = thisCube[0].GetComponent<cube>();
                // A single chip lands only where the scripted RulesRang equals its Rang. For
                // example, the rank-4 opening chip fits only the centre cell set to RulesRang 4 in
                // Awake.
                if (thisC.prevNode != new Vector2(-1, -1) && Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].RulesRang== thisC.Rang) {
                    thisCube[0].GetComponent<BoxCollider>().enabled = false;
                    thisC.enabled = false;
                    Destroy(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode);
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode = thisCube[0];
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode.transform.position = new Vector3(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.x, 0f, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.y);

                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].Rang = thisC.Rang;
                    thisCubeNode.Add(new node3D((Vector2)thisCube[0].transform.position, new Vector2(thisC.prevNode.x, thisC.prevNode.y), 0, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode));
                    audioBloak.clip = audioBloakCloase;
                    audioBloak.Play();
                    thisCube.Clear();
                    mapZone();
                } else {
                    if (myCamera.GetComponent<reycastCamera3D>().distansd > sizeNoode / 2f || myCamera.GetComponent<reycastCamera3D>().dist) {
                        audioBloak.clip = audioBloakCloaseError;
                        audioBloak.Play();
                    }

                    thisC.home = true;
                }
            } else {
                cube thisC = thisCube[0].GetComponent<cube>();
                cube thisC2 = thisCube[1].GetComponent<cube>();
                // The tutorial's pair path has no RulesRang check and matches the normal pair
                // path.
                if (thisC.prevNode != new Vector2(-1, -1) && thisC2.prevNode != new Vector2(-1, -1)) {
                    thisCube[0].GetComponent<BoxCollider>().enabled = false;
                    thisC.enabled = false;
                    thisCube[1].GetComponent<BoxCollider>().enabled = false;
                    thisC2.enabled = false;

                    Destroy(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode);
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode = thisCube[0];
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode.transform.position = new Vector3(Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.x, 0f, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GlobalPos.y);
                    Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].Rang = thisC.Rang;

                    Destroy(Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode);
                    Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode = thisCube[1];
                    Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode.transform.position = new Vector3(Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GlobalPos.x, 0f, Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GlobalPos.y);

                    Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].Rang = thisC2.Rang;

                    thisCubeNode.Add(new node3D((Vector2)thisCube[0].transform.position, new Vector2(thisC.prevNode.x, thisC.prevNode.y), 0, Map[(int)thisC.prevNode.x, (int)thisC.prevNode.y].GameObjektNode));
                    thisCubeNode.Add(new node3D((Vector2)thisCube[1].transform.position, new Vector2(thisC2.prevNode.x, thisC2.prevNode.y), 0, Map[(int)thisC2.prevNode.x, (int)thisC2.prevNode.y].GameObjektNode));
                    if (myCamera.GetComponent<reycastCamera3D>().distansd > sizeNoode / 2f || myCamera.GetComponent<reycastCamera3D>().dist) {
                        audioBloak.clip = audioBloakCloase;
                        audioBloak.Play();
                    }
                    thisCube.Clear();
                    mapZone();
                } else {
                    thisC.home = true;
                    thisC2.home = true;
                    if (myCamera.GetComponent<reycastCamera3D>().distansd > sizeNoode / 2f || myCamera.GetComponent<reycastCamera3D>().dist) {
                        audioBloak.clip = audioBloakCloaseError;
                        audioBloak.Play();
                    }
                }
            }
        }
        
    }
    /// <summary>
    /// Resolves the cells queued in thisCubeNode one at a time, front first. For the front cell,
    /// aStar.openAStar collects the group connected to it into aStarArray; every member but the
    /// start is expected to carry a parentNode, used as its slide target. A group of three or more
    /// occupied cells merges into the front cell, while a smaller group drops the front entry and
    /// recurses. When the queue is empty it deals new chips, or advances the tutorial.
    /// </summary>
    public void mapZone() {
        // Cleared first so that the group holds only cells collected in this call.
        aStar.aStarArray.Clear();
        if (thisCubeNode.Count != 0) {
            aStar.openAStar(Map[(int)thisCubeNode[0].LocalPos.x, (int)thisCubeNode[0].LocalPos.y]);
            // gap is the start cell's position in the group; that cell survives the merge, and all
            // other cells are emptied.
            int gap = aStar.aStarArray.IndexOf(Map[(int)thisCubeNode[0].LocalPos.x, (int)thisCubeNode[0].LocalPos.y]);
            // Merge rule: the start cell must be occupied and the group must hold at least three
            // cells, the start included.
            if (Map[(int)thisCubeNode[0].LocalPos.x, (int)thisCubeNode[0].LocalPos.y].Rang != 0 && aStar.aStarArray.Count >= 3) {
                audioBloak.clip = audioBloakMerg;
                audioBloak.Play();
                // Rewards come from group size. Three rank-2 cells give 2 * 3 = 6 points and 3 * 5
                // = 15 crystals; the crystals are paid only if the merged piece would pass the top
                // rank.
                CountBounsPlus = Map[(int)thisCubeNode[0].LocalPos.x, (int)thisCubeNode[0].LocalPos.y].Rang * aStar.aStarArray.Count;
                CountAlmazPlus = aStar.aStarArray.Count*5;
                for (int nod = 0; nod < aStar.aStarArray.Count; nod++) {
                    if (nod != gap) {
                        // Each absorbed piece gets its parent cell's object position, at height
                        // 0.5, as its group3D target. Its old GameObject is not destroyed here,
                        // and the cell gets a fresh placeholder with Rang 0.
                        Vector3 nextPos = Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].parentNode.GameObjektNode.transform.position;
                        Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.GetComponent<group3D>().nextPos = new Vector3(nextPos.x,0.5f,nextPos.z);
                        Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.GetComponent<group3D>().transformThis = true;
                        
                        Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode = Instantiate(defautNode, new Vector3(Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GlobalPos.x,0.05f, Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GlobalPos.y), Quaternion.identity);
                        Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].Rang = 0;
                    } else {
                        // The start cell rises one rank and collects the group's score.
                        Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].Rang++;
                        CountBouns += CountBounsPlus;
                        CountBounsPlus = 0;
                        CountBounsText.text = CountBouns.ToString();
                        // With 7 prefabs, ranks 1 to 7 stay on the board. For example, three
                        // rank-7 cells make rank 8, which takes the else branch and pays
                        // CountAlmazPlus crystals instead.
                        if (Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].Rang <= cubs.Length) {
                            // The start cell keeps its old GameObject. The animatorCube on its
                            // first child gets cubeDead, the cell index and, outside the tutorial,
                            // merger set.
                            Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                            if (!RulesScens) {
                                Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().merger = true;
                            }
                            
                            Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().localpos = new Vector2(aStar.aStarArray[nod].LocalPos.x, aStar.aStarArray[nod].LocalPos.y);
                        } else {
                            // Top-rank overflow: crystals are stored in PlayerPrefs at once, and
                            // the crystal counter and boost buttons are shown. After fishNodeBoom
                            // runs on the old piece, the cell is cleared to a placeholder.
                            CristalCount = CristalCount+ CountAlmazPlus;
                            countAlmaz.text = CristalCount.ToString();
                            PlayerPrefs.SetInt("CristalCount", CristalCount);
                            if (CristalCount > 0) {
                                GameObjectCristl.SetActive(true);
                                buttomRemoveNode.SetActive(true);
                                buttomDeleteNode.SetActive(true);
                            }
                            buttomRemovePublcNode.SetActive(true);

                            Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                            Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode.GetComponent<cube>().fishNodeBoom();
                            Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].Rang = 0;
                            
                            Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GameObjektNode = Instantiate(defautNode, new Vector3(Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GlobalPos.x, 0.05f, Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].GlobalPos.y), Quaternion.identity);
                        }

                        

                    }
                    // Clearing parentNode on each member means the next group search does not see
                    // links from this one.
                    Map[(int)aStar.aStarArray[nod].LocalPos.x, (int)aStar.aStarArray[nod].LocalPos.y].parentNode = null;
                }
            }
            else {
                // No merge at the front cell, so it is dropped and the next queued cell is
                // checked. A merge above leaves the front entry queued; a later mapZone call would
                // recheck that cell at its new rank.
                thisCubeNode.RemoveAt(0);
                mapZone();
                
            }
        } else {
            // The queue is drained. newChips runs only if no chips remain in the tray, while the
            // tutorial always goes to its next scripted step.
            thisCubeNode.Clear();
            if (!RulesScens)
            {
                if (thisCube.Count==0) {
                    newChips();
                }
            } else {
                RulesNewChips();
            }
        }
    }
    /// <summary>
    /// On the first call, runs the scripted second tutorial step. It opens (2,1) with RulesRang 2,
    /// resets (2,2) to empty with RulesRang 5, places fixed rank-5 pieces at (1,2) and (3,2), and
    /// offers a rank-5 chip on the left and a rank-2 chip on the right. Any later call ends the
    /// tutorial and stores "rules" = 1 in PlayerPrefs.
    /// </summary>
    public void RulesNewChips() {
        if (countRules == 1) {
            cursor.GetComponent<cursor>().Ckilcer();
            countRules++;
            Destroy(Map[2, 1].GOStopNode);
            Map[2, 1].Rang = 0;
            Map[2, 1].thisNode = true;
            Map[2, 1].RulesRang = 2;

            // After step one, (2,2) holds the merged piece; only its Rang is reset here, and its
            // GameObject stays.
            Map[2, 2].Rang = 0;
            Map[2, 2].thisNode = true;
            Map[2, 2].RulesRang = 5;

            // The step-one merge emptied (1,2) and (3,2); their placeholders are swapped for fixed
            // rank-5 pieces so that a rank-5 chip at (2,2) completes a group of three.
            Destroy(Map[1, 2].GameObjektNode);
            Map[1, 2].GameObjektNode = Instantiate(cubs[4], new Vector3(Map[1, 2].GlobalPos.x, 0.05f, Map[1, 2].GlobalPos.y), Quaternion.identity);
            Map[1, 2].GameObjektNode.GetComponent<cube>().enabled = false;
            Map[1, 2].GameObjektNode.GetComponent<BoxCollider>().enabled = false;
            Map[1, 2].Rang = 5;
            Destroy(Map[3, 2].GameObjektNode);
            Map[3, 2].GameObjektNode = Instantiate(cubs[4], new Vector3(Map[3, 2].GlobalPos.x, 0.05f, Map[3, 2].GlobalPos.y), Quaternion.identity);
            Map[3, 2].GameObjektNode.GetComponent<cube>().enabled = false;
            Map[3, 2].GameObjektNode.GetComponent<BoxCollider>().enabled = false;
            Map[3, 2].Rang = 5;
            thisCube.Add(Instantiate(cubs[4], pointNewChips.transform.position-new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
            thisCube.Add(Instantiate(cubs[1], pointNewChips.transform.position + new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
        } else {
            rulesPanel.SetActive(true);
            cursor.SetActive(false);
            PlayerPrefs.SetInt("rules", 1);
        }
    }
    /// <summary>
    /// Chooses the continue offer for a game over, then records a best score. The first game over
    /// offers the plain continue. Later ones cost RewardBanerCristalCount * 5 crystals, which is 10
    /// when the count is 2, and fall back to the GameOver panel if the player has fewer.
    /// </summary>
    public void gameoverPlus() {
        // проверяем сколько раз показывался баннер 
        if (RewardBanerCristalCount <1) {
            continueButtom.SetActive(true);
        } else { // если это не первый баннер проверяем сколько у нас кристалов
            if (CristalCount >= RewardBanerCristalCount*5) {
                buttomRevertext.text =(RewardBanerCristalCount * 5).ToString();
                buttomReverKiastal.SetActive(true);
                buttomReverAds.SetActive(false);
                continueButtom.SetActive(true);
            } else {
                GameOver.SetActive(true);
            }
        }
        // The best score is only ever raised. With no stored record, a score of 0 is not saved, so
        // the record labels stay hidden at the next launch.
        if(PlayerPrefs.HasKey("CountBouns")) {
            if(PlayerPrefs.GetInt("CountBouns") < CountBouns) {
                PlayerPrefs.SetInt("CountBouns", CountBouns);
                
            }
        } else {
            if (CountBouns>0) {
                PlayerPrefs.SetInt("CountBouns", CountBouns);

            }
        }
    }
    /// <summary>
    /// Counts occupied cells (Rang not 0), giving 0 to 25; callers use it to show or hide the boost
    /// buttons.
    /// </summary>
    public int countNodeRangNotNull() {
        int n=0;
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                if (Map[i, j].Rang!=0) {
                    n++;
                }
            }
        }
        return n;
    }
    /// <summary>
    /// Pays for a crystal continue and frees room on the board. The price is subtracted without a
    /// check here; gameoverPlus and newChips activate buttomReverKiastal only when CristalCount
    /// covers it. The increment raises the next price by 5. Exactly 15 of the 25 cells are then
    /// cleared in row order, each with even odds, until the remaining cells are just enough for the
    /// clears still owed.
    /// </summary>
    public void ContinueCristal() {
        CristalCount = CristalCount - RewardBanerCristalCount * 5;
        countAlmaz.text = CristalCount.ToString();
        PlayerPrefs.SetInt("CristalCount", CristalCount);
        RewardBanerCristalCount++;
        int z = 0;
        int n = 0;
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                if (z<15) {
                    // Example: if only 5 cells are cleared after 15 visits, 25 - 15 = 10 cells
                    // remain and 15 - 5 = 10 clears are owed, so every remaining cell is cleared.
                    if ((25 - n)<=(15 - z)) {
                        z++;
                        Map[i, j].Rang = 0;
                        // Each cleared cell must hold a piece whose first child has an
                        // animatorCube. The cell is left with no GameObject at all, not even a
                        // placeholder.
                        Map[i, j].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                        Map[i, j].GameObjektNode = null;

                    } else {
                        int r = UnityEngine.Random.Range(0, 2);
                        if (r==0) {
                            z++;
                            Map[i, j].Rang = 0;
                            Map[i, j].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                            Map[i, j].GameObjektNode = null;
                        }
                    }
                }
                n++;
            }
        }
        // newChips then deals fresh chips onto the thinned board and logs a new undo step.
        newChips();
    }
    /// <summary>
    /// Deals the next chips or ends the game. One scan counts empty cells, finds the highest rank
    /// present, and checks whether two empty cells sit side by side on either axis; only then is a
    /// pair of chips possible. With no empty cell it sets up the game-over panels instead of
    /// dealing. Otherwise it deals, appends the board and tray to the history, and saves both.
    /// </summary>
    public void newChips() {
        int emptyNodes = 0;
        // Upper bound for the dealt rank index. With a highest rank of 3, a float draw from 0 to 3
        // is truncated, so draws below 3 give cubs[0] to cubs[2], ranks 1 to 3.
        float maxRand = 0;
        // Stays 2 unless an empty cell has an empty neighbour at i+1 or j+1. It is the upper bound
        // of the draw that picks one chip or two.
        float rand = 2;
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                if (Map[i, j].Rang==0) {
                    emptyNodes++;
                }
                if (Map[i, j].Rang>maxRand) {
                    maxRand = Map[i, j].Rang;
                }
                if (rand<3 && Map[i, j].Rang == 0) {
                    // Checking only the right and upper neighbours is enough, because every
                    // adjacent empty pair is found from its lower-left member. The i < 4 and j < 4
                    // tests keep the index inside the grid.
                    if ((i<4 && Map[i+1, j].Rang == 0)||(j < 4 && Map[i, j+1].Rang == 0)) {
                        rand = 3;
                    }
                }
            }
        }
        // Full board, so the game is over. The ad continue is offered only before any continue has
        // been used, and only if admobBox reports the rewarded video loaded. Otherwise the crystal
        // continue or the GameOver panel follows, as in gameoverPlus.
        if (emptyNodes == 0) {
            // GameOverABSCristal and its Off variant are toggled by whether
            // rewardBasedVideoCristal has loaded.
            if (gameObject.GetComponent<admobBox>().rewardBasedVideoCristal.IsLoaded()) {
                GameOverABSCristal.SetActive(true);
                GameOverABSCristalOff.SetActive(false);
            } else {
                GameOverABSCristal.SetActive(false);
                GameOverABSCristalOff.SetActive(true);
            }
            if (RewardBanerCristalCount < 1 && gameObject.GetComponent<admobBox>().rewardBasedVideo.IsLoaded()) {
                buttomReverKiastal.SetActive(false);
                continueButtom.SetActive(true);
                buttomReverAds.SetActive(true);
            } else {
                // Raising the count to 1 makes the crystal price at least 5 when the ad continue
                // is not offered.
                if (RewardBanerCristalCount < 1) { RewardBanerCristalCount = 1; }
                if (CristalCount >= RewardBanerCristalCount *5) {
                    buttomRevertext.text = (RewardBanerCristalCount * 5).ToString();
                    buttomReverKiastal.SetActive(true);
                    buttomReverAds.SetActive(false);
                    continueButtom.SetActive(true);
                } else {
                    GameOver.SetActive(true);
                }
            }
            CountBounGameOverText.GetComponent<Text>().text = CountBouns.ToString();
            if (PlayerPrefs.HasKey("CountBouns")) {
                if (PlayerPrefs.GetInt("CountBouns") < CountBouns) {
                    PlayerPrefs.SetInt("CountBouns", CountBouns);
                    
                }
            } else {
                if (CountBouns > 0) {
                    PlayerPrefs.SetInt("CountBouns", CountBouns);
                }
            }
        } else {

            // With rand 2 the truncated draw is almost always 1, a single chip centred on
            // pointNewChips; with rand 3 it is 1 or 2 with about even odds.
            int genChip = (int)UnityEngine.Random.Range(1f, rand);
            if (genChip == 1) {
                // An empty board has maxRand 0, so the draw is 0 and the chip is cubs[0], rank 1.
                int filtrRand = (int)UnityEngine.Random.Range(0f, maxRand);
                thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position, Quaternion.identity));

            } else {
                thisCubePos = 0;
                int filtrRand = (int)UnityEngine.Random.Range(0f, maxRand);
                thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position - new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));

                // A pair needs two different ranks. When the highest rank is 1 or less, the bound
                // is raised to 2 so the second chip can be rank 2 when the first is rank 1.
                if (maxRand <= 1) {
                    maxRand = 2;
                }
                filtrRand = (int)UnityEngine.Random.Range(0f, maxRand);
                // The second chip must differ in rank from the first; on a clash, RandThisChip
                // redraws with the same bound.
                if (thisCube[0].GetComponent<cube>().Rang - 1 != filtrRand) {
                    thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position + new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
                } else {
                    RandThisChip(maxRand);
                }
            }
            //log
            logsMap.Add(new node3D[5, 5]);
            // The snapshot copies each cell's position and rank but no GameObject, so undo and
            // resume rebuild pieces from cubs[Rang - 1].
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 5; j++) {
                    logsMap[logsMap.Count - 1][i, j] = new node3D(Map[i, j].GlobalPos, new Vector2(i, j), Map[i, j].Rang, null);
                }
            }
            //doSave
            saveXML.Save(logsMap);
            PlayerPrefs.SetInt("ThisGameCountBouns", CountBouns);
            //logCube
            logsThisCube.Add(new List<int>());
            for (int i = 0; i < thisCube.Count; i++) {
                // Chips are logged as cubs indices (Rang - 1) in tray order; cancelMove and
                // lastMove use that order to place them left and right again.
                logsThisCube[logsThisCube.Count - 1].Add(thisCube[i].GetComponent<cube>().Rang-1);
            }
            //saveCube
            saveXML.SaveCoub(logsThisCube);
            int n = countNodeRangNotNull();

            // Boost buttons come on only with at least one occupied cell and at least one crystal.
            if (n>0 && CristalCount>0) {
                buttomRemoveNode.SetActive(true);
                buttomDeleteNode.SetActive(true);
                buttomRemovePublcNode.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Redraws the second chip of a pair until its index differs from the first chip's Rang - 1,
    /// then adds it at the right slot. Both callers pass a bound of at least 2, so a different
    /// index exists and the recursion ends with probability 1.
    /// </summary>
    void RandThisChip(float maxRang) {
        int filtrRand = (int)UnityEngine.Random.Range(0f, maxRang);
        if (thisCube[0].GetComponent<cube>().Rang - 1 != filtrRand) {
            thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position + new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
        } else {
            RandThisChip(maxRang);
        }
    }
    /// <summary>
    /// Records the current board and tray as a new undo step, without dealing, and saves them with
    /// the score. It then shows or hides the boost buttons by whether any crystals remain.
    /// </summary>
    public void boostMove() {
        logsThisCube.Add(new List<int>());
        for (int i = 0; i < thisCube.Count; i++) {
            logsThisCube[logsThisCube.Count - 1].Add(thisCube[i].GetComponent<cube>().Rang - 1);
        }
        logsMap.Add(new node3D[5, 5]);
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                logsMap[logsMap.Count - 1][i, j] = new node3D(Map[i, j].GlobalPos, new Vector2(i, j), Map[i, j].Rang, null);
            }
        }
        //doSave
        saveXML.Save(logsMap);
        saveXML.SaveCoub(logsThisCube);
        PlayerPrefs.SetInt("ThisGameCountBouns", CountBouns);
        if(CristalCount == 0) {
            buttomRemoveNode.SetActive(false);
            buttomDeleteNode.SetActive(false);
            buttomRemovePublcNode.SetActive(false);
        } else {
            buttomRemoveNode.SetActive(true);
            buttomDeleteNode.SetActive(true);
            buttomRemovePublcNode.SetActive(true);
        }
    }
    /// <summary>
    /// Redeals the tray without touching the board. With at least two snapshots it drops the last
    /// chip entry, destroys the offered chips and lets newChipsMoveActiv deal and log a fresh set,
    /// so logsThisCube keeps its length and stays parallel to logsMap. The chip log is saved either
    /// way.
    /// </summary>
    public void cancelMoveActive() {
        if (logsMap.Count > 1) {
            logsThisCube.RemoveAt(logsThisCube.Count - 1);
            for (int i = 0; i < thisCube.Count; i++) {
                Destroy(thisCube[i]);
            }
            thisCube.Clear();
            newChipsMoveActiv();
            
        }
        saveXML.SaveCoub(logsThisCube);
        // This method only hides the boost buttons; newChipsMoveActiv shows them again when
        // crystals remain.
        if (CristalCount == 0) {
            buttomRemoveNode.SetActive(false);
            buttomDeleteNode.SetActive(false);
            buttomRemovePublcNode.SetActive(false);
        }
    }
    /// <summary>
    /// Same deal as newChips, but without the empty-cell count, the game-over path or the board
    /// snapshot; only the new tray is appended to logsThisCube and saved. Callers must have emptied
    /// thisCube, since the pair logic reads thisCube[0] as the first new chip.
    /// </summary>
    public void newChipsMoveActiv() {
        float maxRand = 0;
        float rand = 2;
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                if (Map[i, j].Rang > maxRand) {
                    maxRand = Map[i, j].Rang;
                }
                if (rand < 3 && Map[i, j].Rang == 0) {
                    if ((i < 4 && Map[i + 1, j].Rang == 0) || (j < 4 && Map[i, j + 1].Rang == 0)) {
                        rand = 3;
                    }
                }
            }
        }


        int genChip = (int)UnityEngine.Random.Range(1f, rand);
        if (genChip == 1) {
            int filtrRand = (int)UnityEngine.Random.Range(0f, maxRand);
            thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position, Quaternion.identity));

        } else {
            thisCubePos = 0;
            int filtrRand = (int)UnityEngine.Random.Range(0f, maxRand);
            thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position - new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));

            if (maxRand <= 1) {
                maxRand = 2;
            }
            filtrRand = (int)UnityEngine.Random.Range(0f, maxRand);
            if (thisCube[0].GetComponent<cube>().Rang - 1 != filtrRand) {
                thisCube.Add(Instantiate(cubs[filtrRand], pointNewChips.transform.position + new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
            } else {
                RandThisChip(maxRand);
            }
        }
        
        logsThisCube.Add(new List<int>());
        for (int i = 0; i < thisCube.Count; i++) {
            logsThisCube[logsThisCube.Count - 1].Add(thisCube[i].GetComponent<cube>().Rang - 1);
        }
        saveXML.SaveCoub(logsThisCube);
        int n = countNodeRangNotNull();
        if (n > 0 && CristalCount > 0) {
            buttomRemoveNode.SetActive(true);
            buttomDeleteNode.SetActive(true);
            buttomRemovePublcNode.SetActive(true);
        }
    }
    /// <summary>
    /// Undoes one turn. With at least two snapshots it drops the newest board and chip entries and
    /// rebuilds both from the entries now last. Example: with snapshots 0 to 2, entry 2 is removed
    /// and the game returns to the board and chips of deal 1. The score is not rolled back; the
    /// current CountBouns is saved with the shortened history.
    /// </summary>
    public void cancelMove() {
        if (logsMap.Count>1) {
            logsMap.RemoveAt(logsMap.Count - 1);
            logsThisCube.RemoveAt(logsThisCube.Count - 1);
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 5; j++) {
                    Destroy(Map[i, j].GameObjektNode);
                    // Each cell gets a new node3D built from its position, index and logged Rang
                    // only.
                    Map[i, j] = new node3D(logsMap[logsMap.Count-1][i,j].GlobalPos,new Vector2(i,j), logsMap[logsMap.Count - 1][i, j].Rang,null);
                    if (Map[i, j].Rang>0) {
                        // Restored pieces are fixed like committed ones, with collider and cube
                        // script off. Pieces sit at height 0 and placeholders at 0.05.
                        Map[i, j].GameObjektNode = Instantiate(cubs[logsMap[logsMap.Count - 1][i, j].Rang-1], new Vector3(Map[i, j].GlobalPos.x, 0f, Map[i, j].GlobalPos.y), Quaternion.identity);
                        Map[i, j].GameObjektNode.GetComponent<BoxCollider>().enabled = false;
                        Map[i, j].GameObjektNode.GetComponent<cube>().enabled = false;
                    } else {
                        Map[i, j].GameObjektNode = Instantiate(defautNode, new Vector3(Map[i, j].GlobalPos.x, 0.05f, Map[i, j].GlobalPos.y), Quaternion.identity);
                    }
                }
            }
            //remove chip
            for (int i = 0; i < thisCube.Count; i++) {
                Destroy(thisCube[i]);
            }
            thisCube.Clear();
            //create dfChip
            for (int i=0;i< logsThisCube[logsThisCube.Count - 1].Count; i++) {
                if (logsThisCube[logsThisCube.Count - 1].Count == 1) {
                    thisCube.Add(Instantiate(cubs[logsThisCube[logsThisCube.Count - 1][i]], pointNewChips.transform.position, Quaternion.identity));
                } else {
                    if (i== 0) {
                        thisCube.Add(Instantiate(cubs[logsThisCube[logsThisCube.Count - 1][i]], pointNewChips.transform.position - new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
                    } else {
                        thisCube.Add(Instantiate(cubs[logsThisCube[logsThisCube.Count - 1][i]], pointNewChips.transform.position + new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));

                    }
                }
                
            }
            saveXML.Save(logsMap);
            saveXML.SaveCoub(logsThisCube);
            PlayerPrefs.SetInt("ThisGameCountBouns", CountBouns);
            
        }
        // Boost buttons are hidden when the restored board is empty; they are not re-enabled here.
        int n = countNodeRangNotNull();
        if (n == 0) {
            
            buttomRemoveNode.SetActive(false);
            buttomDeleteNode.SetActive(false);
            buttomRemovePublcNode.SetActive(false);
        }
    }
    /// <summary>
    /// Rebuilds board and tray from the newest history entries without removing them; Awake calls
    /// it when resuming a saved game. Map cells are replaced without destroying old objects, which
    /// relies on Map holding nothing yet. The boost buttons then follow the crystal count.
    /// </summary>
    public void lastMove() {

        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                Map[i, j] = new node3D(logsMap[logsMap.Count - 1][i, j].GlobalPos, new Vector2(i, j), logsMap[logsMap.Count - 1][i, j].Rang, null);
                
                if (Map[i, j].Rang > 0) {
                    Map[i, j].GameObjektNode = Instantiate(cubs[logsMap[logsMap.Count - 1][i, j].Rang - 1], new Vector3(Map[i, j].GlobalPos.x, 0f, Map[i, j].GlobalPos.y), Quaternion.identity);
                    Map[i, j].GameObjektNode.GetComponent<BoxCollider>().enabled = false;
                    Map[i, j].GameObjektNode.GetComponent<cube>().enabled = false;
                } else {
                    Map[i, j].GameObjektNode = Instantiate(defautNode, new Vector3(Map[i, j].GlobalPos.x, 0.05f, Map[i, j].GlobalPos.y), Quaternion.identity);
                }
            }
        }
        thisCube.Clear();
        for (int i = 0; i < logsThisCube[logsThisCube.Count - 1].Count; i++) {
            if (logsThisCube[logsThisCube.Count - 1].Count == 1) {
                thisCube.Add(Instantiate(cubs[logsThisCube[logsThisCube.Count - 1][i]], pointNewChips.transform.position, Quaternion.identity));
            } else {
                if (i == 0) {
                    thisCube.Add(Instantiate(cubs[logsThisCube[logsThisCube.Count - 1][i]], pointNewChips.transform.position - new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));
                } else {
                    thisCube.Add(Instantiate(cubs[logsThisCube[logsThisCube.Count - 1][i]], pointNewChips.transform.position + new Vector3(sizeNoode / 2, 0, 0), Quaternion.identity));

                }
            }

        }

        if (CristalCount == 0) {
            buttomRemoveNode.SetActive(false);
            buttomDeleteNode.SetActive(false);
            buttomRemovePublcNode.SetActive(false);
        } else {
            buttomRemoveNode.SetActive(true);
            buttomDeleteNode.SetActive(true);
            buttomRemovePublcNode.SetActive(true);
        }
    }

    void Update() {
    }
}
