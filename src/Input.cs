/*
 * Bundles ten boolean flags for directions, buttons, start and exit, and the constructor sets
 * every one to false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Calbedex {
   class Input {
      public bool right, left, up, down, X, Y, A, B, start, exit;
      public Input() {
         exit = start = B = A = Y = X = down = up = left = right = false;
      }
   }
}
