/*
 * Confirms an upgrade purchase held in static fields. Start copies the message and price into the
 * two Text fields once, YES charges the coins and raises the matching stat, and NO dismisses. Only
 * the four upgrade types are handled; Manager writes Notify's fields, not these.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Message : MonoBehaviour
{
    public static float amount;
    public static string TxtMessage;
    public static string transactionType;
    public const string HPTransaction = "HP";
    public const string GUNTransaction = "GUN";
    public const string MISSILETransaction = "MISSILE";
    public const string SPDTransaction = "SPD";

    public Text MessageUI;
    public Text Coin;

    // Use this for initialization
    void Start()
    {
        MessageUI.text = TxtMessage;
        Coin.text = amount.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each case deducts the stored amount, then adds that stat's step (HP 100, GUN 50, MISSILE
    /// 0.5, SPD 10). An unmatched type does nothing and leaves the object active.
    /// </summary>
    public void YES()
    {
        switch (transactionType)
        {
            case HPTransaction:
                Deduct(amount);
                PlayerPrefs.SetFloat(HPTransaction, PlayerPrefs.GetFloat(HPTransaction) + 100f);
                Clear();
                gameObject.SetActive(false);
                break;
            case GUNTransaction:
                Deduct(amount);
                PlayerPrefs.SetFloat(GUNTransaction, PlayerPrefs.GetFloat(GUNTransaction) + 50);
                Clear();
                gameObject.SetActive(false);
                break;
            case MISSILETransaction:
                Deduct(amount);
                PlayerPrefs.SetFloat(MISSILETransaction, PlayerPrefs.GetFloat(MISSILETransaction) + 0.5f);
                Clear();
                gameObject.SetActive(false);
                break;
            case SPDTransaction:
                Deduct(amount);
                PlayerPrefs.SetFloat(SPDTransaction, PlayerPrefs.GetFloat(SPDTransaction) + 10f);
                Clear();
                gameObject.SetActive(false);
                break;
        }

    }

    public void NO()
    {
        Clear();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets price and text but keeps transactionType as it was.
    /// </summary>
    private void Clear()
    {
        amount = 0;
        TxtMessage = string.Empty;
    }

    private void Deduct(float amt)
    {
        PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins") - amt);
    }
}
