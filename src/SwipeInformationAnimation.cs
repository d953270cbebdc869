/*
 * Plays a timed swipe hint. Both hand images start hidden. The left hand appears after WaitTime
 * and alternates between two sprites, then the right hand does the same, and finally the whole
 * panel deactivates. Every step is scheduled with Invoke by method name, so renaming a method also
 * requires changing its string.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeInformationAnimation : MonoBehaviour
{
    public Image LeftHand;
    public Image RightHand;
    
    public Sprite Frame1;
    public Sprite Frame2;
    public float FrameTime = 0.2f;
    public float WaitTime = 0.4f;
    public float MaxTime = 1.2f;
    
    void Awake()
    {
        DisableLeftHand();
        DisableRightHand();
    }

    void Start()
    {
        Invoke("AnimateLeft", WaitTime);
        // With the defaults, the right hand starts at 1.2 + 3×0.4 = 2.4 s. This is after the left
        // hand hides at 0.4 + 1.6 = 2.0 s.
        Invoke("AnimateRight", MaxTime + WaitTime + WaitTime + WaitTime);
    }

    void DisablePanel()
    {
        gameObject.SetActive(false);
    }

    void AnimateLeft()
    {
        EnableLeftHand();

        // With the defaults, the four sprite changes come at 0, 0.2, 0.4 and 0.6 s. Frame2 then
        // stays until the hand hides at 1.6 s.
        Invoke("SwitchLeftHandToFrame1", 0);
        Invoke("SwitchLeftHandToFrame2", FrameTime);
        Invoke("SwitchLeftHandToFrame1", FrameTime + FrameTime);
        Invoke("SwitchLeftHandToFrame2", FrameTime + FrameTime + FrameTime);
        Invoke("DisableLeftHand", MaxTime + WaitTime);
    }

    void AnimateRight()
    {
        EnableRightHand();
       
        Invoke("SwitchRightHandToFrame1", 0);
        Invoke("SwitchRightHandToFrame2", FrameTime);
        Invoke("SwitchRightHandToFrame1", FrameTime + FrameTime);
        Invoke("SwitchRightHandToFrame2", FrameTime + FrameTime + FrameTime );
        Invoke("DisableRightHand", MaxTime + WaitTime);
        // The panel deactivates together with the right hand, at 4.0 s from Start with the
        // defaults.
        Invoke("DisablePanel", MaxTime + WaitTime);
    }

    void SwitchLeftHandToFrame1()
    {
        SwitchSprite(LeftHand, Frame1);
    }

    void SwitchLeftHandToFrame2()
    {
        SwitchSprite(LeftHand, Frame2);
    }

    void SwitchRightHandToFrame1()
    {
        SwitchSprite(RightHand, Frame1);
    }

    void SwitchRightHandToFrame2()
    {
        SwitchSprite(RightHand, Frame2);
    }

    void EnableLeftHand()
    {
        SetImageState(LeftHand, true);
    }

    void DisableLeftHand()
    {
        SetImageState(LeftHand, false);
    }

    void EnableRightHand()
    {
        SetImageState(RightHand, true);
    }

    void DisableRightHand()
    {
        SetImageState(RightHand, false);
    }

    void SwitchSprite(Image image, Sprite sprite)
    {
        // A missing image or sprite skips the change instead of throwing.
        if (image != null && sprite != null)
        {
            image.sprite = sprite;
        }
    }

    private void SetImageState(Image image, bool state)
    {
        if (image != null)
        {
            image.enabled = state;
        }
    }
}
