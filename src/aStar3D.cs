/*
 * Collects the connected group of board cells that share a starting cell's Rang, stepping through
 * up, down, right and left neighbours on mapArray3D's Map grid. aStarArray gathers every visited
 * cell, and aStarArrayOpen holds cells that have been found but not yet visited. Each newly found
 * cell gets parentNode set to the cell that found it. openAStar calls itself once per visited
 * cell, moving next to the open cell nearest the current one. Neither list is reset when a search
 * starts, so cells left in aStarArray from an earlier call count as already visited.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class aStar3D : MonoBehaviour {





    public List<node3D> aStarArray = new List<node3D>(); //Отсортированные фигуры
    public List<node3D> aStarArrayOpen = new List<node3D>(); //Еще не отсортированые фигуры

    /// <summary>
    /// Grid searched by openAStar; a node's LocalPos x and y index the first and second dimensions.
    /// </summary>
    public mapArray3D map;



    public void openAStar(node3D Start)
    {


        // Moving Start from the open list to the visited list marks it as handled; on the first
        // call Start may not be open, and IndexOf then returns -1.
        int inarrOpen = aStarArrayOpen.IndexOf(Start);
        if (inarrOpen != -1)
        {
            aStarArrayOpen.RemoveAt(inarrOpen);
        }

        aStarArray.Add(Start);



        // A neighbour is added only if it lies inside the grid, has the same Rang, and is in
        // neither list. This keeps each cell in at most one list and stops it being visited twice.
        if ((int)Start.LocalPos.y + 1 < map.Map.GetLength(1))
            if (map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y + 1].Rang == Start.Rang)
                if (aStarArray.IndexOf(map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y + 1]) == -1)
                    if (aStarArrayOpen.IndexOf(map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y + 1]) == -1)
                    {
                        map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y + 1].parentNode = Start;
                        aStarArrayOpen.Add(map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y + 1]);

                    }


        if ((int)Start.LocalPos.y - 1 >= 0)
            if (map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y - 1].Rang == Start.Rang)
                if (aStarArray.IndexOf(map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y - 1]) == -1)
                    if (aStarArrayOpen.IndexOf(map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y - 1]) == -1)
                    {
                        map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y - 1].parentNode = Start;
                        aStarArrayOpen.Add(map.Map[(int)Start.LocalPos.x, (int)Start.LocalPos.y - 1]);
                    }


        if ((int)Start.LocalPos.x + 1 < map.Map.GetLength(0))
            if (map.Map[(int)Start.LocalPos.x + 1, (int)Start.LocalPos.y].Rang == Start.Rang)
                if (aStarArray.IndexOf(map.Map[(int)Start.LocalPos.x + 1, (int)Start.LocalPos.y]) == -1 )
                     if (aStarArrayOpen.IndexOf(map.Map[(int)Start.LocalPos.x + 1, (int)Start.LocalPos.y]) == -1)
                         {
                    map.Map[(int)Start.LocalPos.x + 1, (int)Start.LocalPos.y].parentNode = Start;
                    aStarArrayOpen.Add(map.Map[(int)Start.LocalPos.x + 1, (int)Start.LocalPos.y]);
                }


        if ((int)Start.LocalPos.x - 1 >= 0)
            if (map.Map[(int)Start.LocalPos.x - 1, (int)Start.LocalPos.y].Rang == Start.Rang)
                if (aStarArray.IndexOf(map.Map[(int)Start.LocalPos.x - 1, (int)Start.LocalPos.y]) == -1)
                    if (aStarArrayOpen.IndexOf(map.Map[(int)Start.LocalPos.x - 1, (int)Start.LocalPos.y]) == -1)
                    {
                        map.Map[(int)Start.LocalPos.x - 1, (int)Start.LocalPos.y].parentNode = Start;
                        aStarArrayOpen.Add(map.Map[(int)Start.LocalPos.x - 1, (int)Start.LocalPos.y]);
                    }




        // The next cell is the open cell closest to Start by straight-line distance. Ties keep the
        // earliest listed cell, because only a strictly smaller distance replaces the choice.
        // Example: from (2,2) with open cells (2,3) and (0,2), distances 1 and 2 pick (2,3).
        if (aStarArrayOpen.Count > 0)
        {
            float minDistance = distance(Start.LocalPos, aStarArrayOpen[0].LocalPos);
            node3D result = aStarArrayOpen[0];
            for (int i = 1; i < aStarArrayOpen.Count; i++)
            {
                float fMinDistance = distance(Start.LocalPos, aStarArrayOpen[i].LocalPos);
                if (minDistance > fMinDistance)
                {
                    minDistance = fMinDistance;
                    result = aStarArrayOpen[i];
                }
            }

             // Each visited cell adds one nested call, so a group of n cells nests n calls; the
             // search stops when no open cell remains.
             openAStar(result);

        }
        else
          aStarArrayOpen.Clear();




    }



    /// <summary>
    /// Euclidean distance between two grid positions.
    /// </summary>
    float distance(Vector2 a, Vector2 b)
    {
        return Mathf.Sqrt(Mathf.Pow(a.x - b.x, 2) + Mathf.Pow(a.y - b.y, 2));
    }
}
