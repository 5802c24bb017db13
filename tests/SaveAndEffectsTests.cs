/*
 * Checks that the Serializer's static game state survives a save and a reload, and that three
 * effect components do their work. Each test builds its objects by hand and advances frames
 * through PlayerLoop. The save tests fill the static counters and the brick lists, call SaveGame
 * on a fresh Serializer, zero the statics and then LoadGame them back. That works because the same
 * static fields are both written and read, and because SaveGame leaves gamesave.save under
 * dataPath. The effect tests attach a component, step one or more frames, and read back the light,
 * particle or audio values it set.
 */
using System.IO;
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

public class SaveAndEffectsTests : GameTest
{
    /// <summary>
    /// Adds the component, then runs one frame so whatever it does on its first frame has happened
    /// before the caller reads from it.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component
    {
        T script = go.AddComponent<T>();
        PlayerLoop.Frame();
        return script;
    }

    /// <summary>
    /// Empties the six brick lists together; the tests keep them the same length, index i in each
    /// describing one brick.
    /// </summary>
    static void ClearBricks()
    {
        Serializer.brixkX.Clear();
        Serializer.brixkY.Clear();
        Serializer.brixkZ.Clear();
        Serializer.brickVal.Clear();
        Serializer.brickLine.Clear();
        Serializer.brickNumber.Clear();
    }

    [Fact]
    public void SavedGameComesBackAfterARelaunch()
    {
        // Best 40 is below progress 55, so the save is expected to raise BestScore to 55.
        PlayerPrefs.SetInt("BestScore", 40);
        PlayerPrefs.SetInt("ProgressScore", 55);
        Serializer.numberLine = 4;
        Serializer.balls = 12;
        Serializer.endLine = 9;
        ClearBricks();
        Serializer.brixkX.AddRange(new[] { 1f, 2f });
        Serializer.brixkY.AddRange(new[] { 3f, 4f });
        Serializer.brixkZ.AddRange(new[] { 0f, 0.5f });
        Serializer.brickVal.AddRange(new[] { 5, 6 });
        Serializer.brickLine.AddRange(new[] { 1, 2 });
        Serializer.brickNumber.AddRange(new[] { 7, 8 });
        Add<Serializer>(new GameObject("Serializer")).SaveGame();
        Assert.Equal(55, PlayerPrefs.GetInt("BestScore"));

        // Every field LoadGame restores is zeroed first, so the asserts below can only pass if the
        // load writes them back; score is expected to return as the saved ProgressScore, 55.
        Serializer.numberLine = Serializer.balls = Serializer.endLine = Serializer.score = Serializer.totalBricks = 0;
        Serializer.isContinue = false;
        ClearBricks();
        // A second load gives the same bricks once.
        Serializer.instance.LoadGame();
        Serializer.instance.LoadGame();
        Assert.True(Serializer.isContinue);
        Assert.Equal((55, 4, 12, 9), (Serializer.score, Serializer.numberLine, Serializer.balls, Serializer.endLine));
        // Two saved bricks give totalBricks 2, not 4, even after the double load.
        Assert.Equal(2, Serializer.totalBricks);
        Assert.Equal(new[] { 1f, 2f }, Serializer.brixkX);
        Assert.Equal(new[] { 3f, 4f }, Serializer.brixkY);
        Assert.Equal(new[] { 0f, 0.5f }, Serializer.brixkZ);
        Assert.Equal(new[] { 5, 6 }, Serializer.brickVal);
        Assert.Equal(new[] { 1, 2 }, Serializer.brickLine);
        Assert.Equal(new[] { 7, 8 }, Serializer.brickNumber);
        Assert.True(File.Exists(Path.Combine(dataPath, "gamesave.save")));
    }

    [Fact]
    public void ScoreBelowTheBestKeepsItAndLoadingNoFileStartsFresh()
    {
        // Best 70 is above progress 30, so saving must leave the best untouched.
        PlayerPrefs.SetInt("BestScore", 70);
        PlayerPrefs.SetInt("ProgressScore", 30);
        Serializer serializer = Add<Serializer>(new GameObject("Serializer"));
        serializer.SaveGame();
        Assert.Equal(70, PlayerPrefs.GetInt("BestScore"));
        // Nor does a lower score after a new best in the same session.
        PlayerPrefs.SetInt("ProgressScore", 120);
        serializer.SaveGame();
        PlayerPrefs.SetInt("ProgressScore", 100);
        serializer.SaveGame();
        Assert.Equal(120, PlayerPrefs.GetInt("BestScore"));

        // With the file gone, isContinue is set true beforehand so that the false afterwards shows
        // LoadGame cleared it.
        File.Delete(Path.Combine(dataPath, "gamesave.save"));
        Serializer.isContinue = true;
        serializer.LoadGame();
        Assert.False(Serializer.isContinue);
    }

    [Fact]
    public void FireLightFlickersUntilPutOut()
    {
        var go = new GameObject("Fire");
        Light light = go.AddComponent<Light>();
        FireLight fire = Add<FireLight>(go);
        var seen = new System.Collections.Generic.HashSet<float>();
        // Over sixty frames every intensity stays between 0 and 2, and more than 30 distinct
        // values show it changes on most frames.
        for (int i = 0; i < 60; i++)
        {
            PlayerLoop.Frame();
            Assert.InRange(light.intensity, 0f, 2f);
            seen.Add(light.intensity);
        }
        Assert.True(seen.Count > 30);

        // After Extinguish, half a second turns the light off and leaves its intensity frozen at
        // the last flickered value.
        fire.Extinguish();
        float last = light.intensity;
        PlayerLoop.Run(0.5f);
        Assert.False(light.enabled);
        Assert.Equal(last, light.intensity);
    }

    [Fact]
    public void MultiplierScalesTheChildSystems()
    {
        var go = new GameObject("Smoke");
        var child = new GameObject("Sparks");
        child.transform.SetParent(go.transform);
        ParticleSystem system = child.AddComponent<ParticleSystem>();
        system.startSize = 1.5f;
        system.startSpeed = 4;
        system.startLifetime = 2;
        // A multiplier of 2 takes start size 1.5 to 3 and speed 4 to 8, while lifetime goes from 2
        // to 3, as the assert below expects.
        go.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
        PlayerLoop.Frame();
        Assert.Equal((3f, 8f, 3f), (system.startSize, system.startSpeed, system.startLifetime));
        Assert.True(system.isPlaying);
    }

    [Fact]
    public void SmokePlaysOneOfItsSounds()
    {
        var go = new GameObject("Smoke");
        AudioSource source = go.AddComponent<AudioSource>();
        // Two distinct clips; the one set on the source after a frame must be one of them, already
        // playing.
        var clips = new[] { new AudioClip(), new AudioClip() };
        go.AddComponent<SmokeParticles>().extinguishSounds = clips;
        PlayerLoop.Frame();
        Assert.Contains(source.clip, clips);
        Assert.True(source.isPlaying);
    }
}
