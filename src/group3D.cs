/*
 * Moves its object toward nextPos each frame while transformThis is set and destroys it on
 * arrival; FinshGroup destroys it too, first calling the map's mapZone unless removrBonus is set.
 */
using UnityEngine;

public class group3D : MonoBehaviour
{
    public Vector3 nextPos;
    public bool transformThis;
    public bool removrBonus;
    mapArray3D map;
    // Start is called before the first frame update
    void Start()
    {
        map = GameObject.FindGameObjectWithTag("mapArray").GetComponent<mapArray3D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (transformThis)
        {
            // Moves at most 10 units per second, so at 60 fps each step covers about 0.17 units.
            transform.position = Vector3.MoveTowards(transform.position, nextPos, Time.deltaTime * 10);
            // MoveTowards returns exactly nextPos once it is within reach, so this equality is met
            // on arrival.
            if (transform.position == nextPos)
            {
                Destroy(gameObject);
            }
        }
    }

    public void deleteThis()
    {
        Destroy(gameObject);
    }

    public void FinshGroup()
    {
        if (!removrBonus)
        {
            if (map)
                map.mapZone();
        }
        Destroy(gameObject);
    }
}
