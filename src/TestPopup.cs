/*
 * On releasing the A key, shows a message box with fixed text, the assigned sprite and the Ok
 * message type through MenuManager's shared instance.
 */
using UnityEngine;
using WelbeVel.UI;

public class TestPopup : MonoBehaviour
{
    public Sprite sprite;

	private void Update ()
    {
        // GetKeyUp is true only in the frame the key is released, so one press opens one box.
        if (Input.GetKeyUp(KeyCode.A))
        {
            Do();
        }
    }
	
    private void Do()
    {
        MenuManager.Instance.MessageBox("Hello World!", sprite, MessageType.Ok, null, null);
    }
}
