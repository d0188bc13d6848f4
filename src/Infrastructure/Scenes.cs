namespace Infrastructure
{
    /// <summary>
    /// The game's scenes, by the names SceneManager loads.
    /// </summary>
    public enum Scenes
    {
        scn_Menu,
        scn_Gameplay
    }
}
