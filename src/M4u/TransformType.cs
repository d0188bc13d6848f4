namespace M4u
{
    /// <summary>
    /// Z 
    /// ^ 	Y
    /// | /
    /// -------x
    /// </summary>
    public enum TransformType
    {
        /// <summary>
        /// Grouped by three as position, rotation, scale, so value / 3 picks the group and value %
        /// 3 the axis.
        /// </summary>
        Px,
        Py,
        Pz,
        Rx,
        Ry,
        Rz,
        Sx,
        Sy,
        Sz
    }
}
