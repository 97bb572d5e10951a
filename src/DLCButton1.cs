/*
 * Drives a single content-pack button: it downloads an asset bundle from dlcUrl into a local DLC
 * folder, loads it, and then opens nextSceneName. The PlayerPrefs key "PoliceCruiserDownload"
 * decides whether the button offers Download or Play. WebClient callbacks only set fields and
 * flags. Update polls those values each frame to drive the slider and text, and it starts loading
 * the bundle once a download finishes. StopDownload resets the flag and rebuilds the button, so
 * its listener matches the stored state again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DLCButton1 : MonoBehaviour
{
    public bool isDropBox;
    public Sprite availableImage, downloadImage;
    public bool downloaded;
    public string dlcUrl;
    public string nextSceneName;

    public GameObject loading;
    public GameObject internetPanel;
    public Slider progressSlider;

    private List<string> sceneNames = new List<string>();
    /// <summary>
    /// Static, so one loaded bundle is shared by every instance and survives scene changes; Start
    /// and LoadDLC unload it before another load of the same file.
    /// </summary>
    private static AssetBundle assetBundle = new AssetBundle();
    private Button button;
    private Image buttonImage;
    private string dlcPath;
    private string filePath;
    public Text LoadingText, Percentage;
    private int progressPercentage;
    private double downloadingSpeedValue;
    private double DownloadedValue;
    private float progressSliderValue;
    /// <summary>
    /// firstTime turns true after Update has loaded a freshly downloaded bundle, which lets LoadDLC
    /// skip reloading it and go straight to the scene.
    /// </summary>
    private bool checkIsFileDownloaded, checkIsDownloading, firstTime;
    public Sprite roundDownloadImg, roundPlayImg;
    AssetBundleCreateRequest assetBundleLoading;

    private void Start()
    {
        progressSliderValue = 0f;
        downloadingSpeedValue = 0;
        DownloadedValue = 0;
        firstTime = false;
        if (assetBundle != null)
        {
            assetBundle.Unload(true);
        }

        if (assetBundle != null)
        {
            assetBundle.Unload(true);
        }
        setFilePath();
        SetDownloadImage();
    }

    // Update is called once per frame
    void Update()
    {
        // checkIsDownloading is set in download() and cleared by the completion callback. While it
        // is true, the slider mirrors the values the progress callback stored.
        if (checkIsDownloading)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (!internetPanel.activeSelf)
                {
                    internetPanel.SetActive(true);
                }
            }
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                if (internetPanel.activeSelf)
                {
                    internetPanel.SetActive(false);
                }
                progressSlider.value = progressSliderValue;
                Percentage.text = progressPercentage.ToString() + "%";
            }
        }
        else
        {
            // After a download, this branch shows bundle-loading progress, e.g. progress 0.456 →
            // Convert.ToInt32(45.6) = 46 → "46%".
            if (assetBundleLoading != null && assetBundleLoading.progress < 1)
            {
                LoadingText.text = "Loading...";
                progressSlider.value = assetBundleLoading.progress;
                Percentage.text = Convert.ToInt32(assetBundleLoading.progress * 100) + "%";
            }
        }
        // Set by the download completion callback, including after an error or cancellation;
        // StopDownload clears it so this block runs once per download.
        if (checkIsFileDownloaded)
        {
            LoadingText.text = "Getting Game Ready...";
            assetBundleLoading = AssetBundle.LoadFromFileAsync(filePath);
            assetBundle = assetBundleLoading.assetBundle;
            if (assetBundle != null)
            {
                PlayerPrefs.SetInt("PoliceCruiserDownload", 1);
                sceneNames.AddRange(assetBundle.GetAllScenePaths());
            }
            StopDownload();
            firstTime = true;
        }
    }

    /// <summary>
    /// Set file path for downloaded file
    /// </summary>
    private void setFilePath()
    {
        // Android writes to persistentDataPath; other platforms write under dataPath.
        dlcPath = ((Application.platform == RuntimePlatform.Android) ? Application.persistentDataPath : Application.dataPath) + "/DLC/";
        if (!Directory.Exists(dlcPath))
        {
            Directory.CreateDirectory(dlcPath);
        }

        string filename = Path.GetFileNameWithoutExtension(dlcUrl);
        // The extension is dropped, so a URL ending in /packs/city.bundle gives dlcPath + "city".
        filePath = dlcPath + Path.GetFileName(filename);
    }

    /// <summary>
    /// Start loading dlc async
    /// </summary>
    public void LoadDLCAsset()
    {
		
        loading.SetActive(false);
        StartCoroutine(LoadDLC());
    }

    /// <summary>
    /// load dlc
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadDLC()
    {
        // Skipped when Update has already loaded the bundle after a download, since that bundle is
        // still held in assetBundle.
        if (!firstTime)
        {
            LoadingText.text = "Loading...";
            loading.SetActive(true);
            dlcPath = ((Application.platform == RuntimePlatform.Android) ? Application.persistentDataPath : Application.dataPath) + "/DLC/";
            if (!Directory.Exists(dlcPath))
            {
                Directory.CreateDirectory(dlcPath);
            }
            sceneNames.Clear();
            if (assetBundle != null)
            {
                assetBundle.Unload(true);
            }
            string filename = string.Empty;
            // For isDropBox, the query string is cut first, so ".../city.bundle?dl=1" becomes
            // ".../city.bundle" and then "city".
            if (isDropBox)
            {
                string[] split = dlcUrl.Split(new string[] { "?" }, System.StringSplitOptions.None);
                filename = Path.GetFileNameWithoutExtension(split[0]);
            }
            else
            {
                filename = Path.GetFileNameWithoutExtension(dlcUrl);
            }
            filePath = dlcPath + Path.GetFileName(filename);
            downloaded = File.Exists(filePath);

            assetBundleLoading = AssetBundle.LoadFromFileAsync(filePath);
            yield return assetBundleLoading;
          
            assetBundle = assetBundleLoading.assetBundle;
            // The file is missing or is not a valid bundle, so the stored flag goes back to 0 and
            // StopDownload turns the button back into a Download button.
            if (assetBundle == null)
            {
                PlayerPrefs.SetInt("PoliceCruiserDownload", 0);
                StopDownload();
                yield break;
            }
            sceneNames.AddRange(assetBundle.GetAllScenePaths());
        }
        LoadingText.enabled = false;
        LoadScene(nextSceneName);
    }

    /// <summary>
    /// Set download image
    /// </summary>
    private void SetDownloadImage()
    {
         buttonImage = GetComponent<Image>();
         button = GetComponent<Button>();
        button.interactable = true;
        // This runs again from every StopDownload. Clearing the listeners first keeps one click
        // from triggering both Download and LoadDLCAsset, or the same handler twice.
        button.onClick.RemoveAllListeners();
        if (PlayerPrefs.GetInt("PoliceCruiserDownload") == 1)
        {
            // Child 0 holds the small round icon, which switches between the play and download
            // sprites along with the main sprite.
            transform.GetChild(0).GetComponent<Image>().sprite = roundPlayImg;
            buttonImage.sprite = availableImage;
           
            button.AddEventListener(() => {
                LoadDLCAsset();
            });
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().sprite = roundDownloadImg;
            buttonImage.sprite = downloadImage;
            button.AddEventListener(() =>
            {
                Download();
            } );
           
        }
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// start downloading
    /// </summary>
    public void Download()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            internetPanel.SetActive(true);
            // Invoke finds the method by its string name, so renaming DisableInternetPanel would
            // silently stop the panel from hiding after 2 seconds.
            Invoke("DisableInternetPanel", 2f);
            return;
        }
        download();
    }

    private void download()
    {
        loading.SetActive(true);
        progressSlider.gameObject.SetActive(true);
        checkIsDownloading = true;
        
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Reset();
        stopwatch.Start();

        // The HEAD request runs synchronously and reads Content-Length before the transfer starts.
        // For example, 5,242,880 bytes gives 5.0 MB.
        WebRequest req = WebRequest.Create(dlcUrl);
        req.Method = "HEAD";
        double fileSizeInMB;
        using (WebResponse resp = req.GetResponse())
        {
            string ContentLength = resp.Headers.Get("Content-Length");
            fileSizeInMB = System.Math.Round(Convert.ToDouble(ContentLength) / 1024.0 / 1024.0, 2);
        }
        using (var client = new WebClient())
        {
            client.DownloadProgressChanged += (sender, e) =>
            {
                // ProgressPercentage is 0–100 and the slider uses 0–1, so 45 becomes 0.45.
                progressSliderValue = (e.ProgressPercentage) / 100f;
                progressPercentage = e.ProgressPercentage;
                // Speed is in KB/s since the stopwatch started. For example, 2,048,000 bytes after
                // 4 s is 2000 KB / 4 = 500.0.
                downloadingSpeedValue = System.Math.Round((e.BytesReceived / 1024f / stopwatch.Elapsed.TotalSeconds), 1);
                DownloadedValue = System.Math.Round((e.BytesReceived / 1024f / 1024f), 1);
            };
            client.DownloadFileCompleted += (sender, e) =>
            {
                client.Dispose();
                if (e.Error != null || e.Cancelled)
                {
                    // A failed or cancelled transfer leaves no partial file. The bundle load
                    // Update then attempts returns null, and the stored flag stays unset.
                    File.Delete(filePath);
                }
                checkIsFileDownloaded = true;
                checkIsDownloading = false;
            };
            client.DownloadFileAsync(new System.Uri(dlcUrl), filePath);
        }
    }

    void DisableInternetPanel()
    {
        internetPanel.SetActive(false);
    }

    /// <summary>
    /// Used after both loading paths. It hides the loading panel, clears the finished-download flag
    /// so Update stops reloading, and re-reads the stored flag to choose the button's sprite and
    /// action.
    /// </summary>
    public void StopDownload()
    {
        loading.SetActive(false);
        checkIsFileDownloaded = false;
        SetDownloadImage();
    }
}
