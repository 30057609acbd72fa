namespace CSProtocol
{
    /// <summary>
    /// Operational activity types as the server numbers them; the general task activity is the
    /// achievement task panel's type (OperationalActivityMgr.EnActivityType.m_AchieveChangePanel).
    /// </summary>
    public enum MacthEventType
    {
        MacthEventType_TONGYONGTASK = 9,
    }
}
