/// <summary>
/// With a private constructor, only the two shared instances Empty and Solid ever exist, and
/// callers read them through IsSolid.
/// </summary>
public class Block
{
    public static readonly Block Empty = new Block(false);
    public static readonly Block Solid = new Block(true);

    bool solid;

    Block(bool solid)
    {
        this.solid = solid;
    }

    public bool IsSolid()
    {
        return solid;
    }
}
