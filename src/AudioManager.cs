/*
 * Plays and stops sound clips on any game object, adding an AudioSource to an object the first
 * time it is used. PlayAudio does nothing while the static AllowSFX flag is off, and Start loads
 * that flag from saved player data. Fades and multi-clip sequences run as coroutines on this
 * component. The routine started last for each object is kept in routines, so StopPlayAudio can
 * cancel it before stopping or fading out that object's source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// PlayAudio returns without playing anything while this is false; Start overwrites it with the
    /// saved Sounds setting.
    /// </summary>
    public static bool AllowSFX = true;
    // The fade or sequence running on each object, so stopping one object's audio leaves the others'.
    private Dictionary<GameObject, Coroutine> routines = new Dictionary<GameObject, Coroutine>();

    /// <summary>
    /// Searches the scene by name on every call; if no object is named "AudioManager", Find returns
    /// null and GetComponent throws a NullReferenceException.
    /// </summary>
    public static AudioManager GetInstance()
    {
        return GameObject.Find("AudioManager").GetComponent<AudioManager>();
    }

    public void Start()
    {
        AllowSFX = DataHelper.GetPlayerData().Sounds;
    }

    public void PlayAudio(AudioClip clip, GameObject onObject, float volume = 1f, float pitch = 1f, bool loop = false, bool fade = false)
    {
        if (!AllowSFX)
            return;


        AudioSource src = null;
        if((src = onObject.GetComponent<AudioSource>()) == null)
        {
            src = onObject.AddComponent<AudioSource>();
        }

        // A source that is already playing is left alone, so a second call on a busy object is
        // ignored rather than restarting or replacing its clip.
        if(!src.isPlaying)
        {
            src.clip = clip;
            // A fade-in starts silent, and FadeVolume then raises the volume to the requested
            // level.
            src.volume = fade ? 0f : volume;
            src.pitch = pitch;
            src.loop = loop;
            src.Play();    

            if(fade)
            {
                // Replaces any routine stored for this object, so a later StopPlayAudio cancels
                // this fade.
                routines[onObject] = StartCoroutine(this.FadeVolume(src, volume, true));
            }
        }
    }

    IEnumerator StopPlayAfter(AudioSource src, float p)
    {
        yield return new WaitForSeconds(p);
        if(src != null)
        {
            src.Stop();
        }
    }

    /// <summary>
    /// Fading in raises the volume by 0.01 each frame until it reaches volume, so volume 1 takes
    /// about 100 frames. Fading out lowers it by 0.05 each frame, so volume 1 takes about 20
    /// frames, and then stops the source.
    /// </summary>
    IEnumerator FadeVolume(AudioSource src, float volume, bool fadeIn)
    {
        if(fadeIn)
        {
            float i = 0f;
            while (i < volume)
            {
                yield return new WaitForEndOfFrame();
                src.volume = i;
                i += 0.01f;
            }
        }
        else
        {
            float i = volume;
            while (i > 0f)
            {
                yield return new WaitForEndOfFrame();
                // If the source is destroyed mid-fade, the routine ends here without touching it
                // again.
                if (src != null)
                {
                    src.volume = i;
                    i -= 0.05f;
                }
                else
                {
                    yield break;
                }
            }

            src.Stop();
        }
        
    }

    public void PlayAudios(AudioClip[] clips, GameObject onObject, float[] volumes, float[] pitchs, bool[] loops)
    {
        // Stores the sequence routine so StopPlayAudio can cancel the clips still to come.
        routines[onObject] = StartCoroutine(PlayAudiosPrivate(clips, onObject, volumes, pitchs, loops));
    }

    /// <summary>
    /// The volumes, pitchs and loops arrays are indexed by clip index, so each must be at least as
    /// long as clips. Clips play back to back, and each wait lasts that clip's length.
    /// </summary>
    IEnumerator PlayAudiosPrivate(AudioClip[] clips, GameObject onObject, float[] volumes, float[] pitchs, bool[] loops)
    {
        AudioSource src = onObject.GetComponent<AudioSource>();
        if (src == null)
        {
            src = onObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < clips.Length; i++)
        {
            if(src != null)
            {
                src.clip = clips[i];
                src.volume = volumes[i];
                src.pitch = pitchs[i];
                src.loop = loops[i];
                src.Play();

                // A looping clip never ends, so the sequence stops here and any later clips are
                // skipped.
                if(src.loop) break;

                // WaitForSeconds runs on scaled time, so the sequence holds while Time.timeScale
                // is 0.
                yield return new WaitForSeconds(src.clip.length);
            }
        }

    }

    public void StopPlayAudio(GameObject onObject, bool fade = false)
    {
        AudioSource src = null;
        // An object with no AudioSource has nothing to stop, so the call does nothing.
        if ((src = onObject.GetComponent<AudioSource>()) != null)
        {
            Coroutine routine;
            if (routines.TryGetValue(onObject, out routine))
            {
                // Cancels the pending fade or sequence first, so it cannot start playback again or
                // overwrite the volume after the stop.
                StopCoroutine(routine);
            }

            if (fade)
            {
                // Fades out from the current volume. The entry now holds the fade-out, so a later
                // stop can cancel that too.
                routines[onObject] = StartCoroutine(this.FadeVolume(src, src.volume, false));
            }
            else{
                src.Stop();
            }        
        }
    }
}
