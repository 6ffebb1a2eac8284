/*
 * Has two jobs. Start passes the transform of each active object named GameObject (0) to
 * GameObject (2) to SaveMap1, which writes a text file under StreamingAssets only in the editor.
 * At runtime, ShowOfflineAds and ShowOfflineAds1 rotate through cached ad images in
 * persistentDataPath, numbered from 0 up to the PlayerPrefs count totalcount. Field i is the next
 * slot to try and currentindex is the last slot tried, which ClickonDownloadButton uses to open
 * that slot's stored Applink.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Show_ofline_ads_landscap : MonoBehaviour
{
    public static Show_ofline_ads_landscap instance;

    /// <summary>
    /// Shared by SaveMap1 and SaveMap and never cleared, so lines from either method go into
    /// whichever file is written next.
    /// </summary>
    string saveString = string.Empty;
    /// <summary>
    /// Slot last attempted for display, set before the file check, so after a skip-and-retry it
    /// ends at the slot actually shown.
    /// </summary>
    int currentindex;
    int i;
    /// <summary>
    /// Counts consecutive missing slots during the recursive retry.
    /// </summary>
    int skipped;

    void Start()
    {
        instance = this;
        // This i is a loop local, so the slot field i is untouched.
        for (int i = 0; i <= 2; i++)
        {
            if (GameObject.Find("GameObject (" + i + ")").activeSelf)
            {
                GameObject obj = GameObject.Find("GameObject (" + i + ")").gameObject;
                print(obj.name + " posi ====== > " + obj.transform.position.x + " " + obj.transform.position.y + " " + obj.transform.position.z+ " ");

                SaveMap1(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z, obj.transform.eulerAngles.x, obj.transform.eulerAngles.y, obj.transform.eulerAngles.z, obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
            }
        }

    }

    void Update()
    {
    }

    /// <summary>
    /// Each record is nine space-separated values: position x y z, Euler angles, then local scale.
    /// </summary>
    public void SaveMap1(float x, float y, float z,float a, float b, float c,float p, float q, float r)
    {
        // Each call appends a line and rewrites the whole file with the accumulated text, so the
        // file holds every transform recorded since start. As in SaveMap, it writes only in the
        // editor: elsewhere the file would replace level 20's data.
        saveString += x + " " + y + " " + z +" "+a+" "+b+" "+c+" "+p+" "+q+" "+r;
        saveString += "\r\n";
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            string path = Application.streamingAssetsPath + "/Level20" + ".txt";
            StreamWriter streamWriter = new StreamWriter(path);
            streamWriter.Write(saveString);
            streamWriter.Close();
        }
    }

    /// <summary>
    /// Records position only, three values per line, into its own file.
    /// </summary>
    public void SaveMap(float x, float y, float z)
    {
        saveString += x + " " + y + " " + z;
        saveString += "\r\n";
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            string path = Application.streamingAssetsPath + "/123" + ".txt";
            StreamWriter streamWriter = new StreamWriter(path);
            streamWriter.Write(saveString);
            streamWriter.Close();
        }
    }
    public void ShowOfflineAds(Image image)
    {
        print("App_ID----------------------------------?      " + PlayerPrefs.GetInt("App_ID", 0));
        print("totalcount----------------------------------?      " + PlayerPrefs.GetInt("totalcount", 0));
        if (PlayerPrefs.GetInt("totalcount", 0) == 0)
        {
            return;
        }
        currentindex = i;

        // A 1x1 placeholder; LoadImage resizes it to the decoded image.
        Texture2D texture = new Texture2D(1, 1);
        print(" File.Exists-----------------------------?      " + File.Exists((Application.persistentDataPath + "/texture" + i)));

        // A missing file skips to the next slot, wrapping at totalcount, and retries recursively;
        // after totalcount + 1 tries with no file nothing is shown.
        if (!File.Exists((Application.persistentDataPath + "/texture" + i)))
        {
            // Example with totalcount 3 and slot 0 missing: i becomes 1 and skipped 1, the
            // recursion shows slot 1 and leaves i at 2, and on return skipped goes back to 0 for
            // the next call.
            i = i + 1;
            if (i >= PlayerPrefs.GetInt("totalcount", 0))
            {
                i = 0;
            }
            if (++skipped <= PlayerPrefs.GetInt("totalcount", 0))
            {
                ShowOfflineAds(image);
            }
            skipped = 0;
            return;
        }




        ImageConversion.LoadImage(texture, File.ReadAllBytes((Application.persistentDataPath + "/texture" + i)));
        // Pivot (0, 0) puts the sprite's origin at its bottom-left corner.
        Sprite icon_Sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));

        image.sprite = icon_Sprite;
        image.gameObject.SetActive(true);


        // Advances to the next slot and wraps at totalcount; App_ID mirrors the new value, though
        // in this class it is read only for logging.
        i = i + 1;

        print("totalcount  ------------------  >     " + PlayerPrefs.GetInt("totalcount", 0));
        if (i == PlayerPrefs.GetInt("totalcount", 0))
        {
            i = 0;
        }
        PlayerPrefs.SetInt("App_ID", i);
        print("App_ID----------set ------------------------?   >>>   " + PlayerPrefs.GetInt("App_ID", 0));

    }

    public void ShowOfflineAds1(Image image,Image image1)
    {
        print("App_ID----------------------------------?      " + PlayerPrefs.GetInt("App_ID", 0));
        print("totalcount----------------------------------?      " + PlayerPrefs.GetInt("totalcount", 0));
        if (PlayerPrefs.GetInt("totalcount", 0) == 0)
        {
            return;
        }
        currentindex = i;

        Texture2D texture1 = new Texture2D(1, 1);
        Texture2D texture2 = new Texture2D(1, 1);
        print(" File.Exists-----------------------------?      " + File.Exists((Application.persistentDataPath + "/landscape_texture" + i)));
        print(" File.Exists-----------------------------?      " + File.Exists((Application.persistentDataPath + "/icon_texture" + i)));

        // A slot counts only if both its landscape and icon images exist; otherwise the same skip,
        // wrap and retry as in ShowOfflineAds applies.
        if (!File.Exists((Application.persistentDataPath + "/landscape_texture" + i)) || !File.Exists((Application.persistentDataPath + "/icon_texture" + i)))
        {
            i = i + 1;
            if (i >= PlayerPrefs.GetInt("totalcount", 0))
            {
                i = 0;
            }
            if (++skipped <= PlayerPrefs.GetInt("totalcount", 0))
            {
                ShowOfflineAds1(image, image1);
            }
            skipped = 0;
            return;
        }




        // The icon goes to image and the landscape picture to image1.
        ImageConversion.LoadImage(texture1, File.ReadAllBytes((Application.persistentDataPath + "/icon_texture" + i)));
        Sprite icon_Sprite = Sprite.Create(texture1, new Rect(0, 0, texture1.width, texture1.height), new Vector2(0, 0));

        image.sprite = icon_Sprite;
        image.gameObject.SetActive(true);

        ImageConversion.LoadImage(texture2, File.ReadAllBytes((Application.persistentDataPath + "/landscape_texture" + i)));
        Sprite landscape_Sprite = Sprite.Create(texture2, new Rect(0, 0, texture2.width, texture2.height), new Vector2(0, 0));

        image1.sprite = landscape_Sprite;
        image1.gameObject.SetActive(true);


        i = i + 1;

        print("totalcount  ------------------  >     " + PlayerPrefs.GetInt("totalcount", 0));
        if (i == PlayerPrefs.GetInt("totalcount", 0))
        {
            i = 0;
        }
        PlayerPrefs.SetInt("App_ID", i);
        print("App_ID----------set ------------------------?   >>>   " + PlayerPrefs.GetInt("App_ID", 0));

    }

    public void ClickonDownloadButton()
    {
        // With no cached slots, a fixed store page opens instead.
        if (PlayerPrefs.GetInt("totalcount", 0) == 0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            return;
        }
        // Opens the link stored for the slot shown last, for example Applink1 after slot 1 was
        // displayed; a missing key yields the string 0.
        Application.OpenURL(PlayerPrefs.GetString("Applink"+currentindex, "0"));
    }

   


}
