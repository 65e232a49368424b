/*
 * Option sets for a touch camera: scroll damping, the plane it moves on, perspective zoom method
 * and snap angle.
 */
namespace BitBenderGames
{
    public enum AutoScrollDampMode
    {
        DEFAULT,
        SLOW_FADE_OUT,
        CUSTOM
    }

    public enum CameraPlaneAxes
    {
        XY_2D_SIDESCROLL,
        XZ_TOP_DOWN
    }

    public enum PerspectiveZoomMode
    {
        FIELD_OF_VIEW,
        TRANSLATION
    }

    public enum SnapAngle
    {
        Straight_0_Degrees,
        Diagonal_45_Degrees
    }
}
