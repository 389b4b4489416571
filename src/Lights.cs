/*
 * Keeps a list of light particles, each holding a position, a scale, a type, and the map cell and
 * layer it came from. The constructor loads six textures into slots 1 to 6, so a particle's type
 * indexes its texture directly. UpdateParticles removes particles that fall outside a window
 * around Map.startX and Map.startY and hands each back to the map as a tile. DrawLights draws the
 * remaining particles offset by those same values.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Calbedex {
   class Lights {
      public struct ParticleData {
         public Vector2 Position;
         public float Scaling;
         public Color ModColor;
         public int glow;
         public int timer;
         public int sens;
         public int beginX;
         public int beginY;
         public int beginLayer;
         public int type;
      };

      public List<ParticleData> particleList = new List<ParticleData>();
      public Texture2D[] lightTexture;
      public Lights(ContentManager Content) {
         int tot = 6;
         // Length tot + 1 leaves index 0 empty, so types 1 to 6 map straight to array indices.
         lightTexture = new Texture2D[tot + 1];
         for (int i = 1; i <= tot; i++) {
            lightTexture[i] = Content.Load<Texture2D>("Lights//light" + i);
         }
      }
      public void AddLight(float x, float y, float scaling, int begx, int begy, int layer, int type) {
         Vector2 pos = new Vector2(x, y);
         AddLightParticle(pos, scaling, begx, begy, layer, type);
      }
      public void AddLightParticle(Vector2 position, float scaling, int begx, int begy, int layer, int type) {
         ParticleData particle = new ParticleData();
         particle.Position = position; particle.Scaling = scaling;
         particle.ModColor = Color.White;
         particle.glow = 3;
         particle.timer = particle.sens = 1;
         particle.type = type;
         particle.beginX = begx; particle.beginY = begy; particle.beginLayer = layer;
         particleList.Add(particle);
      }
      public void DrawLights(SpriteBatch spriteBatch) {

         for (int i = 0; i < particleList.Count; i++) {
            ParticleData particle = particleList[i];
            // particle is a copy of the list element, so this shift affects only the draw and
            // leaves the stored position unchanged.
            particle.Position.X -= Map.startX; particle.Position.Y -= Map.startY;
            // Type picks the draw origin: types up to 2 use (256,256), 3 uses (512,0), 4 and 6 use
            // the top-left corner, and 5 uses (245,0). Types above 6 draw nothing.
            if (particle.type <= 2)
               spriteBatch.Draw(lightTexture[particle.type], particle.Position, null, particle.ModColor, 0, new Vector2(256, 256), particle.Scaling, SpriteEffects.None, 1);
            else if (particle.type == 3)
               spriteBatch.Draw(lightTexture[particle.type], particle.Position, null, particle.ModColor, 0, new Vector2(512, 0), particle.Scaling, SpriteEffects.None, 1);
            else if (particle.type == 4 || particle.type == 6)
               spriteBatch.Draw(lightTexture[particle.type], particle.Position, null, particle.ModColor, 0, new Vector2(0, 0), particle.Scaling, SpriteEffects.None, 1);
            else if (particle.type == 5)
               spriteBatch.Draw(lightTexture[particle.type], particle.Position, null, particle.ModColor, 0, new Vector2(245, 0), particle.Scaling, SpriteEffects.None, 1);

         }
      }
      public void UpdateParticles(Map map) {
         // Walking backwards lets RemoveAt run without skipping the element that slides into the
         // current index.
         for (int i = particleList.Count - 1; i >= 0; i--) {
            ParticleData particle = particleList[i];
            if (OnScreen(particle) == 0) {
               // The tile id is 75 plus type, so type 1 gives 76 and type 6 gives 81, placed at
               // the particle's origin cell and layer.
               map.TransformLightIntoTile(particle.beginX, particle.beginY, 76 + particle.type - 1, particle.beginLayer);
               particleList.RemoveAt(i);
            }
         }
      }

      public void destroyLights() {
         for (int i = particleList.Count - 1; i >= 0; i--) {
            particleList.RemoveAt(i);
         }
      }

      /// <summary>
      /// The bounds are strict: with startX 0, X = -640 and X = 1280 both count as off screen and
      /// return 0.
      /// </summary>
      public static int OnScreen(ParticleData particle) {
         if (particle.Position.X > Map.startX - 640 && particle.Position.X < Map.startX + 1280 &&
             particle.Position.Y > Map.startY - 480 && particle.Position.Y < Map.startY + 960) return 1;
         return 0;
      }

   }
}
