/*
 * Runs the game's particle effects: an after-image trail that follows a moving point, plus splash,
 * beam and smoke bursts triggered at a position. cParticleManager.LoadContent must run first,
 * because the splash, beam and smoke constructors set the static list and texture that their
 * static Do methods use, and a Do call made earlier would hit a null list. Each frame, Update
 * moves the trail emitter, adds trail particles and ages every particle, removing those whose TTL
 * reaches zero. Draw then renders the trail, splash, beam and smoke in that order.
 * cParticleTrailSparkles follows the trail pattern but adds random drift and colour.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    public class cParticleManager
    {
        /// <summary>
        /// The trail emitter keeps its particles per instance, while splash, beam and smoke keep
        /// theirs in static fields so that the static Do methods can reach them.
        /// </summary>
        cParticleTrailAfterImage trailAfterImage;
        cParticleSplash splash;
        cParticleBeam beam;
        cParticleSmoke smoke;

        /// <summary>
        /// Calling this again replaces the static splash, beam and smoke lists with new empty ones,
        /// which drops any particles that are still alive.
        /// </summary>
        public void LoadContent(Texture2D TrailAfterImageIn, Texture2D TrailSparklesIn, Vector2 TrailPosition, Texture2D BeamIn, Texture2D SplashIn, Texture2D SmokeIn) 
        {
            trailAfterImage = new cParticleTrailAfterImage(TrailAfterImageIn, TrailPosition);
            beam = new cParticleBeam(BeamIn);
            splash = new cParticleSplash(SplashIn);
            smoke = new cParticleSmoke(SmokeIn);
        }

        /// <summary>
        /// These static pass-throughs let game code trigger a burst without holding the manager,
        /// but they still depend on LoadContent having run.
        /// </summary>
        static public void DoSplash(Vector2 PositionIn)
        {
            cParticleSplash.DoSplash(PositionIn);
        }

        static public void DoBeam(Vector2 PositionIn)
        {
            cParticleBeam.DoBeam(PositionIn);
        }

        static public void DoSmoke(Vector2 PositionIn)
        {
            cParticleSmoke.DoSmoke(PositionIn);
        }

        /// <summary>
        /// The emitter is moved before its Update, so the trail particles added this frame spawn at
        /// the current position.
        /// </summary>
        public void Update(Vector2 TrailPositionIn, Vector2 [] PowerCowSparklesIn) 
        {
            trailAfterImage.EmitterLocation = TrailPositionIn;
            trailAfterImage.Update();

            splash.Update();
            beam.Update();
            smoke.Update();
        }

        /// <summary>
        /// The caller must already have begun the SpriteBatch, because the particle Draw calls
        /// issue sprites without calling Begin or End.
        /// </summary>
        public void Draw(SpriteBatch SpriteBatchIn) {
            trailAfterImage.Draw(SpriteBatchIn);
            splash.Draw(SpriteBatchIn);
            beam.Draw(SpriteBatchIn);
            smoke.Draw(SpriteBatchIn);
        }
    }

    /// <summary>
    /// Continuous emitter: each Update adds five motionless particles at 35% white that last 8
    /// updates, which leaves a short after-image behind a moving point.
    /// </summary>
    public class cParticleTrailAfterImage
    {
        List<cParticle> particles;
        Texture2D trailTexture;

        public Vector2 EmitterLocation { get; set; }

        public cParticleTrailAfterImage(Texture2D TrailIn, Vector2 location)
        {
            EmitterLocation = location;
            trailTexture = TrailIn;
            particles = new List<cParticle>();
        }

        /// <summary>
        /// New particles are aged in the same call that adds them, so a batch born with TTL 8 is
        /// drawn after 7 updates and removed on the 8th, which keeps 7 batches × 5 = 35 particles
        /// alive in steady state.
        /// </summary>
        public void Update()
        {
            int total = 5;

            for (int i = 0; i < total; i++)
            {
                particles.Add(GenerateNewTrailParticle());
            }

            // When a particle is removed, the index steps back so the slot that the next particle
            // shifted into is checked; without this, that particle would skip an update.
            for (int particle = 0; particle < particles.Count; particle++)
            {
                particles[particle].Update();
                if (particles[particle].TTL <= 0)
                {
                    particles.RemoveAt(particle);
                    particle--;
                }
            }
        }

        private cParticle GenerateNewTrailParticle()
        {
            Texture2D texture = trailTexture;
            Vector2 position = EmitterLocation;
            Vector2 velocity = new Vector2(0f, 0f);
            float angle = 0;
            float angularVelocity = 0;
            Color color = Color.White;
            // Multiplying a Color by a float scales alpha as well as RGB.
            color *= .35f;
            float size = (float)cUtility.RandomDouble();
            int ttl = 8;

            return new cParticle(texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Draw(spriteBatch);
            }
        }
    }

    /// <summary>
    /// Same lifecycle as the trail emitter, but each particle gets a random velocity and colour and
    /// lives 50 updates.
    /// </summary>
    public class cParticleTrailSparkles
    {
        List<cParticle> particles;
        Texture2D trailTexture;

        public Vector2 EmitterLocation { get; set; }

        public cParticleTrailSparkles(Texture2D TrailIn, Vector2 location)
        {
            EmitterLocation = location;
            trailTexture = TrailIn;
            particles = new List<cParticle>();
        }

        public void Update()
        {
            int total = 5;

            for (int i = 0; i < total; i++)
            {
                particles.Add(GenerateNewTrailParticle());
            }

            for (int particle = 0; particle < particles.Count; particle++)
            {
                particles[particle].Update();
                if (particles[particle].TTL <= 0)
                {
                    particles.RemoveAt(particle);
                    particle--;
                }
            }
        }

        private cParticle GenerateNewTrailParticle()
        {
            Texture2D texture = trailTexture;
            Vector2 position = EmitterLocation;
            // Each velocity component is RandomDouble()*2-1, which spreads around zero; for
            // example, 0.25 gives -0.5.
            Vector2 velocity = new Vector2(1f * (float)(cUtility.RandomDouble() * 2d - 1d), 1f * (float)(cUtility.RandomDouble() * 2d - 1d));
            float angle = 0;
            float angularVelocity = 0;
            Color color = new Color((float)cUtility.RandomDouble(), (float)cUtility.RandomDouble(), (float)cUtility.RandomDouble(), (float)cUtility.RandomDouble());
            float size = (float)cUtility.RandomDouble();
            int ttl = 50;

            return new cParticle(texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Draw(spriteBatch);
            }
        }
    }

    /// <summary>
    /// Burst emitter: nothing spawns on Update. DoSplash adds eight particles at once, and Update
    /// only ages and removes them.
    /// </summary>
    public class cParticleSplash
    {
        static List<cParticle> particles;
        static Texture2D splashTexture;

        static public Vector2 EmitterLocation { get; set; }

        /// <summary>
        /// The constructor writes static fields, so the texture and list of the most recent
        /// instance serve every DoSplash call.
        /// </summary>
        public cParticleSplash(Texture2D SplashIn)
        {
            splashTexture = SplashIn;
            particles = new List<cParticle>();
        }

        /// <summary>
        /// The shared EmitterLocation is set before generating, because GenerateNewSplashParticle
        /// reads it for each particle's position.
        /// </summary>
        static public void DoSplash(Vector2 PositionIn)
        {
            EmitterLocation = PositionIn;

            int total = 8;

            for (int i = 0; i < total; i++)
            {
                particles.Add(GenerateNewSplashParticle());
            }
        }


        public void Update()
        {
            for (int particle = 0; particle < particles.Count; particle++)
            {
                particles[particle].Update();
                if (particles[particle].TTL <= 0)
                {
                    particles.RemoveAt(particle);
                    particle--;
                }
            }
        }

        static private cParticle GenerateNewSplashParticle()
        {
            Texture2D texture = splashTexture;
            Vector2 position = EmitterLocation;
            Vector2 velocity = new Vector2(0f, 0f);
            float angle = 0;
            // Spin is 0.2*(r*2-1) per update, so r = 0.75 gives 0.1, and TTL is 10 plus
            // RandomRange(0, 15).
            float angularVelocity = 0.2f * (float)(cUtility.RandomDouble() * 2 - 1);
            Color color = Color.White;
            color *= .5f;
            float size = .53f;
            int ttl = 10 + cUtility.RandomRange(0, 15);

            return new cParticle(texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Draw(spriteBatch);
            }
        }
    }

    /// <summary>
    /// Burst emitter like the splash, but each DoSmoke call scatters 650 particles around the given
    /// point.
    /// </summary>
    public class cParticleSmoke
    {
        static List<cParticle> particles;
        static Texture2D smokeTexture;

        static public Vector2 EmitterLocation { get; set; }
        
        public cParticleSmoke(Texture2D SmokeIn)
        {
            smokeTexture = SmokeIn;
            particles = new List<cParticle>();
        }

        static public void DoSmoke(Vector2 PositionIn)
        {
            EmitterLocation = PositionIn;

            // Repeated calls add to the same shared list, so bursts that overlap stack their
            // particle counts.
            int total = 650;

            for (int i = 0; i < total; i++)
            {
                particles.Add(GenerateNewSmokeParticle());
            }
        }

        public void Update()
        {
            for (int particle = 0; particle < particles.Count; particle++)
            {
                particles[particle].Update();
                if (particles[particle].TTL <= 0)
                {
                    particles.RemoveAt(particle);
                    particle--;
                }
            }
        }

        static private cParticle GenerateNewSmokeParticle()
        {
            Texture2D texture = smokeTexture;
            // Each axis is offset by RandomRange(-80, 80), which scatters the cloud over a square
            // about 160 pixels wide.
            Vector2 position = EmitterLocation + new Vector2(cUtility.RandomRange(-80, 80), cUtility.RandomRange(-80, 80));
            // Horizontal speed is 2*(r*3-1), so r = 0.5 gives 1. Vertical speed is -(r+1.2), so r
            // = 0.5 gives -1.7, which moves the particle up the screen.
            Vector2 velocity = new Vector2(2f * (float)(cUtility.RandomDouble() * 3d - 1d), -1f * (float)(cUtility.RandomDouble() + 1.2));
            float angle = cUtility.RandomRange(0, 365);
            float angularVelocity = .4f;
            Color color = Color.White;
            color *= .35f;
            float size = 1;
            int ttl = cUtility.RandomRange(15, 22);

            return new cParticle(texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Draw(spriteBatch);
            }
        }
    }

    /// <summary>
    /// Burst emitter: DoBeam picks one colour and adds 25 particles in it, all starting at the same
    /// point.
    /// </summary>
    public class cParticleBeam
    {
        static List<cParticle> particles;
        static Texture2D beamTexture;

        static public Vector2 EmitterLocation { get; set; }

        public cParticleBeam(Texture2D BeamIn)
        {
            beamTexture = BeamIn;
            particles = new List<cParticle>();
        }

        static public void DoBeam(Vector2 PositionIn)
        {
            EmitterLocation = PositionIn;

            // The single colour for the whole burst is halved, which halves alpha as well as RGB.
            Color tempColor = GetColor();
            tempColor *= 0.5f;

            for (int i = 0; i < 25; i++)
            {
                particles.Add(GenerateNewBeamParticle(tempColor));
            }
        }

        /// <summary>
        /// Maps RandomRange(0,6) to cUtility.GetColor with the same index; Color.White is returned
        /// only when the result falls outside 0 to 6.
        /// </summary>
        static private Color GetColor()
        {
            switch (cUtility.RandomRange(0,6))
            {
                case 0: return cUtility.GetColor(0);
                case 1: return cUtility.GetColor(1);
                case 2: return cUtility.GetColor(2);
                case 3: return cUtility.GetColor(3);
                case 4: return cUtility.GetColor(4);
                case 5: return cUtility.GetColor(5);
                case 6: return cUtility.GetColor(6);
            }
            return Color.White;
        }

        public void Update()
        {
            for (int particle = 0; particle < particles.Count; particle++)
            {
                particles[particle].Update();
                if (particles[particle].TTL <= 0)
                {
                    particles.RemoveAt(particle);
                    particle--;
                }
            }
        }

        static private cParticle GenerateNewBeamParticle(Color ColorIn)
        {
            Texture2D texture = beamTexture;
            Vector2 position = EmitterLocation;
            // Particles move down the screen by RandomRange(2, 10) each update; TTL is 5 +
            // RandomRange(5, 19), so a roll of 12 gives 17 updates.
            Vector2 velocity = new Vector2(0f, cUtility.RandomRange(2, 10));
            float angle = 0;
            float angularVelocity = 0;
            Color color = ColorIn;
            float size = (float)(cUtility.RandomDouble());
            int ttl = 5 + cUtility.RandomRange(5, 19);

            return new cParticle(texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Draw(spriteBatch);
            }
        }
    }
}
