/// <summary>
/// Three shape kinds: Box, Line and Circle.
/// </summary>
public enum GizmoType
{
    Box,
    Line,
    Circle
}
