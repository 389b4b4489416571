/*
 * Keeps the explosion particles that fly out from a point, fade and expire. AddExplosion stamps
 * each new particle with the game time. UpdateParticles moves and fades them and removes those
 * older than MaxAge. DrawExplosion draws the rest, offset by the map's scroll.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex {
   class Particles {
      public struct ParticleData {
         public Vector2 Position;
         public Vector2 Direction;   // pixels par milliseconde
         public float Size;
         public double BirthTime;
         public float MaxAge;
         public Color ModColor;
      };

      public List<ParticleData> particleList = new List<ParticleData>();
      Random random = new Random();

      public void AddExplosion(float x, float y, int numberOfParticles, float size, float maxAge, GameTime gameTime) {
         for (int i = 0; i < numberOfParticles; i++) {
            ParticleData particle = new ParticleData();
            particle.Position = new Vector2(x, y);
            // Each particle takes its own slice of the circle, jittered within it: of 8 particles,
            // number 2 heads between 90 and 135 degrees, so a burst spreads evenly.
            float angle = MathHelper.TwoPi * (i + (float)random.NextDouble()) / numberOfParticles;
            float speed = 0.05f + 0.1f * (float)random.NextDouble();
            particle.Direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * speed;
            particle.Size = size;
            particle.BirthTime = gameTime.TotalGameTime.TotalMilliseconds;
            particle.MaxAge = maxAge;
            particle.ModColor = Color.White;
            particleList.Add(particle);
         }
      }

      public void UpdateParticles(GameTime gameTime) {
         // Walks backwards so that RemoveAt does not shift an unvisited particle into the current
         // index.
         for (int i = particleList.Count - 1; i >= 0; i--) {
            ParticleData particle = particleList[i];
            double age = gameTime.TotalGameTime.TotalMilliseconds - particle.BirthTime;
            if (age > particle.MaxAge) {
               particleList.RemoveAt(i);
            } else {
               particle.Position += particle.Direction * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
               // Fades linearly: at half its MaxAge a particle is drawn at half strength.
               particle.ModColor = Color.White * (1 - (float)(age / particle.MaxAge));
               // ParticleData is a struct, so the changed copy must be stored back into the list.
               particleList[i] = particle;
            }
         }
      }

      public void DrawExplosion(SpriteBatch spriteBatch, Texture2D explosionTexture, Map map) {
         Vector2 origin = new Vector2(explosionTexture.Width / 2, explosionTexture.Height / 2);
         for (int i = 0; i < particleList.Count; i++) {
            ParticleData particle = particleList[i];
            particle.Position.X -= Map.startX; particle.Position.Y -= Map.startY;
            // A scale of Size / width draws the texture Size pixels wide, centred on the position.
            spriteBatch.Draw(explosionTexture, particle.Position, null, particle.ModColor, 0, origin, particle.Size / explosionTexture.Width, SpriteEffects.None, 1);
         }
      }
   }
}
