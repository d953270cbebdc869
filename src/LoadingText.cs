/*
 * Animates a loading label by appending one, two, then three dots to its starting text. Before
 * that, it swaps the literal LOADING for a fixed replacement and shrinks any LoadingIcon under the
 * label's parent. textComponent must be assigned before Start runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour {
    public Text textComponent;
    protected string text;
    public float waitTime = 3.0f;
    // Use this for initialization
    public void Start()
    {
        text = textComponent.text;
        Debug.Log("加载中" + text);
        if (text == "LOADING")
        {
            text = "加载中";
        }
        LoadingUI();
            StartCoroutine(loadingTextEffect(2.0f));
    }
    IEnumerator loadingTextEffect(float waitTime)
    {

        // Dots are appended to the saved base text, not to the label's current text, so they never
        // pile up.
        textComponent.text = text + ".";
        yield return new WaitForSeconds(waitTime);
        textComponent.text = text + "..";
        yield return new WaitForSeconds(waitTime);
        textComponent.text = text + "...";
        yield return new WaitForSeconds(waitTime);
        // The coroutine starts a fresh copy of itself at the end of each pass; at 2 s per step,
        // one cycle lasts 6 s.
        StartCoroutine(loadingTextEffect(2.0f));
    }
    public void LoadingUI()
    {
        Transform[] allChildren = this.textComponent.transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allChildren.Length; i++)
        {
            Debug.Log("加载界面" + allChildren[i].name + i);
            if (allChildren[i].name == "LoadingIcon")
            {
                allChildren[i].localScale = Vector3.zero;
            }
            if (allChildren[i].GetComponent<Text>() != null)
            {
                Debug.Log("文本" + allChildren[i].GetComponent<Text>().text);

            }
        }
    }
}
