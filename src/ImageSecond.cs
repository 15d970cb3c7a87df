/*
 * Swaps this object's Image between two sprites on each Change call, starting with first. A sprite
 * that matches neither is left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSecond : MonoBehaviour
{
    public Sprite first;
    public Sprite second;

	void Start ()
    {
        GetComponent<Image>().sprite = first;
	}
	
    public void Change()
    {
        if(GetComponent<Image>().sprite==first)
        {
            GetComponent<Image>().sprite = second;

        }
        else if(GetComponent<Image>().sprite==second)
        {
            GetComponent<Image>().sprite = first;

        }

    }
}
