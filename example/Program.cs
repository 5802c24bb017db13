// The start. It does the engine's host part for the scripts: it builds the menu (GUILevel) and
// the scenes that the game loads, runs the player loop in simulated time, and takes the player's
// taps from standard input, one a line:
//   <object> <method> [argument]   presses a button (SendMessage); the argument is a number, a
//                                  word (an enum value by name) or an object's name
//   touch x y, drag x y, release   move the pointer (screen units are world units)
//   wait <seconds>                 lets time pass
//   show <object>                  prints whether the object is active, its text, a slider's
//                                  value and a sound's volume and whether it plays
//   slide <object> <value>         moves a slider
//   ads on, ads off                makes the ads ready or not
// The end of the input, or the game's quit button, ends it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

PlayerLoop.sceneBuilder = Scenes.Build;
PlayerLoop.LoadScene("GUILevel");
PlayerLoop.Run(0.5f);
string line;
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#"))
    {
        continue;
    }
    Console.WriteLine("> " + line);
    switch (words[0])
    {
        case "touch": PlayerLoop.Press(Number(words[1]), Number(words[2])); break;
        case "drag": PlayerLoop.Move(Number(words[1]), Number(words[2])); PlayerLoop.Run(0.05f); break;
        case "release": PlayerLoop.Release(); break;
        case "wait": PlayerLoop.Run(Number(words[1])); break;
        case "show": Show(words[1]); break;
        case "slide": Slide(words[1], Number(words[2])); break;
        case "ads": Advertisement.ready = admob.Admob.ready = InterstitialAd.loaded = words[1] == "on"; break;
        default: Press(words[0], words[1], words.Length > 2 ? words[2] : null); break;
    }
}

static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

static void Press(string objectName, string method, string argument)
{
    GameObject target = Scenes.Named(objectName);
    if (target == null)
    {
        Console.WriteLine("No object " + objectName);
        return;
    }
    object value = null;
    if (argument != null)
    {
        Type type = target.GetComponents<MonoBehaviour>()
            .Select(s => s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public))
            .FirstOrDefault(m => m != null && m.GetParameters().Length == 1)?.GetParameters()[0].ParameterType;
        value = type == typeof(GameObject) ? Scenes.Named(argument)
            : type == typeof(string) || type == null ? argument
            : type.IsEnum ? Enum.Parse(type, argument)
            : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }
    target.SendMessage(method, value);
    PlayerLoop.Frame();
}

static void Slide(string objectName, float value)
{
    Slider slider = Scenes.Named(objectName)?.GetComponent<Slider>();
    if (slider == null)
    {
        Console.WriteLine("No slider " + objectName);
        return;
    }
    slider.value = value;
    PlayerLoop.Frame();
}

static void Show(string objectName)
{
    GameObject target = Scenes.Named(objectName);
    string text = target?.GetComponent<Text>()?.text ?? target?.GetComponent<TextMesh>()?.text ?? "";
    Slider slider = target?.GetComponent<Slider>();
    AudioSource sound = target?.GetComponent<AudioSource>();
    Console.WriteLine(target == null ? "No object " + objectName
        : objectName + ": " + (target.activeInHierarchy ? "active" : "inactive") + (text != "" ? " \"" + text + "\"" : "")
        + (slider != null ? " value " + slider.value.ToString(CultureInfo.InvariantCulture) : "")
        + (sound != null ? " volume " + sound.volume.ToString(CultureInfo.InvariantCulture) + (sound.isPlaying ? " playing" : " stopped") : ""));
}
