/*
 * Pairs one SceneType with the SceneInfo assets in that category.
 */
using System.Collections.Generic;

namespace WelbeVel.Scenes
{
    [System.Serializable]
    public class SceneInfoList
    {
        public SceneType SceneType;
        public List<SceneInfo> SceneInfos = new List<SceneInfo>();
    }
}
