/*
 * Handles the device back key (Escape) for each scene, branching on the loaded scene name. Start
 * finds and caches the scene's widgets, hiding some after caching them. On each Escape release,
 * Update uses them to close overlays and panels, toggle the quit or pause menu, or fade to another
 * scene after saving through LoadInfo. The state field records whether this script's overlay is
 * open; CloseMenu and hideQuitMenu reset it.
 */
using UnityEngine;
public class BackScrip : MonoBehaviour {
    public GameObject menu;
    public GameObject show;
    /// <summary>
    /// 0 means the overlay is closed and 1 means open. Escape either toggles the overlay or leaves
    /// the scene, depending on this value.
    /// </summary>
    public int state;
    private GameObject nenFind;
    private GameObject itemIABFind;
    private QuitView quitViewFind;
    private dfSprite nenFindDfSprite,bgSettingFind,bgInfoFind;
    private dfPanel itemIabPanelFind;
    private ButtonShowShop buttonShowShopFind;
    private AdmobControl admobControlFind;
    private Camera camera2;
    private PauseScrip pauseScriptFind;
    // Use this for initialization
    void Start () {
	    // nen and ItemIAB are cached before being deactivated, because GameObject.Find does not
	    // return inactive objects.
	    if(Application.loadedLevelName=="Menu"||Application.loadedLevelName=="Shop"||Application.loadedLevelName=="Achievement"||Application.loadedLevelName=="ShowR"){
        nenFind=GameObject.Find("nen");
        nenFindDfSprite=nenFind.GetComponent<dfSprite>();
  if(Application.loadedLevelName=="Achievement"||Application.loadedLevelName=="ShowR")
        {
        nenFind.SetActive(false);
        }
      }
      if(Application.loadedLevelName=="Menu")
      {
        quitViewFind=menu.GetComponent<QuitView>();
        bgSettingFind=GameObject.Find("Bg_setting").GetComponent<dfSprite>();
        bgInfoFind=GameObject.Find("Bg_info").GetComponent<dfSprite>();
      }
       if(Application.loadedLevelName=="Shop"||Application.loadedLevelName=="ShowR"||Application.loadedLevelName=="Achievement")
      {
         itemIABFind=GameObject.Find("ItemIAB");
        itemIabPanelFind=itemIABFind.GetComponent<dfPanel>();
        if(Application.loadedLevelName=="Achievement"||Application.loadedLevelName=="ShowR")
        {
        itemIABFind.SetActive(false);
        }
      }
       if(Application.loadedLevelName=="Shop")
      {
        buttonShowShopFind=GameObject.Find("Close").GetComponent<ButtonShowShop>();
        buttonShowShopFind.transform.parent.gameObject.SetActive(false);
      }
      // Admob is looked up in every scene, so a scene without it throws here.
      admobControlFind=GameObject.Find("Admob").GetComponent<AdmobControl>();
      if(Application.loadedLevelName=="ShowR")
      {
          camera2=GameObject.Find("Camera2").GetComponent<Camera>();
      }
      if(Application.loadedLevelName=="gameplay")
      {
          pauseScriptFind=GameObject.Find("PauseControl").GetComponent<PauseScrip>();
      }
	}
    public void CloseMenu()
    {
        state=0;
        menu.SetActive(false);
        }
        /// <summary>
        /// Same as CloseMenu, but also drops the nen overlay back to ZOrder 0.
        /// </summary>
        public void hideQuitMenu()
        {
        state=0;
        nenFindDfSprite.ZOrder=0;
        menu.SetActive(false);
        }
	// Update is called once per frame
	void Update () {
	    // GetKeyUp fires once per release, so each press makes a single transition.
	    if(Input.GetKeyUp(KeyCode.Escape))
        {
           if(Application.loadedLevelName=="Menu")
           {
               // check_view 0 is tested before the panel branches. Closing settings (1) or info
               // (2) resets it to 0, and this order keeps that same press from also opening the
               // quit menu.
               if(MenuControl.check_view==0)
               {
                if(state==0)
                {
                state=1;
                menu.SetActive(true);
                nenFindDfSprite.ZOrder=7;
                }
                else
                {
                    quitViewFind.RandomState();
                    nenFindDfSprite.ZOrder=0;
                    CloseMenu();
                }
               }
               if(MenuControl.check_view==1)
               {
                   MenuControl.check_view=0;
                   nenFindDfSprite.ZOrder=0;
                   bgSettingFind.RelativePosition=new Vector3(-572,109,0);
                   }
                       if(MenuControl.check_view==2)
               {
                   MenuControl.check_view=0;
                   nenFindDfSprite.ZOrder=0;
                   bgInfoFind.RelativePosition=new Vector3(-572,109,0);
                   }
           }
            if(Application.loadedLevelName=="Shop")
            {
                // itemIAB 1 and 2 close the IAB panel; 2 also closes the shop unless state is 1.
                // With no panel open, Escape closes the shop when hien is false. Otherwise it sets
                // NameScreen to ShowR, saves, and loads the Loading scene.
                if(ButtonShowShop.itemIAB==1)
                {
 ShopShowItem.hien=true;
                nenFindDfSprite.ZOrder=0;
                            itemIabPanelFind.ZOrder=0;
                            ButtonShowShop.itemIAB=0;
                }
                else if(ButtonShowShop.itemIAB==2)
                {
                ShopShowItem.hien=true;
                    nenFindDfSprite.ZOrder=0;
                                itemIabPanelFind.ZOrder=0;
                                if(state!=1)
                                {
                                buttonShowShopFind.Close();
                                }
                                state=0;
                                ButtonShowShop.itemIAB=0;
                }
                else if(ButtonShowShop.itemIAB==0)
                {
                if(!ShopShowItem.hien)
                    buttonShowShopFind.Close();
                    else
                    {
                    MotoState.NameScreen="ShowR";
                    AutoFade.LoadLevel("Loading",0.5f, 0.5f, Color.black);
                    LoadInfo.SaveInfo(2);
                    }


                }                  
            }
        if(Application.loadedLevelName=="ShowR")
        {
        // With state 0, the scene is saved and left for Menu. Otherwise the overlay closes, the
        // show object returns, and Camera2 gets depth 1.
        if(state==0)
        {
        LoadInfo.SaveInfo(1);
        if(MotoState.check_ads)
        {
        admobControlFind.bannerView.Hide();
        }
        AutoFade.LoadLevel("Menu",0.5f,0.5f,Color.black);
        }
        else
        {
        state=0;
        show.SetActive(true);
nenFind.SetActive(false);
itemIABFind.SetActive(false);
camera2.depth=1;
        }
        }
        if(Application.loadedLevelName=="Achievement")
        {
            // Copies the shared claim indices back before any branch, so SaveInfo(3) below runs
            // after MotoState holds them. This relies on AchievementScrip.Start having allocated
            // the array.
            for(int i=0;i<7;i++)
                {
                    MotoState.stateDistance[i]=AchievementScrip.stateDistance[i];
                }
        if(state==0)
        {
              LoadInfo.SaveInfo(3);
        // check_achievement_view 2 goes through Loading with NameScreen set to ShowR, 3 goes to
        // Shop, and 1 or any other value goes to Menu. In each case the ad banner is hidden first
        // when check_ads is set.
        if(MotoState.check_achievement_view==2)
        {
        
        MotoState.NameScreen="ShowR";
        if(MotoState.check_ads)
        {
        admobControlFind.bannerView.Hide();
        }
        AutoFade.LoadLevel("Loading",0.5f,0.5f,Color.black);
        }
        else if(MotoState.check_achievement_view==1)
        {

        if(MotoState.check_ads)
        {
        admobControlFind.bannerView.Hide();
        }
        AutoFade.LoadLevel("Menu",0.5f,0.5f,Color.black);
        }
        else if(MotoState.check_achievement_view==3)
        {

        if(MotoState.check_ads)
        {
        admobControlFind.bannerView.Hide();
        }
        AutoFade.LoadLevel("Shop",0.5f,0.5f,Color.black);

        }
        else
        {

        if(MotoState.check_ads)
        {
        admobControlFind.bannerView.Hide();
        }
        AutoFade.LoadLevel("Menu",0.5f,0.5f,Color.black);
        
        }
        }
        else
        {
        state=0;
        nenFind.SetActive(false);
        itemIABFind.SetActive(false);
        }
        }
        

if(Application.loadedLevelName=="gameplay")
{
        // Toggles pause only during GAME_PLAY and not on first play, using timeScale 0 to mark
        // paused. The else-if keeps the resume branch from undoing a pause in the same press.
        if(Time.timeScale!=0 && GameOverScrip.state==GameOverScrip.GAME_PLAY && MotoState.checkFirstPlay==false)
        {
            pauseScriptFind.state=1;
            show.SetActive(false);
            menu.SetActive(true);
            Time.timeScale=0;
        }
        else if(Time.timeScale==0 && GameOverScrip.state==GameOverScrip.GAME_PLAY && MotoState.checkFirstPlay==false)
            {
            pauseScriptFind.state=0;
            menu.SetActive(false);
            show.SetActive(true);
            Time.timeScale=1;
        }



}
        }
	}
}
