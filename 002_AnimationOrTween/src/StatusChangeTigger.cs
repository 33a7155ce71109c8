using UnityEngine;

public class StatusChangeTigger : MonoBehaviour
{
    public static int unlockPrice = 0;
    private GameObject[] points;
    private GameObject motoAttribute;
    private GameObject Finger;
    //设置地图选择框的默认缩放级别

    private Vector3 defaultVector = new Vector3(0.75f, 0.75f, 0.75f);

    private Color defaultColor = new Color(0.3529412f, 0.3529412f, 0.3529412f);
    private string pointOnName = "event_point_1";
    private string pointOffName = "event_point_2";

    void Awake()
    {
        points = ArraySort(GameObject.FindGameObjectsWithTag("ScenePoint"));

        motoAttribute = GameObject.FindGameObjectWithTag("MotoAttribute");
        Finger = transform.parent.FindChild("FingerConduct").gameObject;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "SelectButton")
        {
            return;
        }

        if (GameConfig.currentMode == SceneMode.MainMenu)
        {
            TweenScale.Begin(col.gameObject, 0.5f, Vector3.one);
            UIButton button = col.gameObject.GetComponent<UIButton>();
            if (button != null)
            {
                button.enabled = true;
                button.defaultColor = Color.white;
                button.tweenTarget.GetComponent<UIWidget>().color = Color.white;
                
            }
            
            if (col.gameObject.name.Substring(0, 5).Equals("Scene"))
            {
                points[int.Parse(col.gameObject.name.Replace("Scene", string.Empty)) - 1].GetComponent<UISprite>().spriteName = pointOnName;
                GameConfig.currentScene = int.Parse(col.gameObject.name.Replace("Scene", string.Empty));
            }

            SceneStatusManager sManger = col.GetComponent<SceneStatusManager>();
            if (sManger != null)
            {
                unlockPrice = sManger.GetUnlockPrice();
            }
        }
        

        else if (GameConfig.currentMode == SceneMode.MotoConfig)
        {
            if (col.gameObject.name.Substring(0, 4).Equals("Moto"))
            {
                TweenScale.Begin(col.gameObject, 0.5f, Vector3.one);
                col.transform.FindChild("MotoPic").GetComponent<UISprite>().color = Color.white;
                int currentIndex = col.gameObject.GetComponent<MotorStatus>().motorId;

                SetMotoPerformance(currentIndex);
                if (GameDataManger.GetMotoStatus(currentIndex))
                {
                    GameConfig.motorbikeIndex = currentIndex;
                    GameDataManger.SetMotoIndex(GameConfig.motorbikeIndex);
                    col.gameObject.GetComponent<MotorStatus>().SetUpgradeUI(true);
                    if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.UpgradeMoto))
                    {
                        Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.UpgradeMoto);
                    }

                    if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMoto))
                    {
                        Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.BuyMoto);
                    }
                }
                else
                {
                    if (Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.UpgradeMoto) && Finger.GetComponent<FingerConduct>().CheckConductIsShow((int)FingerConduct.FingerConductType.BuyMoto))
                    {
                        Finger.GetComponent<FingerConduct>().ShowConduct(FingerConduct.FingerConductType.BuyMoto);
                    }
                    else
                    {
                        Finger.GetComponent<FingerConduct>().Close();
                    }
                    col.gameObject.GetComponent<MotorStatus>().SetUpgradeUI(false);
                }
            }
            
        }

        else if (GameConfig.currentMode == SceneMode.Challenge)
        {
            TweenScale.Begin(col.gameObject, 0.5f, Vector3.one);
            Transform maskRect = col.gameObject.transform.FindChild("MaskRect");
            if (maskRect != null)
            {
                maskRect.gameObject.SetActive(false);
                col.gameObject.transform.FindChild("MaskTop").gameObject.SetActive(false);
            }
            
            UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(col.gameObject);
            UIPanel sv = NGUITools.FindInParents<UIPanel>(col.gameObject);
            if (center != null)
            {
                if (center.enabled)
                {
                    center.CenterOn(col.gameObject.transform);
                }
            }
            else if (sv != null && sv.clipping != UIDrawCall.Clipping.None)
            {
                UIScrollView sv2 = sv.GetComponent<UIScrollView>();
                // Figure out the difference between the panel's center and the dragged object's center
                // 计算中心点
                Vector3 offset = -sv.cachedTransform.InverseTransformPoint(col.gameObject.transform.position);
                if (!sv2.canMoveHorizontally) offset.x = sv.cachedTransform.localPosition.x;
                if (!sv2.canMoveVertically) offset.y = sv.cachedTransform.localPosition.y;
               
                SpringPanel.Begin(sv.cachedGameObject, offset, 6f);
            }

        }
    }

    public void SetMotoPerformance(int index) {
        string path = "Motorbikes/moto" + index + "Config";
        GameObject gobj = Resources.Load(path) as GameObject;
        int dLv = GameDataManger.GetMotoLv(index) - 1;
        motoAttribute.transform.FindChild("Speed").GetComponent<UISlider>().value = 0.2f + (gobj.GetComponent<MotoConfig>().speed + gobj.GetComponent<MotoConfig>().speedLvInc * dLv - 60f) / 25f;
        motoAttribute.transform.FindChild("Jump").GetComponent<UISlider>().value = 0.2f + (gobj.GetComponent<MotoConfig>().jumpOffset + gobj.GetComponent<MotoConfig>().jumpOffsetLvInc * dLv - 2f);
        motoAttribute.transform.FindChild("Weight").GetComponent<UISlider>().value = 0.75f - (gobj.GetComponent<MotoConfig>().forceFactor + gobj.GetComponent<MotoConfig>().forceFactorLvInc * dLv - 1.5f);
        unlockPrice = gobj.GetComponent<MotoConfig>().price;
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "SelectButton")
        {
            return;
        }
        if (GameConfig.currentMode == SceneMode.MainMenu)
        {
            TweenScale.Begin(col.gameObject, 0.5f, defaultVector);
            UIButton button = col.gameObject.GetComponent<UIButton>();
            if (button != null)
            {
                button.enabled = false;
                button.defaultColor = defaultColor;
                button.tweenTarget.GetComponent<UIWidget>().color = defaultColor;
            }

            if (col.gameObject.name.Substring(0, 5).Equals("Scene"))
            {
                points[int.Parse(col.gameObject.name.Replace("Scene", string.Empty)) - 1].GetComponent<UISprite>().spriteName = pointOffName;
            }
        }

        if (GameConfig.currentMode == SceneMode.MotoConfig)
        {
            if (col.gameObject.name.Substring(0, 4).Equals("Moto"))
            {
                TweenScale.Begin(col.gameObject, 0.5f, defaultVector);
                col.transform.FindChild("MotoPic").GetComponent<UISprite>().color = defaultColor;
                col.gameObject.GetComponent<MotorStatus>().SetUpgradeUI(false);
            }
        }

        if (GameConfig.currentMode == SceneMode.Challenge)
        {
            TweenScale.Begin(col.gameObject, 0.5f, defaultVector);
            Transform maskRect = col.gameObject.transform.FindChild("MaskRect");
            if (maskRect != null)
            {
                maskRect.gameObject.SetActive(true);
                col.gameObject.transform.FindChild("MaskTop").gameObject.SetActive(true);
            }
            
        }
    }

    GameObject[] ArraySort(GameObject[] points)
    {
        GameObject[] sortedPoints = new GameObject[points.Length];
        for (int i = 0, j = points.Length; i < j; i++)
        {
            sortedPoints[int.Parse(points[i].name.Replace("Point", string.Empty)) - 1] = points[i];
        }
        return sortedPoints;
    }
}
