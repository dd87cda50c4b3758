/*
 * Keeps up to maxTrails pooled wind trails alive under one container object. A timer spawns one
 * every spawnDelay seconds at a random height and heading. Each trail past its lifetime is
 * stopped, left to fade, reset and returned to the pool. The two lists stay index-aligned, pairing
 * each trail with its expiry time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawnWindPuzzleTrails : MonoBehaviour {

    public GameObject puzzleTrails;
    public float maxTrails = 20;
    public float currentTrails = 0;
    private GameObject puzzleWinds;
    public float lifeTime = 5;
    public float addRandomY = 5;
    public float subRandomY;

    private List<GameObject> trails = new List<GameObject>();
    private List<float> lifeTimes = new List<float>();

    private Timer timer;
    public float spawnDelay = .2f;

    void Start () {
        puzzleWinds = new GameObject("puzzleWinds");
        timer = new Timer(spawnDelay);
    }
	
	void Update () {

        // Changing spawnDelay during play restarts the timer with the new length.
        if(spawnDelay != timer.Length)
        {
            timer.Length = spawnDelay;
            timer.Start();
        }

        if (currentTrails < maxTrails && timer.ResetIfDone())
        {
            currentTrails++;

            GameObject trailX = Singleton<ObjectPool>.Instance.GetObjectForType(puzzleTrails.name, false);
            trailX.transform.position = transform.position + new Vector3(0, Random.Range(subRandomY, addRandomY), 0);
            // With int arguments, Random.Range(0, 360) returns a whole number from 0 to 359.
            trailX.transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
            trails.Add(trailX);
            // An absolute expiry time lets the check below compare directly with Time.time.
            lifeTimes.Add(lifeTime +Time.time);
            trailX.transform.parent = puzzleWinds.transform;
            timer.Start();
        }

        for (int i = 0; i <= lifeTimes.Count-1; i++)
        {
            if(lifeTimes[i] < Time.time && trails[i] != null)
            {
                trails[i].GetComponent<MoveObject>().enabled = false;
                trails[i].GetComponentInChildren<Animation>().Stop();

                // The trail leaves the lists now but is pooled only after its trail time, so it
                // can fade out. The coroutine turns movement and animation back on before pooling,
                // so the object is ready for reuse.
                StartCoroutine(deleteTrail(trails[i], trails[i].GetComponentInChildren<TrailRenderer>().time));

                trails.RemoveAt(i);
                lifeTimes.RemoveAt(i);
                currentTrails--;
            }
        }
	}

    private IEnumerator deleteTrail(GameObject trail, float delay)
    {

        yield return new WaitForSeconds(delay);

        trail.GetComponent<MoveObject>().enabled = true;
        trail.GetComponentInChildren<Animation>().Play();

        Singleton<ObjectPool>.Instance.PoolObject(trail);
    }
}
