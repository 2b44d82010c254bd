/*
 * Builds the More Games panel from MoreGameApi.Instance.AppDetails, creating one prefab per entry
 * under parent with an icon, a name and a click target. Icons are cached as PNG files under
 * persistentDataPath/MoreGame, named by the entry's No. An icon is downloaded only when no cached
 * file exists. The panel is shown by click and hidden by Close.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using GoogleAnalytics;

public class MoreGameDataController : MonoBehaviour
{
    public GameObject MoreGamePanel;
    public GameObject GamePrefab;
    public GameObject parent;
    public string DataPath;
    bool isClicked;
    public static MoreGameDataController instance;
    private Sprite imgSprite;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        DataPath = Application.persistentDataPath + "/MoreGame/";
        Directory.CreateDirectory(DataPath);
    }
    public void click()
    {
        MoreGamePanel.SetActive(true);
        Client.SendScreenHit("MoreGame");

    }
    public void DownloadData()
    {
        if (MoreGameApi.Instance.AppDetails.Count != 0)
        {
            // Rebuilding is skipped when the child count already matches, so a second call for the
            // same list adds no duplicates.
            if (parent.transform.childCount != MoreGameApi.Instance.AppDetails.Count)
            {
                for (int i = 0; i < MoreGameApi.Instance.AppDetails.Count; i++)
                {
                    GameObject tempObj = Instantiate(GamePrefab);
                    tempObj.transform.SetParent(parent.transform);
                    tempObj.transform.localScale = Vector3.one;
                    // The four values are packed into one array because StartCoroutine by name
                    // passes a single argument.
                    string[] link = { MoreGameApi.Instance.AppDetails[i].imageLink, MoreGameApi.Instance.AppDetails[i].No.ToString(), MoreGameApi.Instance.AppDetails[i].Name, MoreGameApi.Instance.AppDetails[i].PackageName };
                    StartCoroutine("DownloadImage", link);
                }
            }
        }
    }

    IEnumerator DownloadImage(string[] link)
    {
        if (File.Exists(Path.Combine(DataPath, link[1] + ".png")))
        {
            string path = Path.Combine(DataPath, link[1] + ".png");
            var bytesRead = File.ReadAllBytes(path);
            Texture2D myTexture = new Texture2D(300, 300);
            myTexture.LoadImage(bytesRead);
            imgSprite = Sprite.Create(myTexture, new Rect(0, 0, 300, 300),
                new Vector2(300 / 2, 300 / 2));
        }
        else
        {
            WWW www = new WWW(link[0]);
            yield return www;
            Texture2D mTex = www.texture;
            // When no texture is returned, the sprite stays null and no file is written.
            imgSprite = null;
            if (mTex != null)
            {
                imgSprite = Sprite.Create(mTex, new Rect(0, 0, 300, 300),
                    new Vector2(300 / 2, 300 / 2));
                byte[] bytes = mTex.EncodeToPNG();
                string path = Path.Combine(DataPath, link[1] + ".png");
                File.WriteAllBytes(path, bytes);
            }
            www.Dispose();
        }
        // imgSprite is shared by every running download, but here it is set and read with no yield
        // in between, so another coroutine cannot overwrite it first. The child index comes from
        // No and relies on children having been added in list order.
        parent.transform.GetChild(int.Parse(link[1])).GetChild(0).gameObject.GetComponent<Image>().sprite = imgSprite;
        parent.transform.GetChild(int.Parse(link[1])).GetChild(1).gameObject.GetComponent<Text>().text = link[2];
        // Stored as "package~name" for MoreGameButtonClick to split.
        parent.transform.GetChild(int.Parse(link[1])).gameObject.GetComponent<MoreGameButtonClick>().PackageName = link[3] + "~" + link[2];
    }
    public void Close()
    {
        MoreGamePanel.SetActive(false);
    }
}
