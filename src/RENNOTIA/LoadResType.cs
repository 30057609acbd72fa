namespace RENNOTIA
{
    /// <summary>
    /// How long a loaded resource's bundle stays cached, passed as ResourceLoader.Load's remainTime
    /// (seconds); TYPE_GENERAL keeps it no longer than the load itself.
    /// </summary>
    public static class LoadResType
    {
        public const float TYPE_GENERAL = 0f;
    }
}
