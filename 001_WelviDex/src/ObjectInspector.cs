/*
 * Survives scene loads and, each frame, casts a ray from the main camera through the mouse
 * position, keeping the hit object and its components. With no hit, the inspected object is
 * cleared. The Print helpers write one GUILayout label per component: behaviours, colliders and
 * renderers show their enabled state and type, and other components show only their type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectInspector : MonoBehaviour
{
  public static bool show = false;

  private List<Component> components;
  private GameObject inspecting;
  /// <summary>
  /// Ignore means trigger colliders are not hit by the mouse ray.
  /// </summary>
  private QueryTriggerInteraction triggerInteraction = QueryTriggerInteraction.Ignore;

  private void Awake()
  {
    DontDestroyOnLoad(gameObject);
  }

  private void Update()
  {
    // With no main camera the ray can't be built, so the last inspected object and its component
    // list are kept as they are.
    if (Camera.main == null)
    {
      return;
    }
    Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
    if (Physics.Raycast(mouseRay.origin, mouseRay.direction, out hit, float.MaxValue, -5, triggerInteraction))
    {
      inspecting = hit.transform.gameObject;
      components = inspecting.GetComponents<Component>().ToList();
    }
    else
    {
      // Only inspecting is cleared; components still holds the list from the last hit.
      inspecting = null;
    }
  }

  private void PrintInfo<T>(T component) where T : Component
  {
    if (component is MonoBehaviour)
    {
      PrintMonoBehaviour(component as MonoBehaviour);
    }
    else if (component is Collider)
    {
      PrintCollider(component as Collider);
    }
    else if (component is Renderer)
    {
      PrintRenderer(component as Renderer);
    }
    else
    {
      PrintComponent(component);
    }
  }

  private void PrintMonoBehaviour(MonoBehaviour component)
  {
    GUILayout.Label(string.Format("[{0}]{1}", component.enabled ? "Enabled" : "Disabled", component.GetType()));
  }

  private void PrintCollider(Collider component)
  {
    GUILayout.Label(string.Format("[{0}]{1}", component.enabled ? "Enabled" : "Disabled", component.GetType()));
  }

  private void PrintRenderer(Renderer component)
  {
    GUILayout.Label(string.Format("[{0}]{1}", component.enabled ? "Enabled" : "Disabled", component.GetType()));
  }

  private void PrintComponent(Component component)
  {
    GUILayout.Label(string.Format("{0}", component.GetType()));
  }
}
