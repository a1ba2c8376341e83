/// <summary>
/// Names one of the three axes a rotation turns about.
/// </summary>
public enum RotateAxis
{
	x,
	y,
	z
}
