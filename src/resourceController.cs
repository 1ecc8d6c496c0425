/*
 * Spawns a requested number of resource prefabs along the right edge of the enemy spawn area, each
 * at a random height.
 */
using UnityEngine;

public class resourceController : BaseClass
{
    private float spawnX;
    private float spawnYMin;
    private float spawnYMax;
    public GameObject resourcePrefab;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    public void spawnResources(int resources)
    {
        Rect spawnArea = FindObjectOfType<LevelManager>().GetAreaEnemySpawn();
        // The spawn x is the area's right edge, and y spans from its bottom to its top.
        spawnX = spawnArea.x + spawnArea.width;
        spawnYMax = spawnArea.y + spawnArea.height;
        spawnYMin = spawnArea.y;
        // A count of zero or less spawns nothing.
        for(int i = 0; i < resources; i++)
        {
            Instantiate(resourcePrefab, new Vector3(spawnX, Random.Range(spawnYMin,spawnYMax), 0), Quaternion.identity);
        }
        
    }

}
