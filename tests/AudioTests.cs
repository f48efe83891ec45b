/*
 * Checks AudioManager through its log lines and the AudioSource it drives. With sound turned off
 * in the options, a tutorial played through logs no audio at all. A clip played with fade rises to
 * its volume, and a fading stop lowers it before the clip halts. A sequence plays its clips in
 * order and stops at once when asked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
    static AudioClip Clip(string name, float seconds)
    {
        // Silent mono clip at 44100 samples a second; 0.5 s gives 22050 samples.
        return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
    }

    [Fact]
    public void NoSoundEffectsOnceSoundIsTurnedOff()
    {
        StartGame(new PlayerData { CurrentLevel = 1, OpenedLevels = 1, TutorialLevel = 3, ShowTutorial = true, Sounds = true, TrapOpacity = 1f });
        Click("OptionsButton");
        // Turns Sounds off before the level is loaded.
        Click("soundButton");
        Click("CloseButton");
        Click("PlayButton");
        Player.Frame();

        // Walks row 4 to (4,4) and up to (4,0). This collects one egg and passes the checkpoint,
        // both of which would normally play a sound.
        DrawPath((1, 4), (2, 4), (3, 4), (4, 4), (4, 3), (4, 2), (4, 1), (4, 0));
        Click("AcceptButton");
        Player.Frames(120);
        Assert.Single(Game.EggManager.Eggs, egg => egg != null);
        // One egg is left and the checkpoint is active, so the events did happen, only without
        // sound.
        Assert.Equal(new Vector2(4, 4), Game.CheckPointManager.GetActiveCheckPoint());
        Assert.DoesNotContain(Log, line => line.StartsWith("Audio:"));
    }

    [Fact]
    public void FadeInRisesToTheVolumeAndFadeOutStops()
    {
        StartGame();
        var speaker = new GameObject("Speaker");
        // A fading start begins at volume 0 and rises towards the 0.5 asked for.
        AudioManager.GetInstance().PlayAudio(Clip("Tone", 10), speaker, 0.5f, fade: true);
        var source = speaker.GetComponent<AudioSource>();
        Assert.Equal((true, 0f), (source.isPlaying, source.volume));
        Player.Frames(65);
        // 65 frames bring the fade to within 0.02 of the target.
        Assert.InRange(source.volume, 0.48f, 0.5f);

        AudioManager.GetInstance().StopPlayAudio(speaker, true);
        Player.Frames(5);
        // With fade, the clip keeps playing for a few frames while its volume drops.
        Assert.True(source.isPlaying && source.volume < 0.4f);
        Player.Frames(10);
        // About 15 frames after the stop, the source has halted.
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void SequencePlaysItsClipsInTurnUntilStopped()
    {
        StartGame();
        var speaker = new GameObject("Speaker");
        var audio = AudioManager.GetInstance();
        AudioClip[] clips = { Clip("First", 0.5f), Clip("Then", 0.5f) };
        // The arrays hold one entry per clip: the volume, a second value and a loop flag. Here
        // only the second clip loops.
        audio.PlayAudios(clips, speaker, new[] { 1f, 0.7f }, new[] { 1f, 1f }, new[] { false, true });
        var source = speaker.GetComponent<AudioSource>();
        Player.Frames(90);
        // Each clip is half a second, so after 90 frames the looping second clip is playing at its
        // volume of 0.7.
        Assert.Equal(("Then", 0.7f, true), (source.clip.name, source.volume, source.isPlaying));
        audio.StopPlayAudio(speaker);
        // A stop without fade halts the source in the same call.
        Assert.False(source.isPlaying);

        audio.PlayAudios(clips, speaker, new[] { 1f, 1f }, new[] { 1f, 1f }, new[] { false, false });
        Player.Frames(10);
        audio.StopPlayAudio(speaker);
        Player.Frames(40);
        // Stopped during the first clip, the sequence does not go on to the second one later.
        Assert.Equal(("First", false), (source.clip.name, source.isPlaying));
        // The last word of each start line is the clip name: two starts from the first run and one
        // from the second.
        Assert.Equal(new[] { "First", "Then", "First" }, Log.Where(line => line.StartsWith("Audio: Speaker")).Select(line => line.Split(' ').Last()));
    }
}
