// Stand-in for the Unity engine's built-in components (Camera, Canvas, Animation, ParticleSystem,
// AudioSource, CanvasRenderer, Sprite, Texture2D): they hold state and record calls; nothing is
// drawn or heard. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Behaviour {
        /// <summary>
        /// The first active Camera tagged MainCamera.
        /// </summary>
        public static Camera main {
            get {
                // The stub returns the first active object tagged MainCamera that has any Camera,
                // even a disabled one, whereas Unity's Camera.main only considers enabled cameras.
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null) {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour {
    }

    public class CanvasRenderer : Component {
        public float alpha = 1f;

        public void SetAlpha(float aAlpha) {
            alpha = aAlpha;
        }
    }

    public class ParticleSystem : Component {
        public int emitted;

        public void Emit(int aCount) {
            // Only adds to a counter; unlike Unity's ParticleSystem.Emit, no particles are
            // created.
            emitted += aCount;
        }
    }

    public class AudioSource : Behaviour {
        public float volume = 1f;
        public int playCount;

        public void Play() {
            playCount++;
        }
    }

    public class AnimationEvent {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object {
        public float length;
        internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent aEvent) {
            m_events.Add(aEvent);
        }
    }

    /// <summary>
    /// Plays named clips on the simulated clock and sends each clip event's message to its object.
    /// </summary>
    public class Animation : Behaviour {
        private Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();
        private AnimationClip m_playing;
        private float m_time;

        public bool IsPlaying(string aName) {
            return m_playing != null && m_playing.name == aName;
        }

        public void AddClip(AnimationClip aClip, string aName) {
            aClip.name = aName;
            m_clips = new Dictionary<string, AnimationClip>(m_clips) { [aName] = aClip };
        }

        public bool Play(string aName) {
            if (!m_clips.TryGetValue(aName, out AnimationClip clip)) {
                return false;
            }
            m_playing = clip;
            m_time = 0f;
            return true;
        }

        public void Stop() {
            m_playing = null;
        }

        void Update() {
            if (m_playing == null) {
                return;
            }
            AnimationClip clip = m_playing;
            float from = m_time;
            m_time += Time.deltaTime;
            foreach (AnimationEvent e in clip.m_events) {
                if ((e.time > from || from == 0f) && e.time <= m_time + 1e-6f) {
                    gameObject.SendMessage(e.functionName);
                }
            }
            if (m_playing == clip && m_time >= clip.length) {
                m_playing = null;
            }
        }
    }

    public class Texture2D : Object {
        private readonly Color[] m_pixels;

        public int width { get; }
        public int height { get; }
        /// <summary>
        /// Settable in this stub, which is how tests make a texture unreadable; Unity's
        /// Texture2D.isReadable is read-only.
        /// </summary>
        public bool isReadable { get; set; } = true;

        public Texture2D(int aWidth, int aHeight) {
            width = aWidth;
            height = aHeight;
            m_pixels = new Color[aWidth * aHeight];
        }

        public void SetPixel(int aX, int aY, Color aColor) {
            // Writes even when isReadable is false, whereas Unity's SetPixel also throws on an
            // unreadable texture.
            m_pixels[Math.Clamp(aY, 0, height - 1) * width + Math.Clamp(aX, 0, width - 1)] = aColor;
        }

        /// <summary>
        /// Throws UnityException when the texture is not readable; coordinates are clamped.
        /// </summary>
        public Color GetPixel(int aX, int aY) {
            if (!isReadable) {
                throw new UnityException("Texture '" + name + "' is not readable");
            }
            return m_pixels[Math.Clamp(aY, 0, height - 1) * width + Math.Clamp(aX, 0, width - 1)];
        }
    }

    public class Sprite : Object {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D aTexture, Rect aRect, Vector2 aPivot) {
            // The pivot argument is ignored and border stays zero, whereas Unity's Sprite.Create
            // stores the pivot.
            return new Sprite { texture = aTexture, textureRect = aRect };
        }
    }

    public interface ICanvasRaycastFilter {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility {
        /// <summary>
        /// Screen and world coordinates are the same here: the point relative to the rect's pivot.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform aRect, Vector2 aScreenPoint, Camera aCamera, out Vector2 aLocalPoint) {
            Vector3 origin = aRect.position;
            // The camera, rotation and scale are ignored and the result is always true, unlike
            // Unity, which projects through the camera onto the rect's plane.
            aLocalPoint = new Vector2(aScreenPoint.x - origin.x, aScreenPoint.y - origin.y);
            return true;
        }
    }
}
