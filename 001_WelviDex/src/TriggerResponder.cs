/*
 * Subscribes to onTrigger on each listed trigger. When any of them fires, it invokes the method
 * described by reflectionData on its source object, but only if every trigger's State equals its
 * listener's Value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class TriggerResponder : MonoBehaviour
{
    [SerializeField]
    public List<TriggerListener> triggers = new List<TriggerListener>();
    public DataProperty reflectionData = new DataProperty();

    private void Start()
    {
        for (int i = 0; i < triggers.Count; ++i)
        {
            // A missing trigger reference is logged and skipped, so the remaining triggers still
            // subscribe.
            try
            {
                triggers[i].Trigger.OnTrigger.AddListener(CheckAllTriggers);
            }
            catch (NullReferenceException e)
            {
                Debug.LogError("Trigger Responder received null trigger reference. Try rereferencing in the editor.\n" + e.Message, this);
            }
        }
    }

    private void CheckAllTriggers(TriggerEventArgs args)
    {
        for (int i = 0; i < triggers.Count; ++i)
        {
            if (triggers[i].Trigger.State != triggers[i].Value)
            {
                return;
            } 
        }

        reflectionData.GetMethodInfo().Invoke(reflectionData.GetSource(), null);
    }
}
