/*
 * Runs the home menu. It switches between the chapter list, level details, garage, rider,
 * achievement, settings, quest and challenge panels by tweening their position, rotation, color or
 * scale, and it moves the FingerConduct tutorial hint as the player goes between them. Menu
 * presses go through UIUnActive, which picks one panel and hands that choice to UIStatusChange. A
 * chapter press goes through UIActive, which either opens that chapter's levels or starts a
 * purchase whose callback records the unlock. Two flags make the garage and rider panels scroll to
 * the saved selection only on their first opening, and modeBeforeStore holds the mode to restore
 * when the store closes.
 */
using UnityEngine;

public class HomePageUIManager : MonoBehaviour {

    public GameObject detailsBG;
    public GameObject Levels;
    public GameObject points;
    public GameObject scenes;
    public GameObject motos;
    public GameObject motoAttribute;
    public GameObject topInfo;
    public GameObject bottomInfo;
    public GameObject persons;
    public GameObject suits;
    public GameObject person;
    public GameObject setting;
    public GameObject achieveBg;
    public GameObject achieveList;
    public GameObject store;
    public GameObject rateGame;
    public GameObject questBg;
    public GameObject challengeBg;
    public GameObject questList;
    public GameObject promoBtn;
    public GameObject interfaceObj;
	public GameObject Finger;
    public GameObject spree;
    public GameObject Challenge;
    public GameObject rank;
    public GameObject videoAd;

    private SceneMode modeBeforeStore;
    private bool setMotorSlide = true;
    private bool setRiderOutfitSlide = true;

    void Awake()
    {
	    // On the very first load the chapter list starts hidden. Otherwise MainUIActive may reveal
	    // the main menu, which it does only once GameConfig.firstTouch is set.
	    if(GameConfig.gameFirstLoad)
	    {
	        scenes.SetActive(false);
	    }
	    else
	    {
	        MainUIActive();
	    }  

	    // Scene status is set up first, then every chapter's lock icon is refreshed from it.
	    GameDataManger.SetInitSceneStatus();
		SetSceneLockStatus();

	    // Copies the saved bike and outfit selection into GameConfig. riderOutfitIndex is
	    // zero-based, which FindRiderOutfitIcon and the rider panel rely on.
	    GameConfig.motorbikeIndex = GameDataManger.GetMotoIndex();
	    GameConfig.riderOutfitIndex = GameDataManger.GetRiderOutfitIndex();
        setMotorSlide = true;
        setRiderOutfitSlide = true;
        FindRiderOutfitIcon();
	}

    void OnEnable()
    {
        // Replaces whatever Finger was assigned in the Inspector with the child named
        // "FingerConduct"; every hint call in this class goes through it.
        Finger = transform.FindChild("FingerConduct").gameObject;
    }

    private GameObject FindRiderOutfitIcon()
    {
        // Outfit ids are one-based and riderOutfitIndex is zero-based, so index 2 matches the icon
        // whose OutfitId is 3. The method returns null when no child of suits matches.
        foreach (Transform _ro in suits.transform) {
            if (_ro.GetComponent<OutfitStatus>().OutfitId == GameConfig.riderOutfitIndex + 1) {
                return _ro.gameObject;
            }
        }
        return null;
    }

	void Start () {
        // The rate prompt opens once the play-time counter reaches the stored threshold, which
        // CloseRateUI raises by 5 through IncRateUICounter.
        if (SceneManager.playTimeCounter >= GameDataManger.GetRateUICounter())
        {
	        OpenRateUI();			
        }

        videoAd.SetActive(true);
        rank.SetActive(false);
	    
	    // Scrolls the chapter list to the current chapter using the cell width of the motos grid.
	    // With chapter 3 and a cell width of 300, the view moves 600 units left; chapter 1 leaves
	    // it in place.
	    float scale = GameConfig.currentScene == 1 ? 0f : (GameConfig.currentScene - 1) * motos.GetComponent<UIGrid>().cellWidth;
	    scenes.transform.parent.GetComponent<UIScrollView>().MoveRelative(new Vector3(-scale, 0, 0));
	}
	
	void SetSceneLockStatus()
    {
		foreach(Transform s in scenes.transform){
		    // Chapter ids come from child names, so "Scene4" gives 4. Every child of scenes must
		    // be named this way or int.Parse throws.
		    int sceneId = int.Parse(s.gameObject.name.Replace("Scene",string.Empty));
		    bool sceneStatus=GameDataManger.IsSceneUnlocked(sceneId);
		    s.GetComponent<SceneStatusManager>().SetLockStatus(sceneStatus);
		}
	}
	
	void UIActive(GameObject scene)
    {
	    // Nothing happens unless the pressed object's UIButton is enabled. The chapter that opens
	    // or unlocks is read from GameConfig.currentScene, not from the passed object.
	    if(scene.GetComponent<UIButton>().enabled)
	    {
	        if (GameDataManger.IsSceneUnlocked(GameConfig.currentScene))
	        {
                detailsBG.SetActive(true);
                Levels.SetActive(true);
                Levels.GetComponent<LevelsUI>().InitLevelData();
	            // The map sprite is picked by chapter number, for example "event_map_3". The
	            // tweens then turn, grey and slide the map aside while the level list slides to
	            // the centre, all over 0.75 seconds.
	            detailsBG.GetComponent<UISprite>().spriteName = "event_map_" + GameConfig.currentScene.ToString();
                TweenRotation.Begin(detailsBG, 0.75f, Quaternion.Euler(0, 268.32f, 0));
                TweenColor.Begin(detailsBG, 0.75f, Color.grey);
                TweenPosition.Begin(detailsBG, 0.75f, new Vector3(-409f, -6, 0));
                TweenPosition.Begin(Levels, 0.75f, Vector3.zero);
                points.SetActive(false);
                scenes.SetActive(false);
                GameConfig.currentMode = SceneMode.LevelDetails;

                // If the chapter hint is showing, it is closed and the level-select hint shown next;
                // otherwise every hint is hidden.
                if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.SelectScene))
                {
                    Finger.GetComponent<FingerConduct>().CloseConduct((int)FingerConduct.FingerConductType.SelectScene);
                    Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.SelectLevel);
                }
                else
                {
                    Finger.GetComponent<FingerConduct>().Close();
                }
	        }
	        else{
                // The unlock type is stored on TalkingDataControl before the purchase starts.
                // UnlockItem gets the "sceneN" virtual good and a callback that records the
                // unlock, refreshes every chapter's lock icon and shows the unlock tip.
                TalkingDataControl.NowUnLockType = TalkingDataControl.UnLockType.UnLockScene;

				GameDataManger.UnlockItem(GameDataManger.GetVirtualGoodInfo("scene"+GameConfig.currentScene),delegate() {
	        		//解锁回调
	               GameDataManger.UnlockScene(GameConfig.currentScene);
					SetSceneLockStatus();
                    GameDataManger.ShowTipMessageShow(TipMsgType.UnLock);
	            	});
	        }
	    }
	}
	
	void UIUnActive(GameObject menuButton)
    {
	    // Menu presses are ignored while the mode is HomePage. Otherwise the button name picks the
	    // panel: "Play" and "DetailsPic" both open the chapter list, and any unlisted name does
	    // nothing.
	    if(GameConfig.currentMode!=SceneMode.HomePage){
	    	switch(menuButton.name)
	        {
	            case "Play" :
	            case "DetailsPic" :
	                // Arriving on the chapter list moves the hint from the chapter-button step to
	                // the choose-chapter step; if that step is not pending, any hint is closed.
	                if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.SelectSceneBtn))
                    {
                        Finger.GetComponent<FingerConduct>().CloseConduct((int)FingerConduct.FingerConductType.SelectSceneBtn);
                        Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.SelectScene);
                    }
                    else
                    {
                        Finger.GetComponent<FingerConduct>().Close();
                    }
	                // Each UIStatusChange call passes exactly one true flag, so only that panel
	                // ends up showing.
	                UIStatusChange(true, false, false, false, false, false, false);
	                break;
	            case "Motor" :
	                UIStatusChange(false, true, false, false, false, false, false);

                    // A pending buy-bike step shows its hint once the garage opens.
                    if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMoto))
                    {
                        Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.BuyMoto);
                    }
                    else
                    {
                        Finger.GetComponent<FingerConduct>().Close();
                    }
	                break;
	            case "Player":
                    ConductSet();
	                UIStatusChange(false, false, true, false, false, false, false);
	                break;
	            case "Staticts":
                    ConductSet();
	                UIStatusChange(false, false, false, true, false, false, false);
	                break;
	            case "Setting":

                    ConductSet();
	                UIStatusChange(false, false, false, false, true, false, false);
	                break;
	            case "Quest":
                    ConductSet();
	                UIStatusChange(false, false, false, false, false, true, false);
	                break;
                case "Challenge" :
                    ConductSet();
                    UIStatusChange(false, false, false, false, false, false, true);
                    break;
	        }
	    }

	}

    private void ConductSet()
    {
        // On the other tabs the hint points back to the garage button while buying a bike is
        // pending, or to the chapter button while choosing a chapter is pending.
        if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMoto))
        {
            Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.BuyMotoBtn);
        }
        else if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.SelectScene))
        {
            Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.SelectSceneBtn);
        }
        else
        {
            Finger.GetComponent<FingerConduct>().Close();
        }
    }
	
	void sceneDetailsActiveReset()
    {
	    // Undoes what UIActive did. The map snaps back to (0, 38, 0), unrotated, and fades to
	    // white; the level list returns to x = 880; both are deactivated; and points and scenes
	    // are shown again.
	    detailsBG.transform.localPosition = new Vector3(0, 38, 0);
	    detailsBG.transform.localRotation = Quaternion.Euler(0, 0, 0);
	    TweenColor.Begin(detailsBG, 0.75f, Color.white);
        Levels.transform.localPosition = new Vector3(880f, 0, 0);
        detailsBG.SetActive(false);
        Levels.SetActive(false);
	    points.SetActive(true);
	    scenes.SetActive(true);
	}

    private void MainUIActive()
    {
        // Shows the chapter list, slides the top and bottom bars in over half a second, shows the
        // promo button and calls the novice gift's ShowUI, which opens it only while the gift is
        // unclaimed.
        if (GameConfig.firstTouch)
        {
            scenes.SetActive(true);

            TweenPosition.Begin(topInfo, 0.5f, new Vector3(-312, -274.5243f ,382));
            TweenPosition.Begin(bottomInfo, 0.5f,new Vector3(-312.0511f,-274.5243f ,382.7124f));
            promoBtn.SetActive(true);
            transform.FindChild("NoviceSpree").GetComponent<NoviceSpree>().ShowUI();
        }
    }

	//主菜单与按钮对应的ui界面切换
	void UIStatusChange(bool isPlay, bool isMoto, bool isPlayer, bool isAchieve, bool isSetting, bool isQuest, bool isChallenge) {
	    
		// Level details are closed on every tab change, so no panel opens on top of a chapter map.
		sceneDetailsActiveReset ();
        
		//开始游戏
		if (isPlay)
        {
            TweenPosition.Begin(points ,0.75f, Vector3.zero);
            TweenRotation.Begin(points ,0.75f, Quaternion.Euler(0 , 0 ,0));
            TweenPosition.Begin(scenes ,0.75f, Vector3.zero);
		} else{
            // Hidden panels are moved away (points, scenes, motos, persons) or scaled to zero
            // (achievement, settings, quest, challenge) rather than deactivated. Each call tweens
            // all seven panels toward either their shown or hidden state.
            TweenPosition.Begin(points ,0.5f,new Vector3(-600 ,0 ,1200));
            TweenRotation.Begin(points ,0.5f,Quaternion.Euler(0 ,320 ,0));
            TweenPosition.Begin(scenes ,0.5f, new Vector3(0,600,0));
		}

		//摩托车
		if (isMoto) {
			TweenPosition.Begin(  motoAttribute,0.5f, Vector3.zero);
			TweenPosition.Begin(  motos, 0.5f, new Vector3(0 ,-95 ,0));
            // The flag makes the garage scroll to the selected bike only on its first opening;
            // later openings keep the list where the player left it.
            if (setMotorSlide)
            {
                setMotorSlide = false;
                int _id = 1;
                // The slot position comes from the matching child's name, so "Moto3" gives 3. If
                // no MotorStatus matches, _id stays 1.
                foreach (Transform _mt in motos.transform)
                {
                    if (_mt.GetComponent<MotorStatus>().motorId == GameConfig.motorbikeIndex)
                    {
                        _id = int.Parse(_mt.name.Replace("Moto" ,string.Empty));
                        break;
                    }
                }

                // With slot 3 and a cell width of 300, the list moves 600 units left. A
                // motorbikeIndex of 0, or no match, leaves it in place.
                float scale = GameConfig.motorbikeIndex == 0 ? 0f : (_id - 1) * motos.GetComponent<UIGrid>().cellWidth;
                motos.transform.parent.GetComponent<UIScrollView>().MoveRelative(new Vector3(-scale, 0, 0));
            }
		} else {
            TweenPosition.Begin(  motoAttribute,0.5f, new Vector3(0 ,0 , -300 ));
            TweenPosition.Begin(  motos, 0.5f, new Vector3(0 ,-700 ,0));

		}

		//玩家
		if (isPlayer) {
            TweenColor.Begin(person, 0.5f, new Color(1, 1, 1, 1));
            TweenPosition.Begin(persons, 0.5f, new Vector3(40, 223 ,0));
            // As with the garage, only the first opening moves the outfit carousel to the saved
            // outfit's icon, found through FindRiderOutfitIcon.
            if (setRiderOutfitSlide)
            {
                setRiderOutfitSlide = false;
                persons.GetComponent<PlayerTriggerMove>().Move(FindRiderOutfitIcon().transform.localPosition);
            }
		} else {
            TweenColor.Begin(person, 0.5f, new Color(1, 1, 1, 0));
            TweenPosition.Begin(persons, 0.5f, new Vector3(40 ,1500 ,0));
		}

        //成就
		if (isAchieve) {
			TweenScale.Begin( achieveBg, 0.5f, Vector3.one);
			TweenScale.Begin( achieveList, 0.5f, Vector3.one);
		} else {
            TweenScale.Begin(achieveBg, 0.5f, Vector3.zero);
            TweenScale.Begin(achieveList, 0.5f, Vector3.zero);
		}

        //设置
		if (isSetting) {
			TweenScale.Begin( setting, 0.5f, Vector3.one);
		} else {
            TweenScale.Begin(setting, 0.5f, Vector3.zero);
		}

        //任务
		if (isQuest) {
			TweenScale.Begin (questBg, 0.5f, Vector3.one);
			TweenScale.Begin (questList, 0.5f, Vector3.one);
		} else {
			TweenScale.Begin (questBg, 0.5f, Vector3.zero);
			TweenScale.Begin (questList, 0.5f, Vector3.zero);
		}

        //挑战
        if (isChallenge)
        {
            TweenScale.Begin(challengeBg, 0.5f, Vector3.one);
            TweenScale.Begin(Challenge, 0.5f, Vector3.one);

        }
        else
        {
            TweenScale.Begin(challengeBg, 0.5f, Vector3.zero);
            TweenScale.Begin(Challenge, 0.5f, Vector3.zero);

        }
    }

    void OpenStore()
    {
        // The earlier mode is kept unless the store is already open, so a second OpenStore cannot
        // overwrite it with Store. CloseStore puts that mode back.
        if (GameConfig.currentMode != SceneMode.Store) modeBeforeStore = GameConfig.currentMode;
        TweenScale.Begin(store, 0.1f, Vector3.one);
    }

    void CloseStore()
    {
        GameConfig.currentMode = modeBeforeStore;
        TweenScale.Begin(store, 0.1f, Vector3.zero);
    }

    public void OpenRateUI()
    {
        // Turns on the bonus prompt, then scales the rating panel up to full size over 0.3 seconds
        // with iTween.
        rateGame.GetComponent<RateGame>().SetBonusPrompt(true);
        iTween.ScaleTo(rateGame, Vector3.one, 0.3f);
    }

    private void CloseRateUI()
    {
        iTween.ScaleTo(rateGame, Vector3.zero, 0.3f);

        // Adds 5 to the stored counter that Start compares with SceneManager.playTimeCounter.
        GameDataManger.IncRateUICounter(5);
    }

    public void ClickChallenge()
    {
        // A throwaway object named "Challenge" stands in for the menu button UIUnActive expects.
        // It is destroyed afterwards.
        GameObject _gameObj = new GameObject();
        _gameObj.name = "Challenge";

        GameConfig.currentMode = SceneMode.Challenge;
        UIUnActive(_gameObj);
        Destroy(_gameObj);
    }
}
