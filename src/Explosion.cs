/*
 * Plain record of public integer fields, all of which the constructor sets to zero.
 */
namespace ExplodeIt
{
    class Explosion
    {
        public int x;
        public int y;
        public int size;
        public int bitmap;
        public int frame;

        public Explosion()
        {
            this.frame = 0;
            this.x = this.y = this.size = 0;
            this.bitmap = 0;
        }
    }
}
