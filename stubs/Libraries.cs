// Stand-ins for DOTween's tween component, the analytics SDK and the phone's vibrator plugin.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    // A tween set up in the scene: it keeps whether it plays; nothing moves.
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying;
        /// <summary>
        /// The fromHere argument is ignored; in DOTween it restarts a relative tween from its
        /// current position.
        /// </summary>
        public void DORestart(bool fromHere = false) => isPlaying = true;
        public void DOPlay() => isPlaying = true;
        public void DOPause() => isPlaying = false;
        public void DOKill() => isPlaying = false;
    }
}

namespace UnityEngine.Analytics
{
    // Each event prints with its parameters.
    public static class AnalyticsEvent
    {
        static void Print(string name, params object[] values) =>
            Console.WriteLine("Analytics " + name + (values.Length > 0 ? " " + string.Join(" ", values) : ""));

        /// <summary>
        /// Unity's AnalyticsEvent methods send the event and return an AnalyticsResult; these only
        /// print and return nothing.
        /// </summary>
        public static void Custom(string name) => Print(name);
        public static void Custom(string name, IDictionary<string, object> parameters) =>
            Print(name, parameters.Select(p => p.Key + "=" + p.Value).ToArray());
        public static void TutorialStart(string id) => Print("TutorialStart", id);
        public static void TutorialStep(int step) => Print("TutorialStep", step);
        public static void TutorialComplete(string id) => Print("TutorialComplete", id);
        public static void LevelComplete(string level) => Print("LevelComplete", level);
        public static void LevelFail(string level) => Print("LevelFail", level);
        public static void LevelQuit(string level) => Print("LevelQuit", level);
        public static void LevelSkip(string level) => Print("LevelSkip", level);
        public static void AdStart(bool rewarded) => Print("AdStart", rewarded);
        public static void AdComplete(bool rewarded) => Print("AdComplete", rewarded);
        public static void GameOver() => Print("GameOver");
    }
}

// The phone's vibrator: it prints.
public static class Vibration
{
    public static void Vibrate(long milliseconds) => Console.WriteLine("Vibrate " + milliseconds);
}
