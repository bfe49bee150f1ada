using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// The tween advances in the object's Update from the next frame on, so it halts while
        /// the object is inactive and ends unfinished when the object is destroyed.
        /// </summary>
        public static void StartTween(this GameObject go, TweenBase tween, TweenStartMode startMode)
        {
            var runner = go.GetComponent<TweenRunner>();
            if (runner == null)
            {
                runner = go.AddComponent<TweenRunner>();
            }
            if (startMode == TweenStartMode.Kill)
            {
                foreach (var running in runner.tweens.ToArray())
                {
                    running.Cancel();
                }
                runner.tweens.Clear();
            }
            runner.tweens.Add(tween);
        }

        private sealed class TweenRunner : MonoBehaviour
        {
            public readonly List<TweenBase> tweens = new List<TweenBase>();

            private void Update()
            {
                // A tween's callbacks may start or kill tweens on this object.
                foreach (var tween in tweens.ToArray())
                {
                    tween.Update(Time.deltaTime);
                }
                tweens.RemoveAll(tween => tween.done);
            }
        }
    }
}
