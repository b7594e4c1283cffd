namespace Assets.Scripts {
    /// <summary>
    /// help topics; None shows no topic
    /// </summary>
    public enum HelpMode {
        None,
        System,
        Controls,
        Exit,
        Coins,
        Food,
        Zoom,
        Touch_Rotation,
        Touch_Look,
        Touch_Center
    }
}
