/*
 * Holds one pause flag for components: Pause and Resume return true only when the state actually
 * changes, so repeated calls do nothing and return false.
 */
using UnityEngine;

namespace Assets.Scripts.Pause
{
    public class PauseObject : MonoBehaviour
    {
        protected bool _isPause;
        public virtual bool Pause() {
            if (_isPause) {
                return false;
            }
            _isPause = true;
            return true;
        }

        public virtual bool Resume() {
            if (!_isPause) {
                return false;
            }
            _isPause = false;
            return true;
        }
    }
}
