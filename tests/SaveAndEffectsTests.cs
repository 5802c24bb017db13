using System.IO;
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

public class SaveAndEffectsTests : GameTest
{
    static T Add<T>(GameObject go) where T : Component
    {
        T script = go.AddComponent<T>();
        PlayerLoop.Frame();
        return script;
    }

    [Fact]
    public void SavedGameComesBackAfterARelaunch()
    {
        PlayerPrefs.SetInt("BestScore", 40);
        PlayerPrefs.SetInt("ProgressScore", 55);
        Serializer.numberLine = 4;
        Serializer.balls = 12;
        Serializer.endLine = 9;
        Add<Serializer>(new GameObject("Serializer")).SaveGame();
        Assert.Equal(55, PlayerPrefs.GetInt("BestScore"));

        Serializer.numberLine = Serializer.balls = Serializer.endLine = Serializer.score = 0;
        Serializer.isContinue = false;
        Serializer.instance.LoadGame();
        Assert.True(Serializer.isContinue);
        Assert.Equal((55, 4, 12, 9), (Serializer.score, Serializer.numberLine, Serializer.balls, Serializer.endLine));
        Assert.True(File.Exists(Path.Combine(dataPath, "gamesave.save")));
    }

    [Fact]
    public void ScoreBelowTheBestKeepsItAndLoadingNoFileStartsFresh()
    {
        PlayerPrefs.SetInt("BestScore", 70);
        PlayerPrefs.SetInt("ProgressScore", 30);
        Serializer serializer = Add<Serializer>(new GameObject("Serializer"));
        serializer.SaveGame();
        Assert.Equal(70, PlayerPrefs.GetInt("BestScore"));

        File.Delete(Path.Combine(dataPath, "gamesave.save"));
        Serializer.isContinue = true;
        serializer.LoadGame();
        Assert.False(Serializer.isContinue);
    }

    [Fact]
    public void SavedBricksAreAddedToTheLists()
    {
        var save = new SaveProgress();
        save.brickXPos.AddRange(new[] { 1f, 2f });
        save.brickYPos.AddRange(new[] { 3f, 4f });
        save.brickVal.AddRange(new[] { 5, 6 });
        File.WriteAllText(Path.Combine(dataPath, "gamesave.save"), JsonUtility.ToJson(save));
        Serializer.brixkX.Clear();
        Serializer.brickVal.Clear();
        Add<Serializer>(new GameObject("Serializer")).LoadGame();
        Assert.Equal(new[] { 1f, 2f }, Serializer.brixkX);
        Assert.Equal(new[] { 5, 6 }, Serializer.brickVal);
        Assert.Equal(2, Serializer.totalBricks);
    }

    [Fact]
    public void FireLightFlickersUntilPutOut()
    {
        var go = new GameObject("Fire");
        Light light = go.AddComponent<Light>();
        FireLight fire = Add<FireLight>(go);
        var seen = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 60; i++)
        {
            PlayerLoop.Frame();
            Assert.InRange(light.intensity, 0f, 2f);
            seen.Add(light.intensity);
        }
        Assert.True(seen.Count > 30);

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
        var clips = new[] { new AudioClip(), new AudioClip() };
        go.AddComponent<SmokeParticles>().extinguishSounds = clips;
        PlayerLoop.Frame();
        Assert.Contains(source.clip, clips);
        Assert.True(source.isPlaying);
    }
}
