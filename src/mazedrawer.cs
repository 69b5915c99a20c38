/*
 * Instantiates the scene geometry for MazeGenerator.maze at startup, one grid cell at a time, with
 * row i along world x and column j along world z, each cell 3 units wide. Border wall cells become
 * full blocks. Interior wall cells become a thin post with an arm toward each neighbouring wall
 * cell, so walls read as connected panels. Open cells get a floor block and a 10% chance of a
 * randomly placed branch.
 */
using Random = System.Random;
using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class MazeDrawer : MonoBehaviour
{
    public GameObject floor;
    public GameObject wall;
    public GameObject branch;
    public float wall_height;
    public float cube_w;
    public float cube_h;
    public float thick_mod;

    // Start is called before the first frame update
    void Start()
    {
        
        int maze_w = MazeGenerator.maze.w;
        int maze_h = MazeGenerator.maze.h;
        Random rnd = new Random();
        // These assignments replace any Inspector values for the sizes.
        wall_height = 9;
        cube_w = 3f;
        cube_h = 3f;
        thick_mod = 0.2f;
        for (int i = 0; i < maze_h; i++) {
            for (int j = 0; j < maze_w; j++) {
                // Every object starts at y = -4.5, and wall cells are lifted by the wall height to
                // y = 4.5.
                Vector3 p = new Vector3(i*cube_w, -(wall_height*1f/2f), j*cube_h);
                if (MazeGenerator.maze.get_at(i,j)) {
                    p[1] += wall_height;
                    if (i == 0 || j == 0 || i==maze_h-1 || j == maze_w-1) {
                        GameObject w = (GameObject) Instantiate(this.wall, p, transform.rotation);
                        w.transform.localScale = new Vector3(cube_h, wall_height, cube_w);
                        continue;
                    }
                    GameObject wm = (GameObject) Instantiate(this.wall, p, transform.rotation);
                    wm.transform.localScale = new Vector3(cube_h*this.thick_mod, wall_height, cube_w*this.thick_mod);
                    // Arm length between the post and the cell edge. With cube 3 and thick_mod 0.2
                    // the post is 0.6 wide and wall_x = 1.2, so each arm is centred 0.9 from the
                    // cell centre and spans 0.3 to 1.5 from it.
                    float wall_x = (cube_h - cube_h*this.thick_mod)/2;
                    float wall_z = (cube_w - cube_w*this.thick_mod)/2;
                    // Each arm shifts p and then shifts it back, so the next neighbour test starts
                    // from the cell centre. Border cells never reach here, so i ± 1 and j ± 1 stay
                    // inside the grid.
                    if (MazeGenerator.maze.get_at(i-1,j)) {
                        p[0] -= (cube_h/2 - wall_x/2);
                        GameObject mw = (GameObject) Instantiate(this.wall, p, transform.rotation);
                        mw.transform.localScale = new Vector3(wall_x,wall_height, cube_w*this.thick_mod);
                        p[0] += (cube_h/2 - wall_x/2);
                    }
                    if (MazeGenerator.maze.get_at(i+1,j)) {
                        p[0] += (cube_h/2 - wall_x/2);
                        GameObject mw = (GameObject) Instantiate(this.wall, p, transform.rotation);
                        mw.transform.localScale = new Vector3(wall_x, wall_height, cube_w*this.thick_mod);
                        p[0] -= (cube_h/2 - wall_x/2);
                    }
                    if (MazeGenerator.maze.get_at(i, j-1)) {
                        p[2] -= (cube_w/2 - wall_z/2);
                        GameObject mw = (GameObject) Instantiate(this.wall, p, transform.rotation);
                        mw.transform.localScale = new Vector3(cube_h*this.thick_mod, wall_height, wall_z);
                        p[2] += (cube_w/2 - wall_z/2);
                    }
                    if (MazeGenerator.maze.get_at(i, j+1)) {
                        p[2] += (cube_w/2 - wall_z/2);
                        GameObject mw = (GameObject) Instantiate(this.wall, p, transform.rotation);
                        mw.transform.localScale = new Vector3(cube_h*this.thick_mod, wall_height,wall_z);
                        p[2] -= (cube_w/2 - wall_z/2);
                    }
                }
                else {
                    GameObject f = (GameObject ) Instantiate(
                        this.floor, p, 
                        transform.rotation );
                    f.transform.localScale = new Vector3(
                        cube_w, wall_height, cube_h
                    );
                    if (rnd.NextDouble() <= 0.1) {
                        // Branches are offset up to 1.5 either way in x and z, which keeps them
                        // within the 3-unit cell. They sit at height 0.65 and are turned by a
                        // random whole yaw of 0 to 179 degrees.
                        p[0] += (float) rnd.NextDouble() * 3 - 1.5f;
                        p[1] = 0.65f;
                        p[2] += ((float) rnd.NextDouble() * 3 - 1.5f);
                        Instantiate(this.branch, p,Quaternion.Euler(new Vector3(0,rnd.Next(0, 180), 0)));
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
