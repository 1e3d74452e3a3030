/*
 * Freezes scaled game time and tells every active PauseObject to pause, keeping the found objects
 * so that Resume restores time scale 1 and resumes that same set. Objects destroyed in the
 * meantime are skipped.
 */
using UnityEngine;

namespace Assets.Scripts.Pause
{
    public class PauseController : MonoBehaviour
    {
        private static PauseObject[] _pauseObjects;

        public static void Pause() {
            Time.timeScale = 0f;
            _pauseObjects = FindObjectsOfType<PauseObject>();
            foreach (var pe in _pauseObjects) {
                pe.Pause();
            }
        }

        public static void Resume() {
            Time.timeScale = 1f;
            if (_pauseObjects == null)
                return;

            foreach (var pe in _pauseObjects) {
                if (pe != null) {
                    pe.Resume();
                }
            }
        }
    }
}
