/*
 * Shows one ad through the shared AdsHandler and tells subscribers whether it failed or closed.
 * When ads are disabled, Show goes straight to OnClose. Otherwise it registers OnClose and OnError
 * as AdsHandler's continue and failure handlers and then asks it to load an ad. Both paths end in
 * OnClose, which clears both handlers.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using System.Net;
using System.IO;

public class ShowAdWhenLoaded : MonoBehaviour, IShowAd {

    #region Public Methods
    private bool refFound;
    private bool error;
    private bool isPreLoad = false;

    private Action _onFailCallBack;

    public event Action OnFailCallBack
    {
        add
        {
            _onFailCallBack += value;
        }
        remove
        {
            _onFailCallBack -= value;
        }
    }

    private Action _onCloseCallBack;
    public event Action OnCloseCallBack
    {
        add
        {
            _onCloseCallBack += value;
        }
        remove
        {
            _onCloseCallBack -= value;
        }
    }
    #endregion

    #region MessageMethods
    private bool firstRun = true;
    void Awake() {
        
    }
    void Start() {
        if (firstRun)
            firstRun = false;
    }
    #endregion

    #region MainMethods
    public void Show() {
        error = false;
        // With ads off, no ad is requested, but subscribers still get the close event.
        if (AdsHandler.Instance.NoAds) {
            OnClose();
            return;
        }

        // These handlers sit on the shared AdsHandler instance, so a later Show here or in
        // ShowMediatedAdOnLoad replaces them.
        AdsHandler.Instance.onContinue = new Action(OnClose);
        AdsHandler.Instance.handleFailed = new Action(OnError);

        AdsHandler.Instance.LoadAd();
        isPreLoad = false;
    }

    private void OnError() {

        // error stays set until the next Show, so the following OnClose skips the close event and
        // a failure raises only the fail event.
        error = true;
        if (_onFailCallBack != null)
            _onFailCallBack();
        OnClose();
    }

    private void OnClose() {
        if (!error && _onCloseCallBack != null)
            _onCloseCallBack();
        AdsHandler.Instance.onContinue = null;
        AdsHandler.Instance.handleFailed = null;
    }

    #endregion

    #region Misc Methods
    /// <summary>
    /// Opens a blocking request to a fixed address and returns true if it succeeds or false on a
    /// WebException; other exception types propagate. The finally block disposes whichever objects
    /// were created.
    /// </summary>
    bool HasInternetConnection() {
        WebClient webClient = null;
        Stream readStream = null;
        try {
            webClient = new WebClient();
            readStream = webClient.OpenRead("http://www.google.com");
            Debug.Log("Internet Available");
            return true;
        } catch (WebException ex) {
            Debug.Log(ex);
                return false;
        } finally {
                    if (webClient != null) webClient.Dispose();
                    if (readStream != null) readStream.Dispose();
                }
    }

    public void Preload() {
    }

    void OnReceive() {
        isPreLoad = true;
    }
    public void ClearFailCallBack()
    {
        _onFailCallBack = null;
    }
    public void ClearCloseCallBack()
    {
        _onCloseCallBack = null;
    }

    public void InvokeClose()
    {

    }
    #endregion
}
