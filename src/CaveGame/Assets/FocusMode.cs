namespace Assets {
    /// <summary>
    /// what the camera does: follow the hero, show the turn phase, look through the focus or
    /// wander over the demo cave
    /// </summary>
    public enum FocusMode {
        Follow,
        Strategic,
        Ego,
        Demo
    }
}
