/*
 * Backs the confirmation popup that Manager opens: callers set the static amount, message, type
 * and key, then activate the object. Update copies message and amount into the UI every frame, so
 * values written after activation still show. YES charges and applies the purchase by type, NO
 * discards it, and both clear the shared fields and hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Notify : MonoBehaviour
{
    public static float amount;
    public static string TxtMessage;
    public static string transactionType;
    /// <summary>
    /// PlayerPrefs key set to 1 by "Color" and "Buy" purchases: either a colour name or a
    /// "PlaneBuy" key.
    /// </summary>
    public static string Color;
    public const string HPTransaction = "HP";
    public const string GUNTransaction = "GUN";
    public const string MISSILETransaction = "MISSILE";
    public const string SPDTransaction = "SPD";

    public Text MessageUI;
    public Text Coin;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        MessageUI.text = TxtMessage;
        Coin.text = amount.ToString();
    }

    public void YES()
    {
        // Upgrade cases add a fixed step to the stat key, while "Color" and "Buy" mark Color's key
        // as owned. An unknown type matches nothing, so no coins move and the popup stays up.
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
            case "Color":
                Deduct(amount);
                PlayerPrefs.SetInt(Color, 1);
                Clear();
                gameObject.SetActive(false);
                break;
            case "Buy":
                Deduct(amount);
                PlayerPrefs.SetInt(Color, 1);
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
    /// Clearing the type too means a second YES with nothing set matches no case and charges
    /// nothing.
    /// </summary>
    private void Clear()
    {
        amount = 0;
        TxtMessage = string.Empty;
        transactionType = string.Empty;
        Color = string.Empty;
    }

    /// <summary>
    /// No balance check here; the Manager handlers compare Coins with the price before opening the
    /// popup.
    /// </summary>
    private void Deduct(float amt)
    {
        PlayerPrefs.SetFloat("Coins", PlayerPrefs.GetFloat("Coins") - amt);
    }
}
