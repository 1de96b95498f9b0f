using UnityEngine;

/// <summary>
/// Plane base; Manager records here which way the player last browsed ("Next" or "Previous").
/// </summary>
public class Shipbase : MonoBehaviour
{
    public static string NextOrPrevious;
}
