/*
 * Runs a startup screen through three states: a timed logo phase, an async load of the scene at
 * build index 1 with activation held back, and then activation. The StateMachine built in Awake is
 * ticked every frame and gets its first state in Start. Start also reports a startup screen to
 * AnalyticsManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WelbeVel.Common;
using UnityEngine.Events;

public class Initialization : MonoBehaviour
{
    public enum State
    {
        ShowLogo, LoadScene, StartScene,
    }

    public const int DEFAULT_SCENE_INDEX = 1;
    public float logoTime;
    public Slider slider;

    private float loadCounter;
    private AsyncOperation async;

    public UnityEvent onAuthenticate;

    private StateMachine<State> state;

    #region Unity Methods

    void Awake()
    {
        state = new StateMachine<State>(this);
    }

    void Update()
    {
        state.Update();
    }

    void Start()
    {
        state.SetState(State.ShowLogo);

        var analyticsManager = AnalyticsManager.Instance;
        analyticsManager.CreateScreen("Game Started Up");
    }

    #endregion Unity Methods

    #region Show Logo

    /// <summary>
    /// Nothing in this class calls this; its name pairs it with State.ShowLogo. The slider fills
    /// only the first 60 percent here: with logoTime 2 and 1 second gone, it shows 0.3.
    /// </summary>
    void Update_ShowLogo()
    {
        loadCounter += Time.deltaTime;

        if (slider != null)
        {
            slider.value = (loadCounter / logoTime) * 0.6f;
        }

        if (loadCounter > logoTime)
        {
            state.SetState(State.LoadScene);
        }
    }

    #endregion Show Logo

    #region Load Scene

    void Begin_LoadScene()
    {
        async = SceneManager.LoadSceneAsync(DEFAULT_SCENE_INDEX);
        // Holding activation back stops the new scene from replacing this one until
        // Begin_StartScene sets the flag.
        async.allowSceneActivation = false;
        StartCoroutine(LoadSceneByIndex());
    }

    IEnumerator LoadSceneByIndex()
    {
        // While activation is held, Unity stops progress at 0.9, so the loop waits for 0.85 rather
        // than 1. Progress 0.5 maps the slider to 0.6 + 0.2 = 0.8.
        while (async.progress < 0.85f)
        {
            var progress = 0.6f + (async.progress * 0.4f);
            if (slider != null)
            {
                slider.value = progress;
            }

            yield return null;
        }

        state.SetState(State.StartScene);
    }

    void Begin_StartScene()
    {
        if (slider != null)
        {
            slider.value = 1;
        }

        async.allowSceneActivation = true;
    }

    #endregion Load Scene
}
