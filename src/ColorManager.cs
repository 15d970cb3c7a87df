/*
 * Runs a color shop panel for the car in CameraManager.SelectedCarReference. ChangeColor stores
 * the chosen index in SELECTEDCOLORNUM and previews it on the car. Update then redraws the price,
 * highlights the saved swatch and picks which of the Buy and Use buttons to show. BuyColor charges
 * through UserInterface.Buy; on success it records the color as bought and equips it, and on
 * failure it flashes the PlayerMoney animator for 0.2 seconds. ChangeBlocked equips the selected
 * color without a purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ColorManager : MonoBehaviour {
    Text PriceText;
    Image BuyButton;
    Text BuyButtonText;
    Image UseButton;
    Text UseButtonText;
    int SELECTEDCOLORNUM;
    /// <summary>
    /// Indexed by color number, so it needs an entry for every index ChangeColor can receive. Index
    /// 0 is also the default selection.
    /// </summary>
    public List<float> Prices = new List<float>();

    void Start () {
        PriceText = GameObject.Find("ColorMoneyText").GetComponent<Text>();
        BuyButton = GameObject.Find("ColorBuyBtn").GetComponent<Image>();
        BuyButtonText = GameObject.Find("ColorBuyBtn").transform.GetChild(0).GetComponent<Text>();

        UseButton = GameObject.Find("UseColorBtn").GetComponent<Image>();
        UseButtonText= GameObject.Find("UseColorBtn").transform.GetChild(0).GetComponent<Text>();
    }
	void Update () {

        // Written first each frame. The branches below can overwrite it with "Owned" on the same
        // object.
        PriceText.text = "Price : " + Helper.ToMoney(Prices[SELECTEDCOLORNUM].ToString());

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.name== "Colors")
            {
                // The saved color for this car. Only the swatch at that child index gets its first
                // child's Image enabled.
                int SELECTED = UserInterface.GetColor(CameraManager.SelectedCarReference.Name);
                for (int j = 0; j < transform.GetChild(i).childCount; j++)
                {
                    if (SELECTED ==j)
                    {
                        transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Image>().enabled = false;
                    }
                }
            }
        }



        // A color that is bought but not saved shows Use, and the saved color shows neither
        // button. Any other nonzero index shows Buy, and index 0, when not saved, shows Use
        // without a purchase. For example, with color 2 saved and 3 never bought, selecting 3
        // shows Buy.
        if (UserInterface.GetBuy(CameraManager.SelectedCarReference.Name, SELECTEDCOLORNUM) && SELECTEDCOLORNUM != UserInterface.GetColor(CameraManager.SelectedCarReference.Name))
        {
            BuyButton.enabled = false;
            BuyButtonText.enabled = false;
            GameObject.Find("ColorMoneyText").GetComponent<Text>().text = "Owned";
            UseButton.enabled = true;
            UseButtonText.enabled = true;
        }
        else if(SELECTEDCOLORNUM == UserInterface.GetColor(CameraManager.SelectedCarReference.Name)){
            GameObject.Find("ColorMoneyText").GetComponent<Text>().text = "Owned";
            BuyButton.enabled = false;
            BuyButtonText.enabled = false;
            UseButton.enabled = false;
            UseButtonText.enabled = false;
        }
        else if(SELECTEDCOLORNUM!=0)
        {
            BuyButton.enabled = true;
            BuyButtonText.enabled = true;
            UseButton.enabled = false;
            UseButtonText.enabled = false;
        }
        else
        {
            BuyButton.enabled = false;
            BuyButtonText.enabled = false;
            UseButton.enabled = true;
            UseButtonText.enabled = true;
        }
    }

    public void BuyColor()
    {
        
        if (UserInterface.Buy((decimal)Prices[SELECTEDCOLORNUM]))
        {
            UserInterface.BuyColor(CameraManager.SelectedCarReference.Name, SELECTEDCOLORNUM);
            UserInterface.SetColor(CameraManager.SelectedCarReference.Name, SELECTEDCOLORNUM);
        }
        else
        {
            GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para", true);
            // Resets the animator flag after 0.2 seconds so the flash can replay on the next
            // failed purchase.
            Invoke("back",0.2f);
        }
    }
    public void back()
    {
        GameObject.Find("PlayerMoney").GetComponent<Animator>().SetBool("para", false);
    }
    public void ChangeColor(int i)
    {
        SELECTEDCOLORNUM = i;
        CameraManager.SelectedCarReference.ColorChange(i);
    }
    public void ChangeBlocked()
    {
         UserInterface.SetColor(CameraManager.SelectedCarReference.Name, SELECTEDCOLORNUM);
        CameraManager.SelectedCarReference.IsChanged();
    }
}
