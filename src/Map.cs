using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour
{
    Dictionary<(int, int, int), Block> blocks = new Dictionary<(int, int, int), Block>();

    /// <summary>
    /// Answers for every cell: one that was never set holds an empty block.
    /// </summary>
    public Block GetBlock(int x, int y, int z)
    {
        Block block;
        if (blocks.TryGetValue((x, y, z), out block))
        {
            return block;
        }
        return Block.Empty;
    }

    public void SetBlock(int x, int y, int z, Block block)
    {
        blocks[(x, y, z)] = block;
    }
}
