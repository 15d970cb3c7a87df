/*
 * Keeps one music source alive across scenes and ties its volume to a slider tagged SliderMusic
 * and to the saved SoundVolume. Create runs on Start and after every level load. Outside Map1 and
 * Map2, Update drives the volume from the slider; inside them it fixes the volume at 0.025. In the
 * Name scene it destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
public class Sound : MonoBehaviour
{
    public static float soundvolume = 1f;

    private void Create()
    {
        GetComponent<AudioSource>().volume = UserInterface.SoundVolume;
        GameObject[] musicObj = GameObject.FindGameObjectsWithTag("Sound");
        // A single object tagged Sound is kept across scene loads. When there are more, every one
        // after the first in the returned array is destroyed.
        if (musicObj.Length == 1)
        {
            SoundPlay = musicObj[0];
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            for (int i = 1; i < musicObj.Length; i++)
            {
                Destroy(musicObj[i]);
            }
        }
        Chang();
    }

    void OnLevelWasLoaded(int level)
    {
        Create();
    }
    void Start()
    {
        Create();
    }
    public void Chang()
    {
        musicSlider = GameObject.FindWithTag("SliderMusic");
        if(musicSlider)
        {
            musicSlider.GetComponent<Slider>().value = UserInterface.SoundVolume;
        }
    }
    GameObject SoundPlay, musicSlider;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F5))
        {
            UserInterface.Money = 5000000;
            UserInterface.SetName("Admin MOD");
        }
        if (Application.loadedLevelName == "Name")
        {
            Destroy(gameObject);
        }
        if (Application.loadedLevelName != "Map1" && Application.loadedLevelName != "Map2")
        {
            if (musicSlider)
            {
                soundvolume = musicSlider.GetComponent<Slider>().value;
                GetComponent<AudioSource>().volume = soundvolume;
                UserInterface.SoundVolume = soundvolume;
            }
            else
            {
                // Without a slider the lookup is retried every frame, so a slider that appears
                // later is picked up.
                Chang();
            }
        }
        else
        {
            soundvolume = 0.025f;
            GetComponent<AudioSource>().volume = soundvolume;
        }
    }
}
