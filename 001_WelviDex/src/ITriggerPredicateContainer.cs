/*
 * Serializable container type for ITriggerPredicate references.
 */
using UnityEngine;

[System.Serializable]
public class ITriggerPredicateContainer : IUnifiedContainer<ITriggerPredicate> { }
