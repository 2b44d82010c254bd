/*
 * Fetches a list of other games from a web service and hands it to MoreGameDataController to build
 * the More Games panel. Start picks the endpoint by platform. It fetches when CheckDate reports a
 * new day, otherwise reuses the list cached in PlayerPrefs, and fetches only if no cache exists. A
 * successful fetch parses and caches the list, triggers DownloadData and shows the button; a
 * failed request hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreGameApi : MonoBehaviour
{
    public List<Details> AppDetails;
    public static MoreGameApi Instance;
    public GameObject MoreGameButton;
    private string[] data;
    bool InternetConnection;

    private string url = "http://moregames.example/iosgameapi.php?groupId=fun";
    

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            url = "http://moregames.example/gameapi.php?groupId=fun";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url = "http://moregames.example/iosgameapi.php?groupId=fun";
        }

        if (CheckDate())
        {
            StartCoroutine("StartToCallApi");
        }
        else if (PlayerPrefs.HasKey("MoreGameList"))
        {
            AppDetails = Prefs.LoadJson<List<Details>>("MoreGameList");
            MoreGameDataController.instance.DownloadData();
            MoreGameButton.SetActive(true);
        }
        else
        {
            StartCoroutine("StartToCallApi");
        }
    }
    private IEnumerator StartToCallApi()
    {
        WWW www = new WWW(url);
        yield return www;
        // An empty or null error string means the request succeeded.
        if (www.error == string.Empty || www.error == null)
        {
            if (www.isDone)
            {
                Debug.Log("WEB service");
                // The response holds entries separated by '#'. Each entry must have at least three
                // '|'-separated fields: name, package name and image link.
                data = www.text.Split('#');
                AppDetails = new List<Details>();

                // No is the entry's position, used later as the panel child index and as the
                // cached icon file name.
                int count = 0;
                foreach (var entry in data)
                {
                    string[] InnerData = entry.Split('|');
                    Details obj = new Details(count, InnerData[0].Trim(), InnerData[1].Trim(), InnerData[2].Trim());
                    AppDetails.Add(obj);
                    count++;
                }

                Prefs.SaveJson<List<Details>>("MoreGameList", AppDetails);

                MoreGameDataController.instance.DownloadData();
                MoreGameButton.SetActive(true);
            }
        }
        else
        {
            MoreGameButton.SetActive(false);
        }
    }

    

    bool CheckDate()
    {
        // check if new day arrived
        int currentDate = PlayerPrefs.GetInt("Date", DateTime.Today.Date.Day - 1);
        // Only the day of month is compared, so a launch on the 5th one month after another launch
        // on the 5th does not refetch.
        if (currentDate != DateTime.Today.Date.Day)
        {
            PlayerPrefs.SetInt("Date", DateTime.Today.Date.Day);
            return true;
        }
        return false;
    }
}

[Serializable]
public class Details
{
    public int No;
    public string Name;
    public string PackageName;
    public string imageLink;

    public Details(int _no, string _name, string _packagename, string _imageLink)
    {
        No = _no;
        Name = _name;
        PackageName = _packagename;
        imageLink = _imageLink;
    }
}
