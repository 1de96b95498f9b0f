/*
 * Drives the main-menu hangar. It shows one plane model at a time, stores the chosen index, lock
 * state, paint, upgrade levels, coins and audio settings in PlayerPrefs, and opens or closes menu
 * panels. Purchases take two steps. The button handlers check the coin balance, write price,
 * message and type into Notify's static fields and show TransactionPoUP, or show NotEnough
 * instead. Notify.YES then charges and writes the PlayerPrefs key, and Update, which re-reads
 * PlayerPrefs every frame, reflects the result on sliders, coin text, price tag and buttons.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    #region
    public GameObject[] PlanMeshObjs;
    public GameObject PaintBox;
    public GameObject MainMenu;
    public GameObject Garrage;
    public GameObject Options;
    public GameObject Upgrade;
    public GameObject InApp;
    public GameObject TransactionPoUP;
    public GameObject NotEnough;
    public GameObject PriceTage;
    public GameObject Locker;
    public GameObject BuyButton1;
    public GameObject Play1;
    public GameObject BuyButton2;
    public GameObject Play2;
    public Slider Volume, Music;
    public Slider HP, SPD, GUN, MISSILE;
    #endregion

    public static Manager Static;

    /// <summary>
    /// Index into PlanMeshObjs of the plane on display; Start loads it from the "Player" key and
    /// the next/previous handlers wrap it within the array bounds.
    /// </summary>
    public static int PlaneIndex = 0;

    public AudioSource bg;

    /// <summary>
    /// Banner ad component; Start shows the banner and ShowGarrage hides it.
    /// </summary>
    public admobdemo ads;



    #region Main Menu System

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so on first run plane 0 is marked owned; later runs find it
        // already at 1 and leave it.
        if (PlayerPrefs.GetInt("PlaneBuy0") == 0)
        {
            PlayerPrefs.SetInt("PlaneBuy0", 1);
        }


        ads.showbanner();
        // Only the saved plane is switched on here; the other entries keep the active state the
        // scene gave them until a next/previous handler switches them all off.
        PlanMeshObjs[PlayerPrefs.GetInt("Player", 0)].SetActive(true);
        PlaneIndex = PlayerPrefs.GetInt("Player", 0);

        // Volume and music read 0 when never saved, so the sliders start at zero on first run.
        Volume.value = PlayerPrefs.GetFloat("Volume");
        Music.value = PlayerPrefs.GetFloat("Music");
    }

    public void AddCoins()
    {
        InApp.SetActive(true);
        MainMenu.SetActive(false);
    }

    /// <summary>
    /// Stores the Music slider value; bg.volume picks it up in the next Update, which reads this
    /// key every frame.
    /// </summary>
    public void SetMusic()
    {
        PlayerPrefs.SetFloat("Music", Music.value);
    }

    /// <summary>
    /// Saves the Volume slider value under "Volume", which Start reads back into the slider.
    /// </summary>
    public void SetVolume()
    {
        PlayerPrefs.SetFloat("Volume", Volume.value);
    }

    #region Upgrades
    [SerializeField]
    private Text Coins;
    /// <summary>
    /// Price of the pending upgrade, shared by the four upgrade handlers and handed on as
    /// Notify.amount.
    /// </summary>
    float amount;
    /// <summary>
    /// Health rises 100 per purchase in Notify.YES, so levels run 0, 100, 200 and on; the first
    /// step costs 50, the second 100 and every later one 300, e.g. at 200 HP the cost is 300. At
    /// 1000 or more the call does nothing.
    /// </summary>
    public void HelthIncrease()
    {
        if (PlayerPrefs.GetFloat("HP") < 1000)
        {
            if (PlayerPrefs.GetFloat("HP") == 0)
            {
                amount = 50;
            }
            else if (PlayerPrefs.GetFloat("HP") == 100)
            {
                amount = 100;
            }
            else if (PlayerPrefs.GetFloat("HP") > 100)
            {
                amount = 300;
            }

            // The balance is checked only here; Notify.YES deducts without checking again.
            if (PlayerPrefs.GetFloat("Coins") >= amount)
            {
                Notify.transactionType = Notify.HPTransaction;
                Notify.amount = amount;
                Notify.TxtMessage = "Confirm Transaction For ";
                TransactionPoUP.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Leaves the NotEnough popup for the in-app coin panel, closing the upgrade panel on the way.
    /// </summary>
    public void Yes()
    {
        NotEnough.SetActive(false);
        Upgrade.SetActive(false);
        InApp.SetActive(true);
    }

    public void No()
    {
        NotEnough.SetActive(false);
    }

    /// <summary>
    /// Speed rises 10 per purchase, so the cost is 50 at 0, 100 at 10 and 300 from 20 up; at 100 no
    /// further upgrade is offered.
    /// </summary>
    public void SpeedIncrease()
    {
        if (PlayerPrefs.GetFloat("SPD") < 100)
        {
            if (PlayerPrefs.GetFloat("SPD") == 0)
            {
                amount = 50;
            }
            else if (PlayerPrefs.GetFloat("SPD") == 10)
            {
                amount = 100;
            }
            else if (PlayerPrefs.GetFloat("SPD") > 10)
            {
                amount = 300;
            }

            if (PlayerPrefs.GetFloat("Coins") >= amount)
            {
                Notify.transactionType = Notify.SPDTransaction;
                Notify.amount = amount;
                Notify.TxtMessage = "Confirm Transaction For ";
                TransactionPoUP.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Gun rises 50 per purchase: 50 coins at 0, 100 at 50, 300 from 100 up, offered while the
    /// level is below 500.
    /// </summary>
    public void GunIncrease()
    {
        if (PlayerPrefs.GetFloat("GUN") < 500)
        {
            if (PlayerPrefs.GetFloat("GUN") == 0)
            {
                amount = 50;
            }
            else if (PlayerPrefs.GetFloat("GUN") == 50)
            {
                amount = 100;
            }
            else if (PlayerPrefs.GetFloat("GUN") > 50)
            {
                amount = 300;
            }
            if (PlayerPrefs.GetFloat("Coins") >= amount)
            {
                Notify.transactionType = Notify.GUNTransaction;
                Notify.amount = amount;
                Notify.TxtMessage = "Confirm Transaction For ";
                TransactionPoUP.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Missile rises 0.5 per purchase; multiples of 0.5 are exact in binary floating point, so the
    /// equality test with 0.5f holds after one purchase. Costs run 50, 100, then 300 until the
    /// level reaches 5.
    /// </summary>
    public void MissileIncrease()
    {
        if (PlayerPrefs.GetFloat("MISSILE") < 5)
        {
            if (PlayerPrefs.GetFloat("MISSILE") == 0)
            {
                amount = 50;
            }
            else if (PlayerPrefs.GetFloat("MISSILE") == 0.5f)
            {
                amount = 100;
            }
            else if (PlayerPrefs.GetFloat("MISSILE") > 0.5f)
            {
                amount = 300;
            }
            if (PlayerPrefs.GetFloat("Coins") >= amount)
            {
                Notify.transactionType = Notify.MISSILETransaction;
                Notify.amount = amount;
                Notify.TxtMessage = "Confirm Transaction For ";
                TransactionPoUP.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// Runs every frame to mirror PlayerPrefs into the UI, so values written by Notify.YES or by a
    /// plane switch appear without an explicit refresh.
    /// </summary>
    void Update()
    {
        // The ownership key is "PlaneBuy" plus the selected index, e.g. "PlaneBuy3"; 1 means
        // owned, which hides both buy buttons and shows both play buttons.
        if (PlayerPrefs.GetInt("PlaneBuy" + PlayerPrefs.GetInt("Player", 0)) == 1)
        {
            PriceTage.SetActive(false);
            Locker.SetActive(false);
            BuyButton1.SetActive(false);
            Play1.SetActive(true);
            BuyButton2.SetActive(false);
            Play2.SetActive(true);
        }
        else
        {
            // Price grows by 10000 per index, e.g. plane 4 costs 40000. Buy reads this field, so
            // Update must have run for the current plane before Buy is pressed.
            if (PlayerPrefs.GetInt("Player", 0) == 0)
                Price = 0;
            else if (PlayerPrefs.GetInt("Player", 0) == 1)
                Price = 10000;
            else if (PlayerPrefs.GetInt("Player", 0) == 2)
                Price = 20000;
            else if (PlayerPrefs.GetInt("Player", 0) == 3)
                Price = 30000;
            else if (PlayerPrefs.GetInt("Player", 0) == 4)
                Price = 40000;
            else if (PlayerPrefs.GetInt("Player", 0) == 5)
                Price = 50000;
            else if (PlayerPrefs.GetInt("Player", 0) == 6)
                Price = 60000;
            else if (PlayerPrefs.GetInt("Player", 0) == 7)
                Price = 70000;
            else if (PlayerPrefs.GetInt("Player", 0) == 8)
                Price = 80000;

            Pricetxt.text = Price.ToString();

            PriceTage.SetActive(true);
            Locker.SetActive(true);
            BuyButton1.SetActive(true);
            Play1.SetActive(false);
            BuyButton2.SetActive(true);
            Play2.SetActive(false);
        }

        bg.volume = PlayerPrefs.GetFloat("Music");

        // A stored paint name, written by changeColor, is loaded from Resources/Materials and
        // reapplied each frame; a missing key reads as empty and leaves the mesh's own material.
        if (PlayerPrefs.GetString("Plane" + PlayerPrefs.GetInt("Player", 0) + "Color") != string.Empty)
        {
            Transform planeTransform = PlanMeshObjs[PlayerPrefs.GetInt("Player", 0)].transform;
            Renderer renderer = planeTransform.GetComponent<Renderer>();
            Material material = Resources.Load("Materials/" + PlayerPrefs.GetString("Plane" + PlayerPrefs.GetInt("Player", 0) + "Color")) as Material;
            renderer.material = material;
        }

        // Sliders receive the raw stored levels, e.g. HP 300 rather than a fraction.
        Coins.text = PlayerPrefs.GetFloat("Coins").ToString();
        HP.value = PlayerPrefs.GetFloat("HP");
        SPD.value = PlayerPrefs.GetFloat("SPD");
        GUN.value = PlayerPrefs.GetFloat("GUN");
        MISSILE.value = PlayerPrefs.GetFloat("MISSILE");
    }

    public void Play()
    {
        // Loads the scene by its name "Game", so that scene must be listed in the build settings.
        SceneManager.LoadScene("Game");
    }

    [SerializeField]
    private Text Pricetxt;

    public Text Message;

    /// <summary>
    /// Price of the selected plane, set by Update; it keeps its last value while the selected plane
    /// is owned.
    /// </summary>
    int Price;
    /// <summary>
    /// Sends Notify a "Buy" transaction whose Color field carries the ownership key, e.g.
    /// "PlaneBuy2". Notify.YES sets that key to 1, and the next Update unlocks the plane.
    /// </summary>
    public void Buy()
    {
        if (PlayerPrefs.GetFloat("Coins") >= Price)
        {
            Notify.transactionType = "Buy";
            Notify.amount = Price;
            Notify.TxtMessage = "Confirm Transaction For ";
            Notify.Color = "PlaneBuy" + PlayerPrefs.GetInt("Player");
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
        
    }

    public void ShowGarrage()
    {
        Garrage.SetActive(true);
        MainMenu.SetActive(false);
        ads.Hidebanner1(); 
    }

    public void ShowOptions()
    {
        Options.SetActive(true);
        MainMenu.SetActive(false);
    }

    public void ShowUpgrade()
    {
        Upgrade.SetActive(true);
    }

    /// <summary>
    /// Returns to the main menu from any panel by hiding the garage, options, upgrade and in-app
    /// panels.
    /// </summary>
    public void Back()
    {
        Garrage.SetActive(false);
        Options.SetActive(false);
        Upgrade.SetActive(false);
        MainMenu.SetActive(true);
        InApp.SetActive(false);
    }

    /// <summary>
    /// Records the direction in Shipbase.NextOrPrevious and steps forward, wrapping from the last
    /// index to 0. It then deactivates every plane, activates only the chosen one and saves its
    /// index.
    /// </summary>
    public void showNextPlane()
    {
        Shipbase.NextOrPrevious = "Next";
        PlaneIndex++;

        if (PlaneIndex > PlanMeshObjs.Length - 1)
        {
            PlaneIndex = 0;
        }

        for (int i = 0; i <= PlanMeshObjs.Length - 1; i++)
        {
            PlanMeshObjs[i].SetActive(false);
        }
        
        PlanMeshObjs[PlaneIndex].SetActive(true);
        ShowPlaneInfo(PlaneIndex);

        if (PlanMeshObjs[PlaneIndex].transform.position.z <= 0.1426443f)
        {
          
        }
        
    }

    /// <summary>
    /// Mirror of showNextPlane that wraps from 0 to the last index, e.g. with 9 planes index -1
    /// becomes 8.
    /// </summary>
    public void showPreviousPlane()
    {
        Shipbase.NextOrPrevious = "Previous";
        PlaneIndex--;

        if (PlaneIndex < 0)
        {
            PlaneIndex = PlanMeshObjs.Length - 1;
        }

        for (int i = 0; i <= PlanMeshObjs.Length - 1; i++)
        {

            PlanMeshObjs[i].SetActive(false);
        }


        PlanMeshObjs[PlaneIndex].SetActive(true);

        if (PlanMeshObjs[PlaneIndex].transform.position.z <= 0.1426443f)
        {


        }

        ShowPlaneInfo(PlaneIndex);

    }
    #endregion

    #region Paint
    /// <summary>
    /// Swaps the displayed plane's material for Resources/Materials/&lt;colorName&gt; and saves the
    /// name per plane, e.g. key "Plane2Color", which Update then reapplies every frame.
    /// </summary>
    private void changeColor(String colorName)
    {
        Transform planeTransform = PlanMeshObjs[PlaneIndex].transform;
        Renderer renderer = planeTransform.GetComponent<Renderer>();
        Material material = Resources.Load("Materials/" + colorName) as Material;
        renderer.material = material;
        PlayerPrefs.SetString("Plane" + PlaneIndex + "Color", colorName);
    }

    /// <summary>
    /// Toggles the paint panel between shown and hidden.
    /// </summary>
    public void SetPaint()
    {
        if (PaintBox.activeSelf)
        {
            PaintBox.SetActive(false);            
        }
        else
        {
            PaintBox.SetActive(true);      
            
        }
    }
    #region Set Colors

    #region Set Black
    /// <summary>
    /// A paint is owned across all planes because its key is the colour name alone. An unowned
    /// colour costs 200 and opens the confirmation with type "Color". Once Notify.YES sets the key,
    /// the player presses again to apply it.
    /// </summary>
    public void SetBlack()
    {
        if (PlayerPrefs.GetInt("Black") == 1)
        {
            changeColor("Black");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Black";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion


    #region Set Green
    /// <summary>
    /// Green has no ownership check and is applied straight away.
    /// </summary>
    public void SetGreen()
    {
        changeColor("Green");
    }
    #endregion


    #region Set Blue
    public void SetBlue()
    {

        if (PlayerPrefs.GetInt("Blue") == 1)
        {
            changeColor("Blue");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Blue";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion

    #region Set Cyan
    public void SetCyan()
    {
        if (PlayerPrefs.GetInt("Cyan") == 1)
        {
            changeColor("Cyan");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Cyan";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion

    #region Set Orange
    public void SetOrange()
    {
        if (PlayerPrefs.GetInt("Orange") == 1)
        {
            changeColor("Orange");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Orange";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion

    #region Set Purple
    public void SetPurple()
    {
        if (PlayerPrefs.GetInt("Purple") == 1)
        {
            changeColor("Purple");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Purple";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion

    #region Set Red
    public void SetRed()
    {
        if (PlayerPrefs.GetInt("Red") == 1)
        {
            changeColor("Red");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Red";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion

    #region Set Yellow
    public void SetYellow()
    {
        if (PlayerPrefs.GetInt("Yellow") == 1)
        {
            changeColor("Yellow");
        }
        else if (PlayerPrefs.GetFloat("Coins") >= 200)
        {
            Notify.amount = 200;
            Notify.TxtMessage = "Confirm Transaction For";
            Notify.Color = "Yellow";
            Notify.transactionType = "Color";
            TransactionPoUP.SetActive(true);
        }
        else
        {
            NotEnough.SetActive(true);
        }
    }
    #endregion

    #endregion
    #endregion

    #region Plane Data
    /// <summary>
    /// Stores the selected index under "Player", which Start, Update and Buy read back.
    /// </summary>
    void ShowPlaneInfo(int Index)
    {
        PlayerPrefs.SetInt("Player",Index);
    }

    #endregion
}
