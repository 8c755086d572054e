/*
 * Plain mutable record with public fields and no behavior; the constructor starts it at -100 for
 * position and destination, -1 for bx and by, and zero for speed, frame and type.
 */
namespace ExplodeIt
{
    class Cell
    {
        public int x;
        public int y;
        public int dest_x;
        public int dest_y;
        public int frame;
        public int type;
        public int bx;
        public int by;

        public double x_speed;
        public double y_speed;

        public Cell()
        {
            x_speed = 0.0;
            y_speed = 0.0;
            this.frame = 0;
            this.type = 0;
            // The chained assignment gives dest_x and x the same -100, so a new cell's position
            // matches its destination.
            this.x = this.dest_x = -100;
            this.y = this.dest_y = -100;
            this.bx = -1;
            this.by = -1;
        }
    }
}
