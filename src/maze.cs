/*
 * Builds a random maze as a boolean grid in which true is a wall. The constructor sizes the grid
 * at 2n+1 per side, so cells sit on odd indices and the walls between them on even ones. generate
 * fills the grid by recursive-backtracker carving (the only type the constructor sets) or by
 * recursive division, then opens one exit in the border. get_at is the read side used by the
 * drawer and the enemy.
 */
using System;

using Random = System.Random;

public class Maze
{

    public int w, h;
    /// <summary>
    /// Indexed [row, column], with rows counted against h and columns against w; true is a wall.
    /// </summary>
    private bool[,] matrix;
    private Random rnd;

    private string type;

    public Maze(int w, int h) {
        this.type = "rbt";
        // 20 cells per side gives a 41 by 41 grid, with indices 0 and 40 on the border.
        this.w = w*2+1;
        this.h = h*2+1;
        this.rnd = new Random();
        this.matrix = new bool[this.h,this.w];
        for (int i = 0; i < this.h; i++) {
            for (int j = 0; j < this.w; j++) {
                if (i == 0 || j == 0 || i == this.h - 1 || j == this.w - 1) {
                    this.matrix[i,j] = true;
                }
                else {
                    this.matrix[i, j] = false;
                }
            }
        }
    }

    /// <summary>
    /// Recursive division over the region bounded by walls at x1..x2 and y1..y2. It stops at width
    /// or height 2, and half the time for regions at most 9 by 9. New walls sit on even offsets:
    /// for x1 = 0 and x2 = 40, (Next(0, 19) + 1) * 2 gives columns 2 to 38.
    /// </summary>
    private void add_walls(int x1, int y1, int x2, int y2) {
        if (x2-x1 == 2 || y2 - y1==2) return;
        if ((x2-x1) <= 9 && (y2-y1) <= 9 && this.rnd.NextDouble() < 0.5) {
            return;
        }
        int y = y1 + (this.rnd.Next(0, (y2-y1-2)/2) + 1) * 2;
        int x = x1 + (this.rnd.Next(0, (x2-x1-2)/2) + 1) * 2;
        for (int i = y1 + 1; i < y2; i++) {
            this.matrix[i, x] = true;
        }
        for (int j = x1 + 1; j < x2; j++) {
            this.matrix[y, j] = true;
        }

        // Next(0, 3) yields 0 to 2, so the fourth opening is always made and exactly one of the
        // first three is skipped. Openings land on odd offsets; for y1 = 0 and y = 4 the first one
        // is row 1.
        int rm = this.rnd.Next(0,3);
        if (rm != 0) {
            int doorx = y1 + (this.rnd.Next((y-y1-2))/2 + 1) * 2 - 1;
            this.matrix[doorx, x] = false;
        }
        if (rm != 1) {
            int doory = x + (this.rnd.Next((x2-x-2))/2 + 1) * 2 - 1;
            this.matrix[y, doory] = false;
        }
        if (rm != 2) {
            int doorx = y + (this.rnd.Next((y2-y-2))/2 + 1) * 2 - 1;
            this.matrix[doorx, x] = false;
        }
        if (rm != 3) {
            int doory = x1 + (this.rnd.Next((x-x1-2))/2 + 1) * 2 - 1;
            this.matrix[y, doory] = false;
        }
        this.add_walls(x1,y1,x,y);
        this.add_walls(x,y1,x2,y);
        this.add_walls(x1,y, x, y2);
        this.add_walls(x, y, x2, y2);
    }

    /// <summary>
    /// Recursive backtracker: marks cell (y, x) open, then repeatedly picks a random direction. If
    /// the cell two steps away is unvisited, it removes the wall between and recurses. The loop
    /// ends when every neighbour two steps away is visited or lies outside the interior; y == 1 or
    /// x == w - 2 means there is none on that side.
    /// </summary>
    private void dfs(int y, int x, ref bool[,] visited, int iter) {
        visited[y, x] = true;
        this.matrix[y,x] = false;
        if (x == 0 || y == 0 || x == this.w-1 || y == this.h-1) {
            return;
        }
        while (true) {
            if ((y > 1 && visited[y-2,x] || y==1) &&
                (x > 1 && visited[y,x-2] || x==1) &&
                (y < this.h - 2 && visited[y+2,x] || y == this.h - 2) &&
                (x < this.w - 2 && visited[y,x+2] || x == this.w - 2)
            ) {
                break;
            }
            int dir = this.rnd.Next(0,4);
            if (dir == 0 && y > 1 && this.matrix[y-1,x] && !visited[y-2,x]) {
                this.matrix[y-1,x] = false;
                this.dfs(y-2,x, ref visited, iter+1);
            }
            if (dir == 1 && x > 1 && this.matrix[y,x-1] && !visited[y,x-2]) {
                this.matrix[y,x-1] = false;
                this.dfs(y,x-2, ref visited, iter+1);
            }
            if (dir == 2 && y < this.h - 2 && this.matrix[y+1,x] && !visited[y+2,x]) {
                this.matrix[y+1,x] = false;
                this.dfs(y+2,x, ref visited, iter+1);
            }
            if (dir == 3 && x < this.w - 2 && this.matrix[y,x+1] && !visited[y,x+2]) {
                this.matrix[y,x+1] = false;
                this.dfs(y,x+2, ref visited, iter+1);
            }
        }

    }

    private void rbt() {
        // Border cells start visited so carving never crosses them.
        bool[,] visited = new bool[this.h, this.w];
        for (int i = 0; i < this.h; i++) {
            for (int j = 0; j < this.w; j++) {
                this.matrix[i,j] = true;
                if (i == 0 || j == 0 || i == this.h-1 || j == this.w-1) {
                    visited[i,j] = true;
                }
                else {
                    visited[i,j] = false;
                }
            }
        }
        this.dfs(1,1, ref visited, 0);

        // Opens 4 by 4 rooms. With h = 41 there are 9 block rows and 9 block columns, every other
        // one is tried with a 40% chance each, and the half-block shift places block 0 at cells 2
        // to 5.
        int block_size = 4;
        int rows = (this.h-2)/block_size;
        int cols = (this.w-2)/block_size;

        for (int row = 0; row < rows; row += 2) {
            for (int col = 0; col < cols; col += 2) {
                double remove_walls = this.rnd.NextDouble();
                if (remove_walls >= 0.4) {
                    continue;
                }
                for (int i = row*block_size; i < (row+1)*block_size; i++) {
                    for (int j = col*block_size; j < (col+1)*block_size; j++) {
                        this.matrix[i + block_size/2, j + block_size/2] = false;
                    }
                }
            }
        }
    }

    public void generate() {
        if (this.type == "subdiv") {
            this.add_walls(0,0,this.w-1,this.h-1);
        }
        if (this.type == "rbt") {
            this.rbt();
        }
        // Exit gap in the last row, one column in from the corner.
        this.matrix[this.h-1,this.w-2] = false;
    }

    /// <summary>
    /// x is the row and y the column; anything outside the grid counts as wall.
    /// </summary>
    public bool get_at(int x, int y) {
        if (x < 0 || x >= this.h || y < 0 || y >= this.w) {
            return true;
        }
        return this.matrix[x,y];
    }
}
