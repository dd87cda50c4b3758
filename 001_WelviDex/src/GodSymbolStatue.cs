/*
 * An Elevator subclass with no members; all behavior is inherited.
 */
using UnityEngine;

public class GodSymbolStatue : Elevator {
}
