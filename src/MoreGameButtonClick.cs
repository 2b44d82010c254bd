/*
 * Opens a game's link on click and logs an analytics screen hit; PackageName holds "link~name",
 * set by MoreGameDataController.
 */
using UnityEngine;
using GoogleAnalytics;

public class MoreGameButtonClick : MonoBehaviour
{
    public string PackageName;

    public void OnClick()
    {
        if (PackageName != null)
        {
            Application.OpenURL(PackageName.Split('~')[0]);
            Debug.Log(PackageName.Split('~')[1]);
            Client.SendScreenHit("MoreGame->" + PackageName.Split('~')[1]);
        }
    }
}
