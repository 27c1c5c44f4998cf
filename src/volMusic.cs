/*
 * Links a volume slider to the audio: Start restores the saved volumeMusic value onto the slider,
 * and valMucic applies a new value to the loop and any assigned effect sources, then saves it.
 */
using UnityEngine;
using UnityEngine.UI;


public class volMusic : MonoBehaviour
{
    public AudioSource loopBgSound;
    public AudioSource efectsound;
    public AudioSource efectsound1;
    private Slider volMisicSlider;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("volumeMusic"))
        {
          

            transform.GetComponent<Slider>().value = PlayerPrefs.GetFloat("volumeMusic");
           

        }
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }


  public void valMucic(float vol)
    {

      
        loopBgSound.volume = vol;
        // Effect sources are optional, and null ones are skipped.
        if(efectsound != null)
        {
            efectsound.volume = vol;
        }
        if (efectsound1 != null)
        {
            efectsound1.volume = vol;
        }
       

        PlayerPrefs.SetFloat("volumeMusic", vol);
      
    }

}
