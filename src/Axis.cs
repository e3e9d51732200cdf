/// <summary>
/// Three choices: X and Y together, X alone, or Y alone.
/// </summary>
public enum Axis
{
    X_AND_Y,
    X,
    Y
}
