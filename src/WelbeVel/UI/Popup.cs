using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    /// <summary>
    /// A message window that also shows a picture.
    /// </summary>
    public class Popup : MessageMenu
    {
        public Image Image;

        public void SetSprite(Sprite sprite)
        {
            if (Image != null)
            {
                Image.sprite = sprite;
            }
        }
    }
}
