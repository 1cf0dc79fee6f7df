/*
 * Shop screen selling magazines for the seven weapon slots of the "FPSController" object. Open
 * copies its money and magazine counts, and Buy spends money and writes the new counts back to
 * WeaponController and PlayerController. SaveShopPrefs stores the counts per location and
 * refreshes the player's HUD. Every array is indexed by slot 0 to 6 and needs seven entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Shop : MonoBehaviour
{
    public string[] weaponName;
    public Image[] btnImg;
    public Text[] btnTxt;
    public Text[] btnTxt1;
    public Text[] btnTxt2;
    public int[] mags;
    public int[] price;
    /// <summary>
    /// A copy of PlayerController.money taken by Open; Buy lowers it and writes it back.
    /// </summary>
    public int money;


    public void Open()
    {

        WeaponController wc = GameObject.Find("FPSController").GetComponent<WeaponController>();

        money = GameObject.Find("FPSController").GetComponent<PlayerController>().money;

        mags[0] = wc.weapons[0].bulletsMag;
        mags[1] = wc.weapons[1].bulletsMag;
        mags[2] = wc.weapons[2].bulletsMag;
        mags[3] = wc.weapons[3].bulletsMag;
        mags[4] = wc.weapons[4].bulletsMag;
        mags[5] = wc.weapons[5].bulletsMag;
        mags[6] = wc.weapons[6].bulletsMag;
        

        UpdateBtn(0);
        UpdateBtn(1);
        UpdateBtn(2);
        UpdateBtn(3);
        UpdateBtn(4);
        UpdateBtn(5);
        UpdateBtn(6);

    }

    /// <summary>
    /// Missing keys read as 0; each key joins the slot number and the location, so location 2 gives
    /// "w12" for the first slot.
    /// </summary>
    public void GetShopPrefs()
    {
        int l = PlayerPrefs.GetInt("Location", 0);

        mags[0] = PlayerPrefs.GetInt("w1" + l);
        mags[1] = PlayerPrefs.GetInt("w2" + l);
        mags[2] = PlayerPrefs.GetInt("w3" + l);
        mags[3] = PlayerPrefs.GetInt("w4" + l);
        mags[4] = PlayerPrefs.GetInt("w5" + l);
        mags[5] = PlayerPrefs.GetInt("w6" + l);
        mags[6] = PlayerPrefs.GetInt("w7" + l);
        
    }

    public void SaveShopPrefs()
    {

        int l = PlayerPrefs.GetInt("Location", 0);

        PlayerPrefs.SetInt("w1" + l, mags[0]);
        PlayerPrefs.SetInt("w2" + l, mags[1]);
        PlayerPrefs.SetInt("w3" + l, mags[2]);
        PlayerPrefs.SetInt("w4" + l, mags[3]);
        PlayerPrefs.SetInt("w5" + l, mags[4]);
        PlayerPrefs.SetInt("w6" + l, mags[5]);
        PlayerPrefs.SetInt("w7" + l, mags[6]);


        WeaponController wc = GameObject.Find("FPSController").GetComponent<WeaponController>();
        for (int i = 0; i < 7; i++)
        {
            // After saving, each weapon with an empty magazine is reloaded at once.
            if (wc.weapons[i].bulletsInMag == 0 && wc.weapons[i])
            {
                wc.weapons[i].WeaponRechargeNow();
            }
        }


        GameObject.Find("FPSController").GetComponent<PlayerController>().StartCoroutine("UpdateWGUIALL");

        GameObject.Find("FPSController").GetComponent<PlayerController>().UpdateScore();
    }

    public void Buy(int id )
    {

        // A purchase needs money at least equal to the price; otherwise nothing changes.
        if (money >= price[id] )
        {
            

            WeaponController wc = GameObject.Find("FPSController").GetComponent<WeaponController>();

            // Buying also refills the loaded magazine to full.
            if (wc.weapons[id].bulletsInMag < wc.weapons[id].bulletsMagSize)
            {
                wc.weapons[id].bulletsInMag = wc.weapons[id].bulletsMagSize;
            }

            mags[id]++;
            money -= price[id];

            GameObject.Find("FPSController").GetComponent<PlayerController>().money = money;

            // The weapon's new magazine count is assigned below this call, so its label shows the
            // new count at PlayerController's next twentieth-frame refresh.
            GameObject.Find("FPSController").GetComponent<PlayerController>().UpdateWGUI();

            for (int i = 0; i < 7; i++) UpdateBtn(i);

            wc.weapons[id].bulletsMag = mags[id];
            wc.weapons[id].canFire = true;

        }

    }



    /// <summary>
    /// Sets the slot's name, shows its magazine count, and tints both name labels white when the
    /// item is affordable and dull red when it is not.
    /// </summary>
    void UpdateBtn(int id)
    {
        btnTxt[id].text = weaponName[id];
        btnTxt1[id].text = weaponName[id];
        btnTxt2[id].text = mags[id].ToString();

        if (money >= price[id])
        {
            btnTxt[id].color = new Color( 1, 1, 1);
            btnTxt1[id].color = new Color(1, 1, 1);

        }
        else
        {
            btnTxt[id].color = new Color(0.75f, 0.25f, 0.25f);
            btnTxt1[id].color = new Color(0.75f, 0.25f, 0.25f);
        }
    }

 

   
}
