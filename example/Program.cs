// The start: does the engine's part for the hangar. It builds the scene in code, runs frames, routes
// clicks read from standard input to the scripts, one a line, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Hangar hangar = Hangar.Build();
hangar.Frame();
hangar.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (hangar.Click(line.Trim()))
    {
        hangar.Frame();
        hangar.Print();
    }
    else
    {
        Console.WriteLine("No such click: " + line);
    }
}

/// <summary>
/// The hangar scene as the engine would load it, with every object named after the field it fills.
/// </summary>
public class Hangar
{
    public readonly List<GameObject> Objects = new List<GameObject>();
    public readonly Dictionary<string, object> Named = new Dictionary<string, object>();
    private readonly HashSet<GameObject> started = new HashSet<GameObject>();
    public Manager Manager;
    public Notify Notify;

    private GameObject Add(string name, bool active)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        Objects.Add(gameObject);
        Named[name] = gameObject;
        return gameObject;
    }

    public static Hangar Build()
    {
        Hangar scene = new Hangar();
        GameObject manager = scene.Add("Manager", true);
        scene.Manager = manager.AddComponent<Manager>();
        scene.Named["bg"] = manager.AddComponent<AudioSource>();
        scene.Named["ads"] = manager.AddComponent<admobdemo>();
        foreach (string name in new[] { "MainMenu", "PriceTage", "Locker", "BuyButton1", "Play1", "BuyButton2", "Play2" })
            scene.Add(name, true);
        foreach (string name in new[] { "Garrage", "Options", "Upgrade", "InApp", "TransactionPoUP", "NotEnough", "PaintBox" })
            scene.Add(name, false);
        GameObject[] planes = new GameObject[9];
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i] = scene.Add("Plane" + i, false);
            planes[i].AddComponent<Renderer>();
        }
        scene.Named["PlanMeshObjs"] = planes;
        foreach (string name in new[] { "Volume", "Music", "HP", "SPD", "GUN", "MISSILE" })
            scene.Named[name] = scene.Add(name, true).AddComponent<Slider>();
        foreach (string name in new[] { "Coins", "Pricetxt", "Message", "MessageUI", "Coin" })
            scene.Named[name] = scene.Add(name, true).AddComponent<Text>();
        scene.Notify = ((GameObject)scene.Named["TransactionPoUP"]).AddComponent<Notify>();
        scene.Load(scene.Manager);
        scene.Load(scene.Notify);
        return scene;
    }

    /// <summary>
    /// Fills each public or [SerializeField] field with the scene object of that name.
    /// </summary>
    private void Load(MonoBehaviour behaviour)
    {
        foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && Named.TryGetValue(field.Name, out object value))
                field.SetValue(behaviour, value);
        }
    }

    /// <summary>
    /// Start for each active object the first time it is active, then Update.
    /// </summary>
    public void Frame()
    {
        foreach (GameObject gameObject in Objects.Where(o => o.activeSelf).ToList())
        {
            if (started.Add(gameObject))
                gameObject.SendMessage("Start");
            gameObject.SendMessage("Update");
        }
    }

    /// <summary>
    /// Manager.Method or Notify.Method presses a button wired to it; Volume=v or Music=v moves that
    /// slider and calls its handler. Returns false when the line names nothing.
    /// </summary>
    public bool Click(string line)
    {
        string[] slider = line.Split('=');
        if (slider.Length == 2 && (slider[0] == "Volume" || slider[0] == "Music")
            && float.TryParse(slider[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            ((Slider)Named[slider[0]]).value = value;
            line = "Manager.Set" + slider[0];
        }
        string[] call = line.Split('.');
        MonoBehaviour target = call[0] == "Manager" ? Manager : call[0] == "Notify" ? Notify : null;
        MethodInfo method = call.Length == 2 ? target?.GetType().GetMethod(call[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
        method?.Invoke(target, null);
        return method != null;
    }

    public void Print()
    {
        Console.WriteLine("active: " + string.Join(" ", Objects.Where(o => o.activeSelf).Select(o => o.name)));
        foreach (KeyValuePair<string, object> pair in Named)
        {
            if (pair.Value is Text text)
                Console.WriteLine(pair.Key + ": " + text.text);
            else if (pair.Value is Slider slider)
                Console.WriteLine(pair.Key + ": " + slider.value);
        }
        Console.WriteLine("bg volume: " + ((AudioSource)Named["bg"]).volume);
        foreach (GameObject plane in ((GameObject[])Named["PlanMeshObjs"]).Where(p => p.activeSelf))
            Console.WriteLine(plane.name + " material: " + plane.GetComponent<Renderer>().material?.name);
    }
}
