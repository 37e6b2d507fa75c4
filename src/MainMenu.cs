/*
 * Drives the menu scene: public button handlers switch between the main, level, showroom,
 * criminal, loading and quit panels, and a showroom spawns one of four car prefabs at a spawn
 * point. Choices reach the gameplay scene through static fields and saved keys: current_lvl and
 * totalEnemy from the level buttons, count saved as MyCar, and crCount for the criminal. Coins,
 * unlocked cars, the reached level and the sound setting are all PlayerPrefs keys, read in Start
 * and, for coins, shown again every frame. Picking a level shows the loading panel and loads the
 * next scene after a short yield loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {



    public GameObject levelUnlockBtn;
    public GameObject CarUnlockBtn;

    public GameObject pnl_mainPnal, pnl_CarShowPnal,pnl_CriminalPanal,pnl_lvlPanal,pnl_loadingPanal,btnContainer,pnl_Quit;
    /// <summary>
    /// Static so the values outlive the scene load. The timer uses current_lvl for 250 − 10·level
    /// seconds, and traffic damage uses it too. collisionManager copies totalEnemy in its Start as
    /// the number of arrests needed, so it must be set before the level loads.
    /// </summary>
    public static int current_lvl,totalEnemy;
    public Button sound;
    public Sprite soundOn, soundOff;
	//showRoom options
	public GameObject ShowRoom,Car1,Car2,Car3,Car4,nextBtn,prevBtn,currentCar,carLock2,carLock3,carLock4,BuyBtn,SelectBtn,noCoins,networkErrorPnal;
    public GameObject LevelUnlockPanel, CarUnlockPanel;
    public GameObject criminal1,criminal2,criminal3,crNext,crPrev,crimSelection; // criminal selection
	public Transform carInstatiatePos; //car Instatiate Position
    public Text TotalCoins;
    public static MainMenu instance;
    /// <summary>
    /// Index 0–3 of the car shown. Start restores it from MyCar and CarSelect saves it back.
    /// camControl uses it to choose which entry of its cars array to activate.
    /// </summary>
    public static int count;
    /// <summary>
    /// Index 0–2 of the chosen criminal, reset to 0 on each Start of this menu. camControl reads it
    /// to pick the thief model, the thief picture and the thief car's top speed.
    /// </summary>
    public static int crCount;

    void Start () {
        // A car4 value of 1 means the last car is owned, so the car unlock button is hidden. A
        // saved lvl of 9 likewise hides the level unlock button.
        if (PlayerPrefs.GetInt("car4") == 1) {
            CarUnlockBtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("lvl") == 9) {
            levelUnlockBtn.SetActive(false);
        }

			count = PlayerPrefs.GetInt ("MyCar");
			instance = this; 
			crCount = 0;
			
			// A sound value of 0, which is also what an unset key returns, means sound on.
			// switchSound flips the value between 0 and 1.
			if(PlayerPrefs.GetInt("sound")==0){
        	 AudioListener.pause = false;
			sound.GetComponent<Image>().sprite = soundOn; 
        }	
        else
        {
             AudioListener.pause = true;
            sound.GetComponent<Image>().sprite = soundOff;
       }

       // UIManager.fnc_next sets isNext before loading this scene, so the menu opens straight on
       // the level panel. UIManager's own Start clears the flag again.
       if(UIManager.isNext){
		pnl_mainPnal.SetActive(false);
		pnl_lvlPanal.SetActive(true);
	}

	// The loop is inclusive: with a saved lvl of 2, buttons 0, 1 and 2 become interactable.
	// btnContainer needs at least lvl+1 children, each with a Button.
	for(int i=0; i<=PlayerPrefs.GetInt("lvl",0); i++) {
	  btnContainer.transform.GetChild(i).GetComponent<Button>().interactable = true;
	}

       StartCoroutine("secondbannerz");
	  AdsManager.Instance.ShowSmartBannerAtTop ();


		}


        IEnumerator secondbannerz()
    {
        int frame = 0;
        while (frame <= 30)
        {
            yield return new WaitForSeconds(0f);
            frame++;
        }
    }


    void Update ()
    {
        // Refreshed every frame so that changes from CarBuy, reward or other scenes show at once.
        // CarBuy parses this text back as the balance.
        TotalCoins.text = PlayerPrefs.GetInt("coins").ToString();
    }

    public void ShowRewrdedVideo()
    {
        Application.LoadLevel("InAppScene");
    }
    

//	MainMenu options

	public void fnc_Play(){
		pnl_mainPnal.SetActive(false);
		pnl_lvlPanal.SetActive(true);
	}
	//level selection
	public void fnc_lvlSlection(int i){
		// Stored statically for the gameplay scene. The interstitial request and the delayed load
		// coroutine start together.
		current_lvl = i;
        pnl_loadingPanal.SetActive(true);

        AdsManager.Instance.ShowInterstitial();
        StartCoroutine("nextlvlLoaded");
	}

    /// <summary>
    /// Yields 41 times with zero-second waits, each resuming on a later frame, so the loading panel
    /// and ad get a moment to show. It then loads the scene whose build index follows this one.
    /// </summary>
    IEnumerator nextlvlLoaded()
    {

        int frame = 0;
        while (frame <= 40)
        {
            yield return new WaitForSeconds(0f);
            frame++;
        }

        Application.LoadLevel(Application.loadedLevel + 1);
        AdsManager.Instance.HideBanner();
    }

    public void UnlockPanel() {
        LevelUnlockPanel.SetActive(true);
    }
    public void YesUnlock() {
        Application.LoadLevel("InAppScene");
    }
    public void NoUnlockPanel() {
        LevelUnlockPanel.SetActive(false);
    }

    public void UnlockCarpanel() {
        CarUnlockPanel.SetActive(true);
    }
    public void YesCarUnlock() {
        Application.LoadLevel("InAppScene");
    }
    public void NocarUnLock() {
        CarUnlockPanel.SetActive(false);
    }
    //Total enemy

    public void total_enemy(int i)
    {
        totalEnemy=i;
    }

    public void RemoveAds()
    {
        Application.LoadLevel("InAppScene");
    }

    //ShowRoom

    public void Showroom()
    {
        pnl_mainPnal.SetActive(false);
        pnl_CarShowPnal.SetActive(true);
        nextBtn.SetActive(true);
        ShowRoom.SetActive(true);
        // Previous is hidden on the first car. showCar turns it back on for index 1 and hides Next
        // on index 3.
        prevBtn.SetActive(count > 0);
        showCar();
    }
    public void showCar()
    {
        // The lock overlays and buy/select buttons are set before the model is swapped. Each
        // branch destroys the old instance first, so only one car model stands at the spawn point.
        carLockCheck();
        if (count == 0) {
            Destroy(currentCar);
            currentCar = Instantiate(Car1, carInstatiatePos.position, carInstatiatePos.rotation) as GameObject;
        } else if (count == 1) {
            Destroy(currentCar);
            currentCar = Instantiate(Car2, carInstatiatePos.position, carInstatiatePos.rotation) as GameObject;
            prevBtn.SetActive(true);
        } else if (count == 2) {
              Debug.Log("cout 2");            
              Destroy(currentCar);
               currentCar = Instantiate(Car3, carInstatiatePos.position, carInstatiatePos.rotation) as GameObject;
		}
		else if(count==3){
            Debug.Log("cout 3");
            Destroy(currentCar);
            currentCar = Instantiate(Car4, carInstatiatePos.position, carInstatiatePos.rotation) as GameObject;
            nextBtn.SetActive(false);
		}

    }
    /*this method checks the car is locked*/
    void carLockCheck()
    {
        // At most one lock overlay shows: the one for the current index, and only when that car's
        // key is not 1. Car 0 has no key and is always selectable.
        if (count == 0) {
            carLock2.SetActive(false);
            carLock3.SetActive(false);
            carLock4.SetActive(false);
            BuyBtn.SetActive(false);
            SelectBtn.SetActive(true);
        } else if (count == 1) {
            if (PlayerPrefs.GetInt("car2") == 1) {
                carLock2.SetActive(false);
                carLock3.SetActive(false);
                carLock4.SetActive(false);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);
            } else {
                carLock2.SetActive(true);
                carLock3.SetActive(false);
                carLock4.SetActive(false);
                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);
            }
        } else if (count == 2) {
            if (PlayerPrefs.GetInt("car3") == 1) {
                carLock2.SetActive(false);
                carLock3.SetActive(false);
                carLock4.SetActive(false);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);
            } else {
                carLock2.SetActive(false);
                carLock3.SetActive(true);
                carLock4.SetActive(false);
                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);
            }
        } else if (count == 3) {
            if (PlayerPrefs.GetInt("car4") == 1) {
                carLock2.SetActive(false);
                carLock3.SetActive(false);
                carLock4.SetActive(false);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);
            } else {
                carLock2.SetActive(false);
                carLock3.SetActive(false);
                carLock4.SetActive(true);
                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);
            }
        } 
    }
    public void CarBuy()
    {
        // The balance comes from the label that Update fills from the coins key, so it matches the
        // saved value as of the last frame.
        int shownCoins = int.Parse(TotalCoins.text);
        networkErrorPnal.SetActive(false);
        // Prices by index are 3500, 5500 and 7500. Example: with 4000 coins on index 1, 500 coins
        // remain and car2 is saved as 1; with 3000 coins the noCoins panel opens instead.
        if (count == 1 && shownCoins >= 3500) {
            carLock2.SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 3500);
            PlayerPrefs.SetInt("car2", 1);
            BuyBtn.SetActive(false);
            SelectBtn.SetActive(true);
            print("Unlock on 3500 coins");
        
        } else if (count == 2 && shownCoins >= 5500) {
            carLock3.SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 5500);
            PlayerPrefs.SetInt("car3", 1);
            BuyBtn.SetActive(false);
            SelectBtn.SetActive(true);
            print("Unlock on 5500 coins");

        } else if (count == 3 && shownCoins >= 7500) {
            carLock4.SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 7500);
            BuyBtn.SetActive(false);
            SelectBtn.SetActive(true);
            PlayerPrefs.SetInt("car4", 1);
            print("Unlock on 7500 coins");
        }else {
            noCoins.SetActive(true);
        }
    }
    public void OK()
    {
        noCoins.SetActive(false);
    }
	public void CarSelect(){
		pnl_CarShowPnal.SetActive(false);
		pnl_CriminalPanal.SetActive(true);
		ShowRoom.SetActive(false);
		crimSelection.SetActive(true);
        Destroy(currentCar);
        // The pick persists as MyCar, so both the next Start of this menu and camControl's Awake
        // see it.
        PlayerPrefs.SetInt("MyCar",count);
	}
	public void NextCar()
	{
        noCoins.SetActive(false);
        networkErrorPnal.SetActive(false);
         count++;

		// Example: stepping from index 2 to 3 falls into the else branch and hides Next, since 3
		// is the last car.
		if(count>=0 && count<=2){
			Debug.Log("back");
			nextBtn.SetActive(true);
			prevBtn.SetActive(true);
		} else {
			nextBtn.SetActive(false);
			prevBtn.SetActive(true);
		}

		showCar();
	}

	public void PrevCar()
	{
        networkErrorPnal.SetActive(false);
        noCoins.SetActive(false);
         count--;

		// Stepping from 1 to 0 falls into the else branch and hides Previous. Any index from 1 to
		// 3 keeps both buttons.
		if(count>=1 && count<=3){
			Debug.Log("back");
			prevBtn.SetActive(true);
			nextBtn.SetActive(true);
		} else {
			 prevBtn.SetActive(false);
			nextBtn.SetActive(true);
		}

         showCar();
	}
	public void Carback1()
	{
		Destroy(currentCar);
		ShowRoom.SetActive(false);
		pnl_CarShowPnal.SetActive(false);
		pnl_mainPnal.SetActive(true);
	
		
	}
	public void ShowCriminalPanel()
	{   
		ShowRoom.SetActive(false);
		crimSelection.SetActive(true);
		// Each index shows exactly one of the three criminal objects. The arrows are hidden at the
		// ends (Prev at 0, Next at 2) and both are shown again at 1.
		if(crCount==0){
			criminal1.SetActive(true);
			criminal2.SetActive(false);
			criminal3.SetActive(false);
			crPrev.SetActive(false);
		}else if(crCount==1){
			criminal1.SetActive(false);
			criminal2.SetActive(true);
			criminal3.SetActive(false);
			crNext.SetActive(true);
			crPrev.SetActive(true);
		} else if(crCount==2){
			criminal1.SetActive(false);
			criminal2.SetActive(false);
			criminal3.SetActive(true);
			crNext.SetActive(false);
		}
	}
	
	public void criminalNxtBtn()
	{
		crCount++;
		ShowCriminalPanel();
	}
	public void criminalPreBtn()
	{
		crCount--;
		ShowCriminalPanel();
	}
	public void crSelect()
	{
		pnl_CriminalPanal.SetActive(false);
		pnl_lvlPanal.SetActive(true);
	}
	public void back()
	{
		 pnl_lvlPanal.SetActive(false);
		pnl_CriminalPanal.SetActive(true);
		crimSelection.SetActive(true);
	}

	public void switchSound(){
		// The new state is saved and applied at once through AudioListener.pause. Start and
		// UIManager's Start read it back the same way.
		if(PlayerPrefs.GetInt("sound")==0){
			PlayerPrefs.SetInt("sound",1);
			AudioListener.pause = true;
			sound.GetComponent<Image>().sprite = soundOff;
		}	
		else
		{
			PlayerPrefs.SetInt("sound",0);
             AudioListener.pause = false;
			sound.GetComponent<Image>().sprite = soundOn;
       }
	}

	public void criminalPnl_Back()
	{
		// CarSelect destroyed the model, so showCar rebuilds it for the still-current count before
		// the showroom returns.
		showCar();
		pnl_CriminalPanal.SetActive(false);
		pnl_CarShowPnal.SetActive(true);
		ShowRoom.SetActive(true);
		crimSelection.SetActive(false);
	}
    public void watchVideo()
    {
        Debug.Log("WatchVideo Function");
        AdsManager.Instance.ShowRewardedUnityAppLovin();
    }

    public void reward()
    {
        Debug.Log("reward Function");
        noCoins.SetActive(false);
        networkErrorPnal.SetActive(false);
          // Adds 500 coins on each call. The label catches up on the next Update.
          PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 500);
        
    }
    public void OkayCoins()
    {
        networkErrorPnal.SetActive(false);
        noCoins.SetActive(false);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void No()
    {
        pnl_Quit.SetActive(false);
        pnl_mainPnal.SetActive(true);
    }
    public void onQuit()
    {
        pnl_Quit.SetActive(true);
        pnl_mainPnal.SetActive(false);
    }
}
