/*
 * Holds one board cell: its world and grid positions, its Rang (0 marks an empty cell), an
 * optional parent, and the scene objects drawn for it.
 */
using UnityEngine;

public class node3D 
{
    public Vector2 GlobalPos;
    public Vector2 LocalPos;
    public int Rang;
    public node3D parentNode;
   public GameObject GameObjektNode;
   public GameObject deleteObj;
    public GameObject GOStopNode;

    public bool thisNode;
    public int RulesRang;

    public node3D(Vector2 _GlobalPos, Vector2 _LocalPos,int _Rang, GameObject _GameObjektNode)
    { 
    GlobalPos = _GlobalPos;
     LocalPos = _LocalPos;
        GameObjektNode = _GameObjektNode;
        Rang = _Rang;
    }
    
   

}
