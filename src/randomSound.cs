using UnityEngine;

public class randomSound : MonoBehaviour
{
    private AudioSource loop;
    public AudioClip[] loopList = new AudioClip[12];
    // Start is called before the first frame update
    void Start()
    {



        loop = GetComponent<AudioSource>();


         // Uses the same key that volMusic.valMucic saves.
         if (PlayerPrefs.HasKey("volumeMusic"))
         {
             loop.volume = PlayerPrefs.GetFloat("volumeMusic");
        }



        // The upper bound is exclusive, giving 0 to 11, so all 12 entries of loopList must be
        // filled.
        int track = UnityEngine.Random.Range(0, 12);

        loop.clip = loopList[track];
        
        loop.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
