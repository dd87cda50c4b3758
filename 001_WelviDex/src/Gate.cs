/*
 * Holds an open or closed status and a set of keys that may operate the gate. Match compares a key
 * by reference against validKeys, and FindNearestPoint picks the closest of slidingPoints to a
 * position.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
  public enum GateStatus
  {
    Closed,
    Open
  }

  [SerializeField]
  private GateStatus status;
  [SerializeField]
  private bool useSlidingPoints;
  public GameObject[] slidingPoints;
  public GateKey[] validKeys;
  [SerializeField]
  private float slideSpeed = 10f;

  public GateStatus Status
  {
    get
    {
      return status;
    }
    set
    {
      status = value;
    }
  }

  public bool Match(GateKey key)
  {
    // Returns true on the first entry equal to key; an empty array gives false.
    for (int i = 0; i < validKeys.Length; i++)
    {
      if (validKeys[i] == key)
      {
        return true;
      }
    }
    return false;
  }

  public bool StatusIs(GateStatus comparingStatus)
  {
    return comparingStatus == status;
  }

  public void OnTriggerEnter(Collider other)
  {
    Player player = other.GetComponent<Player>();
  }

  public void OnTriggerStay(Collider other)
  {
  }

  public void OnTriggerExit(Collider other)
  {
  }

  private GameObject FindNearestPoint(Vector3 measureFrom)
  {
    // Starting at infinity lets the first point always win, and an empty slidingPoints returns
    // null. Squared distance skips the square root but ranks the points the same.
    float closestDist = float.PositiveInfinity;
    GameObject bestResult = null;
    foreach (var node in slidingPoints)
    {
      Vector3 point = node.transform.position;
      float dist = (point - measureFrom).sqrMagnitude;
      if (dist < closestDist)
      {
        bestResult = node;
        closestDist = dist;
      }
    }
    return bestResult;
  }
}
