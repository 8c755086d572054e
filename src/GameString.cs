/*
 * Public-field record holding a string with a position and a time value; new instances are empty,
 * at -1000, 1000 negative, with time 60.
 */
using System;

namespace ExplodeIt
{
    class GameString
    {
        public int x;
        public int y;
        public String str;
        public int time;

        public GameString()
        {
            this.str = "";
            x = y = -1000;
            time = 60;
        }
    }
}
