/*
 * Holds four per-game counters, all set to zero at construction.
 */
namespace Calbedex
{
    public class Scores
    {
        public int scoremax, emeraudes, box, monstres;

        public Scores()
        {
            this.monstres = this.box = this.emeraudes = this.scoremax = 0;
        }
    }
}
