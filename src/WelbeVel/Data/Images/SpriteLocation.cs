/*
 * Keeps an atlas name and a sprite name in private fields that Unity serializes. From code they
 * change only through the two setters, and this class has no getters.
 */
using System;
using UnityEngine;

namespace WelbeVel.Data.Images
{
    [Serializable]
    public class SpriteLocation : ISpriteLocation
    {
        [SerializeField] private string atlasName;
        [SerializeField] private string spriteName;

        #region Methods

        public void SetAtlasName(string atlasName)
        {
            this.atlasName = atlasName;
        }

        public void SetSpriteName(string spriteName)
        {
            this.spriteName = spriteName;
        }

        #endregion Methods
    }
}
