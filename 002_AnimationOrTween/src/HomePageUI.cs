/*
 * Drives the home page menu. Awake gathers the objects tagged MenuButton, hooks ButtonClick to
 * each and sets all their colors to white, with Play highlighted first. A click plays that
 * button's MenuBtnAnim, shows only its bg child and sets GameConfig.currentMode from the button's
 * name. Start removes the AdMob banner.
 */
using UnityEngine;

public class HomePageUI : MonoBehaviour {

    private GameObject[] menuObject;
    private UIButton[] menuButton;
    /// <summary>
    /// This is the tint ButtonColor gives to every button other than the selected one.
    /// </summary>
    private Color buttonUnPoint;//定义未点击Button颜色

	// Use this for initialization
	void Awake () {
        ButtonInit();
	}

    void Start()
    {   //关闭nBanner广告 
        AdMobInterface.RemoveBanner();
    }
	// Update is called once per frame
	void Update () {
	}

    //按钮的点击事件
    void ButtonClick(GameObject button)
    {
        // While currentMode is Store, a click returns before any highlight or mode change.
        if (GameConfig.currentMode == SceneMode.Store)
            return;

        ButtonBgEnable(button.name);
        button.transform.FindChild("Background").GetComponent<Animation>().Play("MenuBtnAnim");
        // Names are matched exactly; a name with no case still gets the highlight and animation
        // but leaves currentMode unchanged.
        switch (button.name)
        {
            case "Motor":
                GameConfig.currentMode = SceneMode.MotoConfig;
                break;
            case "Staticts":
                GameConfig.currentMode = SceneMode.Statistics;

                break;
            case "Deposit":
                GameConfig.currentMode = SceneMode.Store;
                break;
            case "Play":
                GameConfig.currentMode = SceneMode.MainMenu;
                break;
            case "Player":
                GameConfig.currentMode = SceneMode.PersonConfig;
                break;
            case "Setting":
                GameConfig.currentMode = SceneMode.Setting;
                break;
            case "Quest":
                GameConfig.currentMode = SceneMode.Quest;
                break;
            case "Challenge":
                GameConfig.currentMode = SceneMode.Challenge;
                break;
            default:
                break;
        }
    }

    //Button的初始化方法
    void ButtonInit()
    {
         //查找标签为MenuButton的对象
        menuObject = GameObject.FindGameObjectsWithTag("MenuButton");
        // Buttons are collected by tag once in Awake, so menu buttons that are inactive at that
        // time or created later get no click handler.
        int barCount = menuObject.Length;
        //咋瞎设的选择菜单数组
        menuButton = new UIButton[barCount];
        //初始化每个菜单数组
        for (int i = 0; i < barCount; i++)
        {
            //得到菜单数组中的菜单对象
            menuButton[i] = menuObject[i].GetComponent<UIButton>();
            //给菜单绑定点击的回调函数
            UIEventListener.Get(menuObject[i]).onClick = ButtonClick;

            // Play starts as the selected button, with the same animation and bg that a click on
            // it would give.
            if (menuObject[i].name.Equals("Play"))
            {
                menuObject[i].transform.FindChild("Background").GetComponent<Animation>().Play("MenuBtnAnim");
                menuObject[i].transform.FindChild("bg").gameObject.SetActive(true);
            }
            // All four color states are white, so hovering or pressing does not tint the buttons;
            // the bg child shows which one is selected instead.
            menuObject[i].GetComponent<UIButton>().tweenTarget.GetComponent<UIWidget>().color = Color.white;
            menuObject[i].GetComponent<UIButton>().defaultColor = Color.white;
            menuObject[i].GetComponent<UIButton>().hover = Color.white;
            menuObject[i].GetComponent<UIButton>().pressed = Color.white;
        }
    }

    void ButtonColor(string buttonName)
    {
        foreach (UIButton Button in menuButton)
        {
            if (Button.name == buttonName)
            {
                Button.defaultColor = Color.white;
                // The named button tweens to white over 0.25 seconds and the others tween to
                // buttonUnPoint; defaultColor and hover are set too, so the tint stays after the
                // tween ends.
                TweenColor.Begin(Button.gameObject, 0.25f, Color.white);
                Button.hover = Color.white;
             
            }
            else
            {
                Button.defaultColor = buttonUnPoint;
                TweenColor.Begin(Button.gameObject, 0.25f, buttonUnPoint);
                Button.hover = buttonUnPoint;
                
            }
        }
    }

    void ButtonBgEnable(string buttonName)
    {
        foreach (GameObject Button in menuObject)
        {
            if (Button.name == buttonName)
            {
                // Only the clicked button shows its bg, so every menu button needs a child named
                // bg.
                Button.transform.FindChild("bg").gameObject.SetActive(true);
            }
            else
            {
                Button.transform.FindChild("bg").gameObject.SetActive(false);

            }
        }
    }
}
