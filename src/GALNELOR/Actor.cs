using DG.Tweening;
using UnityEngine;

namespace GALNELOR
{
    /// <summary>
    /// The model of a BaseObject (BaseObject.actor), on the model's object: plays its actions by
    /// name. An action stays the playing one until another replaces it or it is stopped.
    /// </summary>
    public class Actor : MonoBehaviour
    {
        /// <summary>Seconds an action lasts: no clip here gives its own length.</summary>
        public float fActionLength = 1f;

        private string _strAction;

        public void Play(string actionName)
        {
            CrossFade(actionName, 0f);
        }

        /// <summary>
        /// Asking for the action already playing keeps it going rather than restarting it. False
        /// while the model is hidden, as nothing can play then.
        /// </summary>
        public bool CrossFade(string actionName, float fadeLength = 0.3f)
        {
            if (!gameObject.activeInHierarchy)
            {
                return false;
            }
            _strAction = actionName;
            return true;
        }

        /// <summary>Stops the playing action, or only the named one when a name is given.</summary>
        public void StopAction(string actionName = null)
        {
            if (actionName == null || actionName == _strAction)
            {
                _strAction = null;
            }
        }

        /// <summary>True while the action is the one playing.</summary>
        public bool GetAnimationState(string actionName)
        {
            return actionName != null && actionName == _strAction;
        }

        public float GetActionLength(string actionName)
        {
            return fActionLength;
        }

        /// <summary>Kills the tweens moving the model.</summary>
        public void StopTweens()
        {
            transform.DOKill();
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
