namespace Infrastructure
{
    /// <summary>
    /// Named by an alias in ChestProgressPopup; nothing calls it.
    /// </summary>
    public static class Logger
    {
    }
}
