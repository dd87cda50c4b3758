/*
 * Holds inspector-set tuning for a wind trail: the forward speed, the range the random lifetime is
 * drawn from, and for each Euler axis the range of random angle offsets. Those offsets are in
 * degrees and get added to the initial rotation at each keyframe. The Range attribute limits only
 * the inspector sliders, and values are read through read-only properties.
 */
using System;
using UnityEngine;

[Serializable]
public struct WindTrailConfig {

    [SerializeField] public float speed;
    [SerializeField] private float lifeTimeMin;
    [SerializeField] private float lifeTimeMax;
    [SerializeField, Range(-180f, 180f)] private float xRangeMin;
    [SerializeField, Range(-180f, 180f)] private float xRangeMax;
    [SerializeField, Range(-180f, 180f)] private float yRangeMin;
    [SerializeField, Range(-180f, 180f)] private float yRangeMax;
    [SerializeField, Range(-180f, 180f)] private float zRangeMin;
    [SerializeField, Range(-180f, 180f)] private float zRangeMax;

    public float Speed { get { return speed; } }
    public float LifeTimeMin { get { return lifeTimeMin; } }
    public float LifeTimeMax { get { return lifeTimeMax; } }
    public float XRangeMin { get { return xRangeMin; } }
    public float XRangeMax { get { return xRangeMax; } }
    public float YRangeMin { get { return yRangeMin; } }
    public float YRangeMax { get { return yRangeMax; } }
    public float ZRangeMin { get { return zRangeMin; } }
    public float ZRangeMax { get { return zRangeMax; } }
}
