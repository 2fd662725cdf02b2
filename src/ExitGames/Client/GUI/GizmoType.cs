namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Gizmo types that are available from Exit Games.
    /// </summary>
    public enum GizmoType
    {
        /// <summary>
        /// Values follow declaration order, with WireSphere as 0.
        /// </summary>
        WireSphere,
        Sphere,
        WireCube,
        Cube
    }
}
