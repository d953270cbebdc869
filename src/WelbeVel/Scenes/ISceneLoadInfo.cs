namespace WelbeVel.Scenes
{
    /// <summary>
    /// A recipe that loads or unloads its scenes through a scene loader.
    /// </summary>
    public interface ISceneLoadInfo
    {
        void Load(ISceneLoader sceneLoader);

        void UnLoad(ISceneLoader sceneLoader);
    }
}
