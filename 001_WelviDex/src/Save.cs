/*
 * Serializable container for one save: date, scene, quest data, player position, rotation and
 * state, and area data. It uses plain properties that BinarySaveBuilder reads and fills.
 */
using System;
using System.Text;
using UnityEngine;
using Quests;
using AER;

[Serializable]
public class Save : ISave
{
	#region Fields

    private DateTime date;
    private string scene;
    private QuestData questData;
    private Vector3 playerPos;
    private Quaternion playerRot;
    private string playerState;
    private AreaData areaData;

	#endregion

    #region Constructor & Finalizer

	/// <summary>
	/// Gives every field a usable default except Scene and AreaData, which stay null until set.
	/// </summary>
	public Save ()
	{
        Date = DateTime.Now;
        QuestData = QuestData.Empty;
        PlayerPos = Vector3.zero;
        PlayerRot = Quaternion.identity;
        PlayerState = string.Empty;
	}

	#endregion

	#region Properties

    public string Scene
    {
        get { return scene; }
        set { scene = value; }
    }

    public DateTime Date
    {
        get { return date; }
        set { date = value; }
    }

    public QuestData QuestData
    {
        get { return questData; }
        set { questData = value; }
    }

    public Vector3 PlayerPos
    {
        get { return playerPos; }
        set { playerPos = value; }
    }

    public Quaternion PlayerRot
    {
        get { return playerRot; }
        set { playerRot = value; }
    }

    public string PlayerState
    {
        get { return playerState; }
        set { playerState = value; }
    }

    public AreaData AreaData
    {
        get { return areaData; }
        set { areaData = value; }
    }

	#endregion

	/// <summary>
	/// Reports only the creation date; ComputerStorage appends this text to its save and load log
	/// lines.
	/// </summary>
	public override string ToString()
	{
        var builder = new StringBuilder();
        builder.AppendLine("Save produced at " + Date);
        return builder.ToString();
	}
}
