/*
 * Stores a key's released or elevated status and tells listeners about changes through
 * OnStatusChanged.
 */
using UnityEngine;

public class GateKey : MonoBehaviour
{
  public enum Status
  {
    Released,
    Elevated
  }

  public delegate void StatusChangedFunction(Status newStatus);

  [SerializeField]
  private Status currentStatus;

  public event StatusChangedFunction OnStatusChanged;

  public Status CurrentStatus
  {
    get
    {
      return currentStatus;
    }
    set
    {
      // Listeners run before the field is stored, so during the callback CurrentStatus still
      // returns the old value.
      if (OnStatusChanged != null)
      {
        OnStatusChanged(value);
      }
      currentStatus = value;
    }
  }

  private void Start()
  {
  }

  private void Update()
  {
  }

  public bool StatusIs(Status comparingStatus)
  {
    return comparingStatus == currentStatus;
  }
}
