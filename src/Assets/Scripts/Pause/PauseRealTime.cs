/*
 * Provides a frame delta and a clock from Time.realtimeSinceStartup, which ignores Time.timeScale,
 * so effects can animate while the game is paused. The first read of time or deltaTime creates a
 * hidden, persistent GameObject carrying this component. Its LateUpdate refreshes the shared
 * static values every frame.
 */
using UnityEngine;

namespace Assets.Scripts.Pause
{
    public class PauseRealTime : MonoBehaviour
    {
        private static float _deltaTime = 0;
        private static float _curPointTime;
        private static float _lastPointTime;
        /// <summary>
        /// Set before the component exists, so further reads in the same frame do not create a
        /// second object.
        /// </summary>
        private static bool _isInstance;

        public static float time {
            get {
                if (!_isInstance) {
                    Instance();
                }
                return _curPointTime;
            }
        }

        public static float deltaTime {
            get {
                if (!_isInstance) {
                    Instance();
                } 
                return _deltaTime;
            }
        }

        private static void Instance() {
            _isInstance = true;
            GameObject pauseTime = new GameObject("Pause Real Time");
            pauseTime.AddComponent<PauseRealTime>();
            DontDestroyOnLoad(pauseTime);
        }

        private void Start() {
            // Seeding the clock here keeps the first LateUpdate from measuring the whole time
            // since startup.
            _curPointTime = Time.realtimeSinceStartup;
        }
        private void LateUpdate() {
            _lastPointTime = _curPointTime;
            _curPointTime = Time.realtimeSinceStartup;
            // The real interval is scaled by 0.85, so a 1/60 s frame of about 0.0167 yields about
            // 0.0142.
            _deltaTime = (_curPointTime - _lastPointTime) * 0.85f;//puase timescale is 0.85
            _curPointTime = Time.realtimeSinceStartup;
        }
	
    }
}
