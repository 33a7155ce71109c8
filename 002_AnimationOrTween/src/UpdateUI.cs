using UnityEngine;
using System.Net;
using System.Text;
using System;
using System.Xml.Linq;

public class UpdateUI : MonoBehaviour 
{
    
    public UILabel titleLabel;
    public UILabel versionLabel;
    public UILabel descLabel;

    // The update server's address is a setting (UPDATE_URL; UPDATE_DEBUG_URL in a debug build).
    private static string uri = Environment.GetEnvironmentVariable("UPDATE_URL") ?? "http://updates.example/update/xtreme_moto_update.xml";
    private static string nodePathName = "google_iab";
    private static string link, desc, version, title;
    private static string updateSuffix;
    private static bool showUI = false;

    void Start()
    {
        if (Debug.isDebugBuild)
        {
            uri = Environment.GetEnvironmentVariable("UPDATE_DEBUG_URL") ?? "http://192.168.1.109/testxml/xtreme_moto_update.xml";
        }
        updateSuffix = Localization.Get("UpdateSuffix");
        
        string lastCheckDate = PlayerGameStatusSys.GetString(GameKey.UpdateDate.ToString());
        if(string.IsNullOrEmpty(lastCheckDate) || DateTime.Now.DayOfYear != (DateTime.Parse(lastCheckDate)).DayOfYear)
        {
            CheckUpdate();
        }
        
    }

    void Update()
    {
        if (showUI)
        {
            showUI = false;
            ShowUI();
        }
    }
    void OnLocalize()
    {
        updateSuffix = Localization.Get("UpdateSuffix");
    }
    void CheckUpdate()
    {
        WebClient webc = new WebClient();
        webc.Encoding = Encoding.UTF8;
        webc.DownloadStringCompleted += DownloadStringCompleted;
        webc.DownloadStringAsync(new Uri(uri));
    }
    
    static void DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
    {
        
        if (e.Error != null)
        {
            Debug.Log(e.Error.Message);
            return;
        }
        PlayerGameStatusSys.SetString(GameKey.UpdateDate.ToString(), DateTime.Now.ToString());
        PlayerGameStatusSys.Flush();

        if (e.Result.Length > 0)
        {
            string xmlText = e.Result;
            if (xmlText[0] >= 239 || xmlText[0] == '\0')
            {
                xmlText = xmlText.Substring(1);
            }
            ParseUpdateString(xmlText);
        }
        
    }

    static void ParseUpdateString(string xmlText)
    {
        try
        {
            XDocument xdoc = XDocument.Parse(xmlText);

            XElement node = xdoc.Root.Element(nodePathName);
            if (node == null)
            {
                return;
            }

            Version remoteVersion = new Version(node.Attribute("version").Value);
            Version curVersion = new Version(CurrentBundleVersion.version);
            if (remoteVersion > curVersion)
            {
                Debug.Log("New version: " + remoteVersion.ToString());
                link = node.Attribute("link").Value;
                title = node.Attribute("title" + updateSuffix).Value;
                version = node.Attribute("version").Value;
                desc = node.Attribute("desc" + updateSuffix).Value.Replace("\\n", "\n");
                showUI = true;
            }
        }
        catch (Exception e)
        {
            Debug.Log("Parse Failed: " + e.Message);
        }

    }
	
    public void DoUpdate()
    {
        if (!string.IsNullOrEmpty(link))
        {
            Application.OpenURL(link);
            CloseUI();
        }
    }

    public void ShowUI()
    {
        titleLabel.text = title;
        versionLabel.text = "v" + version;
        descLabel.text = desc;
        TweenScale.Begin(gameObject, 0.1f, Vector3.one);
    }

    public void CloseUI()
    {
        TweenScale.Begin(gameObject, 0.1f, Vector3.zero);
    }

}
