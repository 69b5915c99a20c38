using UnityEngine;

public class MazeGenerator : MonoBehaviour
{
    public static Maze maze;
    // Start is called before the first frame update
    void Start()
    {
        // 20x20 cells gives a 41x41 grid. Other scripts read the maze from their own Start.
        MazeGenerator.maze = new Maze(20,20);
        MazeGenerator.maze.generate();
    }
}
