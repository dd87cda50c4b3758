/*
 * Converts a Save or GameSettings object to a FlatBuffers byte array and back. Save and
 * SaveSettings fill a FlatBufferBuilder and return its backing array, along with where the
 * finished bytes start and how many there are, inside a successful result. Load and LoadSettings
 * first check the buffer's file identifier, then read the root table and copy each stored field
 * onto a new object. A wrong identifier gives a SchemaMismatchException, and any exception while
 * reading gives a CorruptedFileException; both come back as failed results rather than being
 * thrown.
 */
using System;
using AER;
using Google.FlatBuffers;
using WelviDex.Results;
using Quests;
using UnityEngine;
using Logger = WelviDex.Logger.Logger;

public class BinarySaveBuilder
{
    /// <summary>
    /// Every string and child table is created before StartFlatGameSave, because FlatBuffers
    /// forbids starting another object while a table is open. The quest, graph and area collections
    /// write their own subtrees into the same builder and return offsets. Exceptions from those
    /// calls are not caught here and reach the caller.
    /// </summary>
    public IResult<ByteBufferInfo> Save(Save save)
    {
        // A capacity of 1 is only the starting size; the builder grows its array as data is added,
        // so the array ends up larger than the data.
        var builder = new FlatBufferBuilder(1);
        var stringOffset = builder.CreateString(save.Scene);
        var gameStateOffset = FlatGameState.CreateFlatGameState(builder, stringOffset);
        var playerStateOffsetString = builder.CreateString(save.PlayerState);
        FlatPlayerState.StartFlatPlayerState(builder);
        FlatPlayerState.AddPosition(builder, FlatHelper.ConvertVector3(builder, save.PlayerPos));
        FlatPlayerState.AddRotation(builder, FlatHelper.ConvertQuaternion(builder, save.PlayerRot));
        FlatPlayerState.AddState(builder, playerStateOffsetString);
        var playerStateOffset = FlatPlayerState.EndFlatPlayerState(builder);
        var questsOffset = save.QuestData.QuestCollection.Save(builder, save);
        var graphCollectionOffset = save.QuestData.GraphCollection.Save(builder, save);
        var areaDataOffset = save.AreaData.Save(builder, save);
        FlatGameSave.StartFlatGameSave(builder);
        // DateTime.
        var dateTimeOffset = FlatDate.CreateFlatDate(builder, save.Date.Ticks);
        FlatGameSave.AddDate(builder, dateTimeOffset);
        FlatGameSave.AddGameState(builder, gameStateOffset);
        FlatGameSave.AddPlayerState(builder, playerStateOffset);
        FlatGameSave.AddQuests(builder, questsOffset);
        FlatGameSave.AddGraphs(builder, graphCollectionOffset);
        FlatGameSave.AddAreas(builder, areaDataOffset);
        var gameSave = FlatGameSave.EndFlatGameSave(builder);
        // Finishing writes the root offset and the file identifier that Load later checks for.
        FlatGameSave.FinishFlatGameSaveBuffer(builder, gameSave);
        // FlatBuffers fills the array from the end toward the front, so the data runs from
        // DataBuffer.Position to the array's end and builder.Offset is its size. For a 1024-byte
        // array holding 200 bytes, Position is 824, Offset is 200 and Length is 1024.
        ByteBufferInfo bufferInfo = new ByteBufferInfo(builder.DataBuffer.ToFullArray(), builder.DataBuffer.Position, builder.Offset, builder.DataBuffer.Length);
        return Result<ByteBufferInfo>.Okay(bufferInfo);
    }

    public bool Verify(ByteBuffer buffer)
    {
        if (!FlatGameSave.FlatGameSaveBufferHasIdentifier(buffer))
        {
            return false;
        }
        return true;
    }

    public IResult<ISave> Load(ByteBuffer buffer)
    {
        // The identifier check sits outside the try block, so a buffer from another schema is
        // reported as a mismatch rather than as corruption.
        if (!FlatGameSave.FlatGameSaveBufferHasIdentifier(buffer))
        {
            return Result<ISave>.NotOkay(new SchemaMismatchException("Identifier test failed, you sure the identifier is identical to the generated schema's one?"));
        }
        try
        {
            // The constructor supplies defaults, and each block below overwrites a value only when
            // the buffer holds it. Scene has no default and stays null when GameState is absent.
            Save save = new Save();
            FlatGameSave gameSave = FlatGameSave.GetRootAsFlatGameSave(buffer);
            // Set Date.
            if (gameSave.Date.HasValue)
            {
                // Save wrote save.Date.Ticks, so the value round-trips exactly, but the DateTime
                // Kind is not stored and comes back as Unspecified.
                save.Date = new DateTime(gameSave.Date.Value.Ticks);
            }
            // Set GameState.
            if (gameSave.GameState.HasValue)
            {
                save.Scene = gameSave.GameState.Value.Scene;
            }
            // Load PlayerState.
            if (gameSave.PlayerState.HasValue)
            {
                FlatPlayerState playerState = gameSave.PlayerState.Value;
                if (playerState.Position.HasValue)
                {
                    FlatVector3 position = playerState.Position.Value;
                    save.PlayerPos = new Vector3(position.X, position.Y, position.Z);
                }
                if (playerState.Rotation.HasValue)
                {
                    FlatQuaternion rotation = playerState.Rotation.Value;
                    save.PlayerRot = new Quaternion(rotation.X, rotation.Y, rotation.Z, rotation.W);
                }
                // State is copied even when absent; the generated string accessor then yields
                // null, which replaces the empty-string default.
                save.PlayerState = playerState.State;
            }
            save.AreaData = new AreaData(gameSave);
            save.QuestData = QuestData.Create(new QuestCollection(gameSave), new GraphCollection(gameSave));
            return Result<ISave>.Okay(save);
        }
        catch (Exception e)
        {
            // Only the message is logged; the full exception stays attached as the inner exception
            // of the returned error.
            Logger.Log(e.Message);
            return Result<ISave>.NotOkay(new CorruptedFileException("Save file is corrupted.", e));
        }
    }

    /// <summary>
    /// Follows the same pattern as Save: the language string is created before the table opens,
    /// then each setting becomes a field. The returned ByteBufferInfo uses the same layout.
    /// </summary>
    public IResult<ByteBufferInfo> SaveSettings(GameSettings settings)
    {
        // Base settings
        var builder = new FlatBufferBuilder(1);
        var stringOffset = builder.CreateString(settings.language);
        FlatGameSettings.StartFlatGameSettings(builder);
        // CreateFlatResolution takes height before width; LoadSettings reads both back by name.
        FlatGameSettings.AddResolution(builder, FlatResolution.CreateFlatResolution(builder, settings.resolution.height, settings.resolution.width));
        FlatGameSettings.AddFullscreen(builder, settings.fullscreen);
        FlatGameSettings.AddVSync(builder, settings.vSync);
        FlatGameSettings.AddSsao(builder, settings.ssao);
        FlatGameSettings.AddDof(builder, settings.dof);
        FlatGameSettings.AddAntialiasing(builder, settings.antialiasing);
        FlatGameSettings.AddShadowQuality(builder, settings.shadowQuality);
        FlatGameSettings.AddShadowDistance(builder, settings.shadowDistance);
        FlatGameSettings.AddMaster(builder, settings.master);
        FlatGameSettings.AddMusic(builder, settings.music);
        FlatGameSettings.AddEffects(builder, settings.effects);
        FlatGameSettings.AddLanguage(builder, stringOffset);
        FlatGameSettings.AddInvertY(builder, settings.invertY);
        FlatGameSettings.AddInvertX(builder, settings.invertX);
        FlatGameSettings.AddBirdInvertY(builder, settings.birdInvertY);
        FlatGameSettings.AddAirHoriSensitivity(builder, settings.airHoriSensitivity);
        FlatGameSettings.AddAirVertSensitivity(builder, settings.airVertSensitivity);
        FlatGameSettings.AddGroundHoriSensitivity(builder, settings.groundHoriSensitivity);
        FlatGameSettings.AddGroundVertSensitivity(builder, settings.groundVertSensitivity);
        FlatGameSettings.AddZTilt(builder, settings.zTilt);
        FlatGameSettings.AddCompass(builder, settings.compass);
        var offset = FlatGameSettings.EndFlatGameSettings(builder);
        FlatGameSettings.FinishFlatGameSettingsBuffer(builder, offset);
        ByteBufferInfo bufferInfo = new ByteBufferInfo(builder.DataBuffer.ToFullArray(), builder.DataBuffer.Position, builder.Offset, builder.DataBuffer.Length);
        return Result<ByteBufferInfo>.Okay(bufferInfo);
    }

    public IResult<GameSettings> LoadSettings(ByteBuffer buffer)
    {
        Logger.Log("LoadSettings");
        if (!FlatGameSettings.FlatGameSettingsBufferHasIdentifier(buffer))
        {
            Logger.Log("Identifier test failed, you sure the identifier is identical to the generated schema's one?");
            return Result<GameSettings>.NotOkay(new SchemaMismatchException("Identifier test failed, you sure the identifier is identical to the generated schema's one?"));
        }
        try
        {
            // Starting from GameSettings.Default keeps the default resolution when none is stored.
            // Scalars are copied unconditionally, so a scalar missing from the buffer takes the
            // schema's default instead of the GameSettings.Default value.
            GameSettings loadedSettings = GameSettings.Default;
            FlatGameSettings gameSettings = FlatGameSettings.GetRootAsFlatGameSettings(buffer);
            if (gameSettings.Resolution.HasValue)
            {
                loadedSettings.resolution.height = gameSettings.Resolution.Value.Height;
                loadedSettings.resolution.width = gameSettings.Resolution.Value.Width;
            }
            loadedSettings.fullscreen = gameSettings.Fullscreen;
            loadedSettings.vSync = gameSettings.VSync;
            loadedSettings.ssao = gameSettings.Ssao;
            loadedSettings.dof = gameSettings.Dof;
            loadedSettings.antialiasing = gameSettings.Antialiasing;
            loadedSettings.shadowQuality = gameSettings.ShadowQuality;
            loadedSettings.shadowDistance = gameSettings.ShadowDistance;
            loadedSettings.master = gameSettings.Master;
            loadedSettings.music = gameSettings.Music;
            loadedSettings.effects = gameSettings.Effects;
            loadedSettings.invertY = gameSettings.InvertY;
            loadedSettings.invertX = gameSettings.InvertX;
            loadedSettings.birdInvertY = gameSettings.BirdInvertY;
            loadedSettings.airHoriSensitivity = gameSettings.AirHoriSensitivity;
            loadedSettings.airVertSensitivity = gameSettings.AirVertSensitivity;
            loadedSettings.groundHoriSensitivity = gameSettings.GroundHoriSensitivity;
            loadedSettings.groundVertSensitivity = gameSettings.GroundVertSensitivity;
            loadedSettings.zTilt = gameSettings.ZTilt;
            loadedSettings.compass = gameSettings.Compass;
            return Result<GameSettings>.Okay(loadedSettings);
        }
        catch (Exception e)
        {
            Logger.Log(e.Message);
            return Result<GameSettings>.NotOkay(new CorruptedFileException("Save file is corrupted.", e));
        }
    }
}
