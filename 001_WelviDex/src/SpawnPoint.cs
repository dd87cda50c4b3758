/*
 * Serializable record of where and how the player appears in a scene: identifier, position,
 * rotation, level name, an availability flag and whether the player may transform there. Every
 * field is Unity-serialized yet also settable through its property, so values can come from the
 * Inspector or from code. Direction turns the stored rotation into a facing vector.
 */
using System;

using WelviDex.Storage;
using UnityEngine;

[Serializable]
/// <summary>
/// A tick with information used when teleporting to a new scene.
/// </summary>
public class SpawnPoint
{
    [SerializeField]
    private string identifier = string.Empty;

    public string Identifier
    {
        get { return identifier; }
        set { identifier = value; }
    }

    [SerializeField]
    private Vector3 position = Vector3.zero;

    public Vector3 Position
    {
        get { return position; }
        set { position = value; }
    }

    [SerializeField]
    private Quaternion rotation = Quaternion.identity;

    public Quaternion Rotation
    {
        get { return rotation; }
        set { rotation = value; }
    }

    [SerializeField]
    private string level = string.Empty;

    public string Level
    {
        get { return level; }
        set { level = value; }
    }

    [SerializeField]
    private bool available = true;

    public bool Available
    {
        get { return available; }
        set { available = value; }
    }

    [SerializeField]
    private bool playerCanTransform = true;

    public bool PlayerCanTransform
    {
        get { return playerCanTransform; }
        set { playerCanTransform = value; }
    }

    /// <summary>
    /// Standard SpawnPoint constructor. Creates an available spawn point.
    /// </summary>
    public SpawnPoint(string identifier, Vector3 position, Quaternion rotation, string level)
    {
        this.identifier = identifier;
        this.position = position;
        this.rotation = rotation;
        this.level = level;
        // Availability is set explicitly here, while playerCanTransform keeps its field
        // initializer, true, because initializers run before the constructor body.
        this.available = true;
    }

    /// <summary>
    /// The direction the spawn is facing.
    /// </summary>
    public Vector3 Direction
    {
        // Rotates world forward (0,0,1) by the spawn's rotation; the identity rotation gives
        // (0,0,1) unchanged.
        get { return rotation * Vector3.forward; }
    }

    public void Draw()
    {
      
    }
}
