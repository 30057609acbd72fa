namespace RENNOTIA
{
    /// <summary>
    /// Drawing layer of a window loaded through FrameManager: the value becomes the depth of the
    /// window's UIPanel, so a later member draws above an earlier one. FS_NO_DEFINED keeps the
    /// prefab's own depth.
    /// </summary>
    public enum FRAMESTRATA_T
    {
        FS_NO_DEFINED = 0,
        FS_PARENT,
        FS_SCENE,
        FS_MIN,
        FS_MEDIUM,
        FS_HIGH,
        FS_DIALOG,
        FS_FULLSCREEN,
        FS_FULLSCREEN_DIALOG,
        FS_TOOLTIP,
        FS_MAX_STRATA,
    }
}
