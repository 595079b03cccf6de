namespace Colina.Puzzles
{
    /// <summary>The shelf that takes the books.</summary>
    public class Colina_Puzzle_ShelfBooks : Colina_Puzzle
    {
    }
}
