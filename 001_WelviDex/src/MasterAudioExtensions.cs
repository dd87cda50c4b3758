/*
 * Turns a sound family name plus a music zone into a concrete MasterAudio sound group name, using
 * a table set in the inspector, then forwards to the matching MasterAudio play call. Awake copies
 * that table into a static field, so every static method needs an instance to have awoken first.
 * The CurrentZone variants read the zone from the MusicHandler singleton and then delegate to the
 * zone methods. If the handler is missing or no mapping matches, nothing plays and the returning
 * variants give null.
 */
using System;
using UnityEngine;
using DarkTonic.MasterAudio;

public class MasterAudioExtensions : MonoBehaviour
{
    [SerializeField]
    ZoneMappedSound[] mappedSounds;

    /// <summary>
    /// Shared by all static calls. If several instances exist, the one whose Awake ran last
    /// supplies the table.
    /// </summary>
    static ZoneMappedSound[] internalMappedSounds;

    void Awake()
    {
        internalMappedSounds = mappedSounds;
    }

    #region Local Play

    /// <summary>
    /// Null here means either no MusicHandler or no mapping for the family in the current zone;
    /// callers cannot tell which.
    /// </summary>
    public static PlaySoundResult PlayCurrentZoneSound(string familyName, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            return PlayZoneSound(familyName, handler.CurrentMusicZone, volumePercentage, pitch, delaySoundTime, variationName);
        }
        return null;
    }

    /// <summary>
    /// Same lookup as PlayCurrentZoneSound, but uses MasterAudio's fire-and-forget call, so there
    /// is no result to inspect.
    /// </summary>
    public static void PlayCurrentZoneSoundAndForget(string familyName, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            PlayZoneSoundAndForget(familyName, handler.CurrentMusicZone, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    #endregion

    #region Local3D

    /// <summary>
    /// The source defaults to null and is passed unchanged to MasterAudio.
    /// </summary>
    public static PlaySoundResult PlayCurrentZoneSound3DAtTransform(string familyName, Transform source = null, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            return PlayZoneSound3DAtTransform(familyName, handler.CurrentMusicZone, source, volumePercentage, pitch, delaySoundTime, variationName);
        }
        return null;
    }

    public static void PlayCurrentZoneSound3DAtTransformAndForget(string familyName, Transform source = null, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            PlayZoneSound3DAtTransformAndForget(familyName, handler.CurrentMusicZone, source, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    /// <summary>
    /// Plays at a fixed world position, so the sound tracks no object.
    /// </summary>
    public static PlaySoundResult PlayCurrentZoneSound3DAtVector3(string familyName, Vector3 sourcePosition, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            return PlayZoneSound3DAtVector3(familyName, handler.CurrentMusicZone, sourcePosition, volumePercentage, pitch, delaySoundTime, variationName);
        }
        return null;
    }

    public static void PlayCurrentZoneSound3DAtVector3AndForget(string familyName, Vector3 sourcePosition, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            PlayZoneSound3DAtVector3AndForget(familyName, handler.CurrentMusicZone, sourcePosition, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    /// <summary>
    /// attachToSource goes to PlayZoneSound3DAndForget, which picks between following the source
    /// and playing at its position.
    /// </summary>
    public static void PlayCurrentZoneSound3DAndForget(string familyName, Transform source = null, bool attachToSource = false, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        MusicHandler handler = Singleton<MusicHandler>.Instance;
        if (handler != null)
        {
            PlayZoneSound3DAndForget(familyName, handler.CurrentMusicZone, source, attachToSource, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    #endregion

    #region Zone Methods

    public static PlaySoundResult PlayZoneSound(string familyName, MusicHandler.MusicZone zone,
        float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        // Every zone method follows this pattern: a failed lookup skips the MasterAudio call
        // entirely.
        if (TryFindSound(familyName, zone, out sound))
        {
            // Volume, pitch, delay and variation pass through unchanged; only the family name is
            // swapped for the zone's sound name.
            return MasterAudio.PlaySound(sound.SoundName, volumePercentage, pitch, delaySoundTime, variationName);
        }
        return null;
    }

    public static void PlayZoneSoundAndForget(string familyName, MusicHandler.MusicZone zone, 
        float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        if (TryFindSound(familyName, zone, out sound))
        {
            MasterAudio.PlaySoundAndForget(sound.SoundName, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    public static PlaySoundResult PlayZoneSound3DAtTransform(string familyName, MusicHandler.MusicZone zone, 
        Transform source = null, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        if (TryFindSound(familyName, zone, out sound))
        {
            return MasterAudio.PlaySound3DAtTransform(sound.SoundName, source, volumePercentage, pitch, delaySoundTime, variationName);
        }
        return null;
    }

    public static void PlayZoneSound3DAtTransformAndForget(string familyName, MusicHandler.MusicZone zone, 
        Transform source = null, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        if (TryFindSound(familyName, zone, out sound))
        {
            MasterAudio.PlaySound3DAtTransformAndForget(sound.SoundName, source, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    public static PlaySoundResult PlayZoneSound3DAtVector3(string familyName, MusicHandler.MusicZone zone, 
        Vector3 sourcePosition, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        if (TryFindSound(familyName, zone, out sound))
        {
            return MasterAudio.PlaySound3DAtVector3(sound.SoundName, sourcePosition, volumePercentage, pitch, delaySoundTime, variationName);
        }
        return null;
    }

    public static void PlayZoneSound3DAtVector3AndForget(string familyName, MusicHandler.MusicZone zone, 
        Vector3 sourcePosition, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        if (TryFindSound(familyName, zone, out sound))
        {
            MasterAudio.PlaySound3DAtVector3AndForget(sound.SoundName, sourcePosition, volumePercentage, pitch, delaySoundTime, variationName);
        }
    }

    public static void PlayZoneSound3DAndForget(string familyName, MusicHandler.MusicZone zone, Transform source = null, bool attachToSource = false,
        float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        ZoneSound sound;
        if (TryFindSound(familyName, zone, out sound))
        {
            // Following moves the sound with the transform for its whole playback; otherwise it
            // stays where the transform was at the start.
            if (attachToSource)
            {
                MasterAudio.PlaySound3DFollowTransformAndForget(sound.SoundName, source, volumePercentage, pitch, delaySoundTime, variationName);
            }
            else
            {
                MasterAudio.PlaySound3DAtTransformAndForget(sound.SoundName, source, volumePercentage, pitch, delaySoundTime, variationName);
            }
        }
    }

    #endregion

    /// <summary>
    /// Scans the table in order. The first entry that has a matching family name and a variation
    /// for the zone wins. A matching family without that zone does not stop the search, so a later
    /// entry with the same family name can still supply the sound.
    /// </summary>
    private static bool TryFindSound(string familyName, MusicHandler.MusicZone zone, out ZoneSound sound)
    {
        // The out parameter must be set on every path. On failure, callers get a default struct
        // whose SoundName is null.
        sound = new ZoneSound();
        foreach (var mappedSound in internalMappedSounds)
        {
            if (mappedSound.FamilyName != familyName)
            {
                continue;
            }
            var maybeSound = mappedSound.GetSound(zone);
            if (maybeSound.HasValue)
            {
                sound = maybeSound.Value;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// One family name with its sound names per zone, edited in the inspector.
    /// </summary>
    [Serializable]
    public struct ZoneMappedSound
    {
        [SerializeField]
        string familyName;
        public string FamilyName { get { return familyName; } }

        [SerializeField]
        ZoneSound[] variations;
        public ZoneSound[] Variations { get { return variations; } }

        /// <summary>
        /// Returns the first variation whose zone equals the argument, or null when none does. The
        /// nullable return lets a struct result signal absence.
        /// </summary>
        public ZoneSound? GetSound(MusicHandler.MusicZone zone)
        {
            foreach (var sound in Variations)
            {
                if (sound.Zone == zone)
                {
                    return sound;
                }
            }
            return null;
        }

    }

    /// <summary>
    /// Pairs a music zone with the MasterAudio sound group name to play in it.
    /// </summary>
    [Serializable]
    public struct ZoneSound
    {
        [SerializeField]
        MusicHandler.MusicZone zone;
        public MusicHandler.MusicZone Zone { get { return zone; } }

        [SerializeField]
        string soundName;
        public string SoundName { get { return soundName; } }
    }
}
