// Stand-in for the ad plug-in's admobdemo component, an ad service that can't be had here: it shows
// no ads and prints one line for each banner call.
using System;
using UnityEngine;

public class admobdemo : MonoBehaviour
{
    public void showbanner()
    {
        Console.WriteLine("Banner shown");
    }

    public void Hidebanner1()
    {
        Console.WriteLine("Banner hidden");
    }
}
