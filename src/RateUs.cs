/*
 * Runs a five-star rating prompt. Star buttons call editEvaluation to record a score and tint the
 * stars. Ratelt or MaybeLater then hides this panel, shows the game-over panel, and saves the
 * score and a Unix-seconds timestamp to PlayerPrefs. A score of 5 also opens a store page first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Attribute that takes a type argument, but its constructor keeps nothing, so applying it only
/// marks the target.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) {}
}

public class RateUs : MonoBehaviour {



    public int Evaluation;
    public Image[] Star;
    public GameObject ButtonRatelt;
    public GameObject gameOverPanel;



    /// <summary>
    /// Stores the chosen score and reveals the rate button. Stars whose index is below the score
    /// turn gold and the rest turn white; for example, status 3 colours indices 0 to 2 gold and 3
    /// and 4 white.
    /// </summary>
    public void editEvaluation(int status)
    {
        Evaluation = status;
        ButtonRatelt.SetActive(true);
        for (int i = 0; i < Star.Length; i++)
        {
            if( i<Evaluation)
            Star[i].color = new Color32(255, 198, 39, 255);
            else
                Star[i].color = new Color32(255, 255, 255, 255);
        }

       

    }

    public void Ratelt()
    {
        // While Evaluation is 0, as before any star is picked, the button does nothing and nothing
        // is saved.
        if (Evaluation != 0)
        {
            if (Evaluation == 5) //5 звезда ставит оценку и его перекидует на магазин 
            {
                Application.OpenURL("market://details?id=com.TorlaRio.MergeAnimals");

                this.gameObject.SetActive(false);
                gameOverPanel.SetActive(true);
            }
            else
            {
                gameOverPanel.SetActive(true);

                this.gameObject.SetActive(false);
            }

            PlayerPrefs.SetInt("countStar", Evaluation);

            // Seconds since 1970 UTC, truncated to int because PlayerPrefs stores integers.
            int _unixTime = (int)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds; //Запись в playerprefs стан метки

            PlayerPrefs.SetInt("RateltUnixTime", _unixTime);
        }

    }

    public void MaybeLater()
    {

        gameOverPanel.SetActive(true);

        this.gameObject.SetActive(false);
        // Stores 0 as the score, a value Ratelt never saves, under the same timestamp key.
        PlayerPrefs.SetInt("countStar", 0);

        int _unixTime = (int)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds; //Запись в playerprefs стан метки

        PlayerPrefs.SetInt("RateltUnixTime", _unixTime);
    }

    void Start ()
    {

    }
	
	void Update ()
    {
	}
}
