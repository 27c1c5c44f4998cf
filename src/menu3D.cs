using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.IO;



public class menu3D : MonoBehaviour
{
    public GameObject GameOver;
    public admobBox admobBoxCompanent;

    public GameObject ContinueOBJ;
    public mapArray3D mapArray;
    public GameObject TrainingFinishBottom;
    public AudioSource bdLoop;

    public  GameObject continuePanel;


    public void TrainingFinish()
    {
        TrainingFinishBottom.SetActive(true);

    }
    public void loadScen(int id)
    {

        if (!PlayerPrefs.HasKey("rules") && id == 2)
        {
            id = 1;
        }
        PlayerPrefs.DeleteKey("ThisGameCountBouns");

        saveXML thisSaveXML = new saveXML();
     
        if (File.Exists(thisSaveXML.getPath()  + "/cubeSave.xml"))
        {
           File.Delete(thisSaveXML.getPath()  + "/cubeSave.xml");

        }
        if (File.Exists(thisSaveXML.getPath()  + "/Save.xml"))
        {
           File.Delete(thisSaveXML.getPath()  + "/Save.xml");
        }

        Application.LoadLevel(id);
    }

    public void UserOptToWatchAdCristal()
    {
        admobBoxCompanent.UserOptToWatchAdCristal();
        admobBoxCompanent.plussCristal = true;




    }


    public void onclickContinue()

    {
       
          
        if(mapArray.RewardBanerCristalCount < 1 )
        {
            admobBoxCompanent.UserOptToWatchAd();
          
        }
        else
        {

             
            mapArray.ContinueCristal();

        }

        ContinueOBJ.SetActive(false);
   
}
    public void removeBanerTop()
    {
    

    }

    public void soundVal(float soundVale)
    {
       
        bdLoop.volume = soundVale;
       
        PlayerPrefs.SetFloat("soundVale", soundVale);

    }



    public void openMenu(GameObject menu)
    {
        menu.SetActive(true);
    }

   public void ReverVideoCristal()
    {
        
    }
    public void ReverVideo()
    {
        continuePanel.SetActive(false);
      
    }

    public void StartPlainGameOver()
    {
    }

    public void StartGameover()
    {
        mapArray.GameOver.SetActive(true);
        Destroy(continuePanel);
    }


    public void openMenuGameover()
    {
        int countGame = PlayerPrefs.GetInt("countGame", 1);
        int countStar = PlayerPrefs.GetInt("countStar", 0);
        int countSecPassed = (int)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;

        if (countGame < 3)
        {
            admobBoxCompanent.LoadAdGemeOverAd();
            GameOver.SetActive(true);
            PlayerPrefs.SetInt("countGame", countGame + 1);
        }
        else if(countGame == 3 && admobBoxCompanent.rewardBasedVideoCristal.IsLoaded())
        {
            if (countStar < 5 && !PlayerPrefs.HasKey("RateltUnixTime") )
            {
                mapArray.feedback.SetActive(true);
            }
            else if (countStar < 5 && countSecPassed - PlayerPrefs.GetInt("RateltUnixTime") >= 1209600 )
            {
                mapArray.feedback.SetActive(true);
            }
            else
            {
                admobBoxCompanent.LoadAdGemeOverAd();
                GameOver.SetActive(true);

            }
        }


        else
        {
            admobBoxCompanent.LoadAdGemeOverAd();
            GameOver.SetActive(true);


        }
    }

    public void closeMenu(GameObject menu)
    {
        menu.SetActive(false);
    }

    public void stopgame(reycastCamera3D reycastCamera)
    {
        reycastCamera.stopgame = true;
        Time.timeScale = 0;
      
    }



    public void staatgame(reycastCamera3D reycastCamera)
    {
        reycastCamera.stopgame = false;
        Time.timeScale = 1;
  

    }

    public void ExitGame()
    {
        Application.Quit();

    #if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("finishAndRemoveTask");

        }
    #endif


    }

    public void cancelMoveActive()
    {
        if (mapArray.CristalCount >= 10 && !Camera.main.GetComponent<reycastCamera3D>().deleteNodeCristal)
        {
            mapArray.CristalCount -= 10;
            PlayerPrefs.SetInt("CristalCount", mapArray.CristalCount);
            mapArray.countAlmaz.text = mapArray.CristalCount.ToString();
            if (mapArray.CristalCount == 0)
            {
                mapArray.GameObjectCristl.SetActive(false);

                mapArray.buttomRemoveNode.SetActive(false);
                mapArray.buttomDeleteNode.SetActive(false);
                mapArray.buttomRemovePublcNode.SetActive(false);

            }
            mapArray.cancelMoveActive();
        }
    }

    public void cancelMove()
    {
        if (mapArray.CristalCount >= 10 && !Camera.main.GetComponent<reycastCamera3D>().deleteNodeCristal)
        {
            mapArray.CristalCount -= 10;
            PlayerPrefs.SetInt("CristalCount", mapArray.CristalCount);
            mapArray.countAlmaz.text = mapArray.CristalCount.ToString();
            if (mapArray.CristalCount == 0)
            {
                mapArray.GameObjectCristl.SetActive(false);
                mapArray.buttomRemoveNode.SetActive(false);
                mapArray.buttomDeleteNode.SetActive(false);
                mapArray.buttomRemovePublcNode.SetActive(false);
            }
            mapArray.cancelMove();
        }
    }


    public void deleteNode(reycastCamera3D reycastCamera3D)
    {
        if (mapArray.CristalCount >= 10)
        {
            if (!reycastCamera3D.deleteNodeCristal)
            {
                for (int y = 0; y < 5; y++)
                {
                    for (int x = 0; x < 5; x++)
                    {
                        if (mapArray.Map[y, x].Rang != 0)
                        {
                            mapArray.Map[y, x].deleteObj = Instantiate(mapArray.DeleteNodeObj, new Vector3(mapArray.Map[y, x].GlobalPos.x, 2f, mapArray.Map[y, x].GlobalPos.y), Quaternion.identity);
                        }
                    }
                }
                reycastCamera3D.deleteNodeCristal = true;

                reycastCamera3D.ActiveBustBottom = gameObject;
                transform.GetComponent<Image>().color = Color.green;
                mapArray.buttomRemoveNode.SetActive(false);
                mapArray.buttomRemovePublcNode.SetActive(false);
            }
            else
            {
                reycastCamera3D.deleteNodeCristal = false;
               
                transform.GetComponent<Image>().color = Color.white;
                mapArray.buttomRemoveNode.SetActive(true);
                mapArray.buttomRemovePublcNode.SetActive(true);
                for (int y = 0; y < 5; y++)
                {
                    for (int x = 0; x < 5; x++)
                    {
                        if (mapArray.Map[y, x].Rang != 0)
                        {
                            Destroy(mapArray.Map[y, x].deleteObj);
                        }
                    }
                }
            }
      
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }





    // Update is called once per frame
    void Update()
    {

    }
  
    
}
